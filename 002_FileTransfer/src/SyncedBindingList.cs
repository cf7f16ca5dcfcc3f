using System;
using System.Collections.Generic;
using System.Linq;
using ServiceStack.Model;
using ServiceStack.OrmLite;
using QuaroNor.Dto.Interface;
using System.ComponentModel;
using ServiceStack;
using KellermanSoftware.CompareNetObjects;

namespace FileTransfer {
	/// <summary>
	/// Represents a list of items that can be manipulated with sent to the server for confirmation
	/// </summary>
	/// <typeparam name="T0">Item type</typeparam>
	public class SyncedBindingList<T0> : BindingList<T0>
		where T0 : class, IHasId {

		protected readonly IRegistryAccessor store;
		protected readonly IHasId ownerItem;
		protected readonly IReturnItemList<T0> listRequest;
		protected readonly ApiClient client;
		private String m_EntityName;
		private ListSource m_Source;

		public SyncedBindingList(string entityName, IRegistryAccessor listSource, ApiClient connectionProvider,
			IReturnItemList<T0> itemListProvider, IHasId reloadItemRequest) {

			EntityName = entityName;
			store = listSource;
			client = connectionProvider;
			listRequest = itemListProvider;
			ownerItem = reloadItemRequest;

			// A stored version of 0 means nothing was cached. A stored version that differs from
			// the server's means the cache is stale.
			var currentVersion = store.GetVersion(EntityName);

			if (currentVersion == 0 || currentVersion != client.GetVersion(entityName))
			{
				ReloadData();
			}
			else {
				LoadCachedData();
			}
		}

		public String EntityName
		{
			get 
			{ 
				return m_EntityName;
			}
			private set 
			{ 
				m_EntityName = value; 
			}
		}
		public ListSource Source
		{
			get 
			{ 
				return m_Source;
			}
			private set 
			{ 
				m_Source = value; 
			}
		}

		public T0 FetchItem(IReturn<T0> request)
		{
			var result = default(T0);
			
			SyncWith(() => result = client.GetResponse(request), () => UpdateItem(result));
			
			return result;
		}

		/// <summary>
		/// Removes item with given id, sending the removal request to the server
		/// </summary>
		/// <param name="id"></param>
		public void RemoveById(string id)
		{
			var item = Items.FirstOrDefault(it => it.GetId().Equals(id));

			// Unknown ids send nothing to the server.
			if(item == null) return;

			// The id goes through the shared request object, set just before the send.
			ownerItem.SetId(id);
			// The item is removed locally only if the server confirms this as the very next
			// change.
			SyncWith(() => ExecuteAsync_SendNotification(), () => Remove(item));
		}

		public T0 FindById(string id)
		{
			return Items.FirstOrDefault(it => it.GetId().Equals(id));
		}

		public T0 GetByIdOrThrow(string id)
		{
			var item = Items.FirstOrDefault(it => it.GetId().Equals(id));

			if (item == null) throw new ClientException("Nie odnaleziono obiektu typu " + typeof(T0).Name + " o indeksie " + id);

			return item;
		}

		public void Refresh()
		{
			ReloadData();
		}

		public T0 RequestItem(IReturn<T0> reloadRequest)
		{
			var result = default(T0);

			SyncWith(() => result = client.Send(reloadRequest), () => UpdateItem(result));
			
			return result;
		}

		public List<T0> FetchItems(IReturnItemList<T0> request)
		{
			List<T0> result = null;

			SyncWith(() => result = client.SendList(request), () => UpdateItems(result));

			return result;
		}

		/// <summary>
		/// Executes given request SendThis; when the server confirms it as the next change, runs doThis and stores the list, otherwise reloads the data.
		/// </summary>
		/// <param name="SendThis">Request to send to the server.</param>
		/// <param name="doThis">Action to apply locally after the change is confirmed.</param>
		protected void SyncWith(Action SendThis, Action doThis) {

			int oldVersion = default(Int32);
			int version = default(Int32);

			try
			{
				oldVersion = store.GetVersion(EntityName);

				SendThis();
				
				// Without an initialized session, nothing is applied locally and nothing is
				// reloaded.
				if (client.Session.IsInitialized)
				{
					version = client.GetVersion(EntityName);
					
					if (oldVersion > 0 && oldVersion + 1 == version)
					{
						doThis();

						// Saving with the new version keeps the cache current for the next constructor.
						store.Save(EntityName, Items, version);
						
						return;
					}

				   ReloadData();
				}
			}
			catch(Exception ex){
				throw;
			}
		}

		protected void NotifyItemChanged(int rowIndex, string columnName)
		{
			PropertyDescriptor pd = null;

			try
			{
				// The column name must match a public property of T0 for the grid to refresh that
				// cell.
				pd = TypeDescriptor.GetProperties(typeof(T0))[columnName];

				var a = new ListChangedEventArgs(ListChangedType.ItemChanged, rowIndex, pd);

				OnListChanged(a);
			}
			catch(Exception ex){
				throw;
			}
		}

		protected void UpdateItem(T0 item)
		{
			T0 foundItem = null;

			try
			{
				foundItem = this.Items.FirstOrDefault(it => it.GetId().Equals(item.GetId()));

				// Items not already in the list are ignored rather than added.
				if (foundItem != null)
				{
					ApplyDifferences(foundItem, item);
				}
			}
			catch(Exception ex)
			{
				throw;
			}
		}

		protected void UpdateItems(List<T0>  itemList)
		{
			try 
			{
				if(itemList != null)
				{
					foreach (var item in itemList)
					{
						UpdateItem(item);
					}
				}
			}
			catch(Exception ex) {
				throw;
			}
		}

        /// <summary>
        /// Updates values of item passed in first argument using simple public properties from the second argument
        /// </summary>
        /// <param name="storedItem"></param>
        /// <param name="updatedItem"></param>
		protected void ApplyDifferences(T0 storedItem, T0 updatedItem)
		{			
			ComparisonResult verbatimComporision = null;
			int storedItemIndex = default(int);

			IEnumerator<Difference> enumer = default(IEnumerator<Difference>);
			Difference currentDif = default(Difference);

			try
			{

				// Items with different ids are left unchanged.
				if (storedItem.GetId() != updatedItem.GetId()) return; //different items are not compared

				verbatimComporision = new CompareLogic().Compare(storedItem, updatedItem);

				if (!verbatimComporision.AreEqual)
				{
					AppBootstrap.BasicPropertiesUpdate<T0>(updatedItem, storedItem);
					// The stored instance keeps its place in the list, since values are copied
					// into it. Its index stays valid for the notices below.
					storedItemIndex = this.Items.IndexOf(storedItem);

					for (enumer = verbatimComporision.Differences.GetEnumerator(); enumer.MoveNext(); )
					{
						currentDif = enumer.Current;

						// The comparer reports names with a leading dot, so ".Name" becomes "Name"
						// to match the property descriptor.
						NotifyItemChanged(storedItemIndex, currentDif.PropertyName.TrimStart(new char[] { '.' }));
					}
				}
			}
			catch(Exception ex) {

				throw;
			}
		}

		private void MergeItems(List<T0> list)
		{
			try
			{
				//Propagate changes to stored items
				for (int i = this.Items.Count - 1; i >= 0; --i)
				{
					if (list.FirstOrDefault(item => item.GetId().Equals(this.Items[i].GetId())) == null)
					{
						this.RemoveAt(i); // update list by removing items which where not found in the updated list
					}
				}

				foreach (var item in list)
				{
					var storedItem = this.Items.FirstOrDefault(i => i.GetId().Equals(item.GetId()));

					if (storedItem == null)
					{
						// Adding through the list raises a ListChanged event, so bound rows follow.
						this.Add(item);

						continue;
					}

					// Existing items are updated in place, so bound rows keep their identity.
					ApplyDifferences(storedItem, item);
				}
			}
			catch(Exception ex) {
				throw;
			}
		}

		private void LoadCachedData()
		{
			try 
			{
				var cachedList = store.Load<BindingList<T0>>(EntityName);

				foreach (var item in cachedList)
				{
					// base.Add raises a ListChanged event for each cached item.
					base.Add(item);
				}
									
				Source = ListSource.Cache;
			}
			catch(Exception ex) {
				throw;
			}
		}

		private void ReloadData()
		{
			try
			{
				var list = client.GetResponse<T0>(listRequest);

				if (client.Session.IsInitialized)
				{
					MergeItems(list);

					// The cache is stamped with the server's current version so the next start can
					// use it.
					store.Save(EntityName, Items, client.GetVersion(EntityName));
				}

				Source = ListSource.Server;
			}
			catch(Exception ex) {
				throw;
			}
		}

        private void ExecuteAsync_SendNotification()
        {
            try
            {
                client.GetResponse(ownerItem);
            }
            catch(Exception ex) {
                throw;
            }

        }
	}
}
