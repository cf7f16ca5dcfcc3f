/*
 * Keeps parent items in sync with the server and lets callers delete, fetch and attach their
 * sub-items. Each server call goes through the inherited SyncWith, which applies the local edit
 * only when the server's version for the entity rose by exactly one, and otherwise reloads the
 * whole list. Sub-items are found through the Find helper built over this list. One request object
 * is shared for all deletes, so its id must be set before each send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuaroNor.Dto;
using QuaroNor.Dto.Interface;
using ServiceStack;

namespace FileTransfer {
    /// <summary>
    /// Represents a list of subitems that can be manipulated with sent to the server for confirmation
    /// </summary>
    /// <typeparam name="T0">Parent item type</typeparam>
    /// <typeparam name="T1">Subitem type</typeparam>
    public class SubItemBindingList<T0, T1> : SyncedBindingList<T0>
        where T0 : class, IHasId, IHasSubItems<T1>
        where T1 : class, IHasId {

        private IHasId m_GetSubitemsItemRequest;
        private CollectionFinder<T0, T1> m_Find;

        public SubItemBindingList(string entityName, IRegistryAccessor listSource, ApiClient connectionProvider,
            IReturnItemList<T0> itemListProvider, IHasId reloadItemRequest, IHasId reloadSubitemsItemRequest)
            : base(entityName, listSource, connectionProvider, itemListProvider, reloadItemRequest) {

			// The factory turns a missing id into a ClientException whose message carries that id.
			Find = new CollectionFinder<T0, T1> (this, s => new ClientException("Nie odnaleziono elementu o Id=\"" + s + "\""));

            m_GetSubitemsItemRequest = reloadSubitemsItemRequest;
        }

        public CollectionFinder<T0, T1> Find 
        {
            get 
			{ 
				return m_Find;
			}
            private set 
			{ 
				m_Find = value; 
			}
        }

        public void DeleteSubItem(T1 subitem)
        {
            if (subitem != null)
            {
                DeleteSubItemById(subitem.GetId());
            }
        }

        public void DeleteSubItemById(string id)
        {
            // The id must be set first, because Reload sends whatever id the shared request holds
            // at that moment.
            m_GetSubitemsItemRequest.SetId(id);

            SyncWith(() => Reload(), () => RemoveSubItem(id));
        }

        public T1 FetchSubItem(IReturn<T1> request)
        {
            var result = default(T1);

            // If the session is not initialized, the local copy is left untouched but the server's
            // result is still returned.
            SyncWith(() => result = client.Send(request), () => UpdateSubItem(result));

            return result;
        }

        private void Reload()
        {
			client.GetResponse(m_GetSubitemsItemRequest);
        }

        protected void AddSubItem(T1 subitem, string parentId)
        {
            try
            {
                var parent = Find.ByIdOrThrow(parentId);

                if (parent.SubItems == null)
                {
                    // A parent with no sub-item list gets an empty one, so the first add does not
                    // fail on null.
                    parent.SubItems = new List<T1>();
                }

                parent.SubItems.Add(subitem);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        protected bool RemoveSubItem(string id)
        {
            try 
			{
				var item = Find.ParentForSubItemOrThrow(id);

				// A null parent returns true without changes, while false means the parent exists
				// but has no sub-item with this id.
				if (item != null)
				{
					var subitem = item.SubItems.FirstOrDefault(sub => sub.GetId().Equals(id));

					if (subitem == null)
					{
						return false;
					}

					item.SubItems.Remove(subitem);
				}

				return true;
			}
			catch(Exception ex) {
				throw;
			}
        }

        protected T1 UpdateSubItem(T1 subitem)
        {
			T1 storedSubitem = null;

			try 
			{
				storedSubitem = Find.SubItemByIdOrThrow(subitem.GetId());

				// Properties are copied from the fetched sub-item into the stored one, and the
				// stored instance is the one returned.
				AppBootstrap.BasicPropertiesUpdate<T1>(subitem, storedSubitem);
				
				return storedSubitem;
            }
            catch (Exception ex)
            {
                throw;
			}
        }
    }
}
