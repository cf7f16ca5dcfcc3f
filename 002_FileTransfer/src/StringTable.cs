/*
 * Holds fourteen texts, each looked up by number from ResourceLookup before its field is first
 * read. The fields are static, so no instance is needed, and the public constructor does nothing.
 */
using System.Windows.Forms;
namespace FileTransfer {
    class StringTable {
        public StringTable () { }
        /// <summary>
        /// The static initializer fills each field once, in the order the fields are declared;
        /// changing a number changes which text that field holds.
        /// </summary>
        internal static string text01 = ResourceLookup.GetString (63740);
        internal static string text02 = ResourceLookup.GetString (63872);
        internal static string text03 = ResourceLookup.GetString (63941);
        internal static string text04 = ResourceLookup.GetString (64223);
        internal static string text05 = ResourceLookup.GetString (64254);
        internal static string text06 = ResourceLookup.GetString (64313);
        internal static string text07 = ResourceLookup.GetString (64384);
        internal static string text08 = ResourceLookup.GetString (63031);
        internal static string text09 = ResourceLookup.GetString (64397);
        internal static string text10 = ResourceLookup.GetString (64408);
        internal static string text11 = ResourceLookup.GetString (64471);
        internal static string text12 = ResourceLookup.GetString (64544);
        internal static string text13 = ResourceLookup.GetString (64553);
        internal static string text14 = ResourceLookup.GetString (64614);
    }
}
