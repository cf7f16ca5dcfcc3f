/*
 * Holds two static lookups: a name-to-code dictionary built once by the static constructor, and a
 * fixed list of refresh-interval labels that can be added to combo boxes or handed out directly.
 */
using System.Collections.Generic;
using DevExpress.XtraEditors.Repository;

namespace FileTransfer
{
    public class ErrorCodeMap
    {
        private static int lastCode;
        private static readonly Dictionary<string, int> codes;
        /// <summary>
        /// The refresh intervals a view offers.
        /// </summary>
        private static readonly string[] refreshTimeItems = { "No refresh", "5 seconds", "10 seconds", "15 seconds", "30 seconds", "1 minute", "2 minutes", "5 minutes" };

        public ErrorCodeMap()
        {
        }

        /// <summary>
        /// Adds the intervals the combo box does not offer yet.
        /// </summary>
        public static void AddRefreshTimeItems(RepositoryItemComboBox repository)
        {
            foreach (string item in refreshTimeItems)
            {
                // The Contains check makes repeat calls harmless: a box already holding "5
                // seconds" gets only the other seven labels.
                if (!repository.Items.Contains(item))
                    repository.Items.Add(item);
            }
        }

        public static object GetRefreshTimeItems()
        {
            // Returns the same array instance on every call, typed as object.
            return refreshTimeItems;
        }
        static ErrorCodeMap()
        {
            // Add throws on a duplicate key, so each name may appear only once here.
            Dictionary<string, int> map = new Dictionary<string, int>();
            map.Add("Any-eid", 1);
            map.Add("k-eid", 2);
            map.Add("ctrl-eid", 4);
            map.Add("shift-eid", 8);
            map.Add("alt-eid", 16);
            map.Add("a-eid", 65);
            map.Add("x-eid", 88);
            map.Add("y-eid", 89);
            codes = map;
        }
    }
}
