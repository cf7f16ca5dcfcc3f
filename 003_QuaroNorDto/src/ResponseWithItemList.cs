/*
 * Wraps response items in one list; a single item becomes a new one-element list, while a given
 * list is stored as is, so null stays null.
 */
using QuaroNor.Dto.Interface;
using ServiceStack;
using System.Collections.Generic;

namespace QuaroNor.Dto {
    public class ResponseWithItemList<TItem> : IReturnItemList<TItem> {

        public ResponseWithItemList() { }

        /// <summary>
        /// Calls virtual SetItems from a constructor, so a subclass override runs before that
        /// subclass's own constructor body.
        /// </summary>
        public ResponseWithItemList(TItem item) {
            SetItems(item);
        }

        public ResponseWithItemList(List<TItem> itemList) {
            SetItems(itemList);
        }

        public List<TItem> Items { get; set; }

        public virtual void SetItems(TItem item) {
            Items = new List<TItem>() { item };
        }

        public virtual void SetItems(List<TItem> itemList) {
            Items = itemList;
        }
    }
}
