/*
 * Looks items up by string id in a held sequence, and in the two-type form also searches inside
 * each item's SubItems list. Each lookup walks the sequence in enumeration order and returns the
 * first match. A miss returns null unless the caller asks for a throw. The exception thrown then
 * comes from the factory given to the constructor, fed the id that was sought. The OrThrow methods
 * only pass true for that flag.
 */
using QuaroNor.Dto.Interface;
using ServiceStack.FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuaroNor.Dto {
    /// <summary>
    /// The class constraint lets a miss come back as null, and IHasId supplies the Id that ById
    /// compares.
    /// </summary>
    public class CollectionFinder<T> where T: class, IHasId {

        /// <summary>
        /// Kept as given, not copied or materialised, so every lookup enumerates it again and sees
        /// later changes to the source.
        /// </summary>
        protected IEnumerable<T> _collection;
        /// <summary>
        /// Receives the id that was searched for and returns the exception to throw; it is called
        /// only on a miss with throwing requested.
        /// </summary>
        protected Func<string, Exception> _createItemNotFoundExceptionFunc;

        public CollectionFinder(
            IEnumerable<T> collection,
            Func<string, Exception> createItemNotFoundExceptionFunc
        ) {
            _collection = collection;
            _createItemNotFoundExceptionFunc = createItemNotFoundExceptionFunc;
        }

        public T ById(string id, bool throwIfNotFound = false) {
            // String == compares ordinally and case-sensitively, so "A1" does not match "a1"; with
            // duplicate ids the first in enumeration order wins.
            T s = _collection.FirstOrDefault(x => x.Id == id);

            // A miss without the flag falls through and returns null, leaving the check to the
            // caller.
            if (s == null && throwIfNotFound) {
                throw CreateItemNotFoundException(id);
            }

            return s;
        }

        public T ByIdOrThrow(string id) {
            return ById(id, true);
        }


        protected Exception CreateItemNotFoundException(string id) {
            return _createItemNotFoundExceptionFunc(id);
        }


    }

    /// <summary>
    /// Each parent carries a SubItems list, as StationGroupDto does with stations, and the methods
    /// here search across all of those lists.
    /// </summary>
    public class CollectionFinder<TParentItem, TSubItem> : CollectionFinder<TParentItem> where TParentItem : class, IHasId, IHasSubItems<TSubItem> where TSubItem : class, IHasId {
        public CollectionFinder(IEnumerable<TParentItem> collection, Func<string, Exception> createItemNotFoundExceptionFunc) : base(collection, createItemNotFoundExceptionFunc) { }

        /// <summary>
        /// Flattens every parent's SubItems into one new list in parent order, skipping parents
        /// whose SubItems is null, so an empty source gives an empty list rather than null; the
        /// items themselves are shared, not copied.
        /// </summary>
        public List<TSubItem> AllSubItemsAsList() {
            List<TSubItem> result = new List<TSubItem>();

            foreach (TParentItem x in _collection) {
                if (x.SubItems != null) {
                    result.AddRange(x.SubItems);
                }
            }

            return result;
        }

        /// <summary>
        /// Same flattening but keeps only what the predicate accepts; parents holding [a,b] and [c]
        /// with a predicate true for b and c give [b,c].
        /// </summary>
        public List<TSubItem> AllSubItemsAsList(Func<TSubItem, bool> predicate) {
            List<TSubItem> result = new List<TSubItem>();

            foreach (TParentItem x in _collection) {
                if (x.SubItems != null) {
                    result.AddRange(x.SubItems.Where(predicate).ToList());
                }
            }

            return result;
        }

        /// <summary>
        /// Resolves the sub-item first, then its parent; with throwing requested, an unknown id
        /// throws from SubItemById before any parent is searched.
        /// </summary>
        public TParentItem ParentForSubItem(string id, bool throwIfNotFound = false) {
            return ParentForSubItem(SubItemById(id, throwIfNotFound), throwIfNotFound);
        }

        /// <summary>
        /// Matches with IndexOf, so a parent is found by equality with this object, not by
        /// comparing ids.
        /// </summary>
        public TParentItem ParentForSubItem(TSubItem subItem, bool throwIfNotFound = false) {
            foreach (TParentItem x in _collection) {
                if (x.SubItems != null && x.SubItems.IndexOf(subItem) >= 0) {
                    return x;
                }
            }

            // The exception is built from the sub-item's own Id.
            if (throwIfNotFound) {
                throw CreateItemNotFoundException(subItem.Id);
            }

            return default(TParentItem);
        }

        public TParentItem ParentForSubItemOrThrow(TSubItem subItem) {
            return ParentForSubItem(subItem, true);
        }

        public TParentItem ParentForSubItemOrThrow(string id) {
            return ParentForSubItem(id, true);
        }

        /// <summary>
        /// Returns the first sub-item with the id under the first parent that has one, so a
        /// duplicate id under a later parent is never reached.
        /// </summary>
        public TSubItem SubItemById(string id, bool throwIfNotFound = false) {
            foreach (TParentItem x in _collection) {
                if (x.SubItems != null) {
                    TSubItem s = x.SubItems.FirstOrDefault(y => y.Id == id);

                    if (s != null) {
                        return s;
                    }
                }
            }

            if (throwIfNotFound) {
                throw CreateItemNotFoundException(id);
            }

            return default(TSubItem);
        }

        public TSubItem SubItemByIdOrThrow(string id) {
            return SubItemById(id, true);
        }
    }
}
