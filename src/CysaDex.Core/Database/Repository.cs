/*
 * Generic base for repositories of Entity tables on the shared JobDatabase. SetDatabase must be
 * called before any other member, because queries lock SharedLock and use dataBase, both taken
 * from that call. The protected methods do the locked SQLite work. The public save and delete
 * methods wrap them and raise DataChanged once per call, including batch calls. Lookups by
 * RemoteID map server-side IDs to local rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SQLite;

using CysaDex.Core.Database;

namespace CysaDex.Core.Database
{
	public abstract class Repository<T> : IRepository where T : Entity, new()
	{
		protected JobDatabase dataBase;

		protected Object SharedLock;

		public Repository()
		{
		}

		/// <summary>
		/// Creates the table for T. Subclasses call this first and then seed their rows.
		/// </summary>
		public virtual void Setup()
		{
			lock (SharedLock)
			{
				dataBase.CreateTable<T>();
			}
		}

		public virtual void SetDatabase(JobDatabase database)
		{
			dataBase = database;
			SharedLock = database.SharedLock;
		}

		public event EventHandler DataChanged;

		protected void OnDataChanged(EventArgs e)
		{
			if (DataChanged != null)
				DataChanged(this, e);
		}

		protected IEnumerable<T> GetItemsInternal()
		{
			lock (SharedLock)
			{
				return (from i in dataBase.Table<T>() select i).ToList();
			}
		}

		protected T GetItemInternal(int id)
		{
			lock (SharedLock)
			{
				return dataBase.Table<T>().Where(i => i.ID == id).FirstOrDefault();
			}
		}

		protected int DeleteItemInternal(int id)
		{
			lock (SharedLock)
			{
				return dataBase.Delete(new T()
				{
					ID = id
				});
			}
		}

		protected int SaveItemInternal(T item)
		{
			lock (SharedLock)
			{
				// ID 0 marks an unsaved item, which is inserted; any other ID updates that row.
				// Either way the method returns item.ID as it reads after the call.
				if (item.ID != 0)
				{
					dataBase.Update(item);
					return item.ID;
				}
				else
				{
					dataBase.Insert(item);
					return item.ID;
				}
			}
		}

		protected int SaveItemOnRemoteID(T item)
		{
			// Items with RemoteID 0 are not stored and return 0. Otherwise the local ID of the row
			// with the same RemoteID is copied in, so a row with ID 12 and RemoteID 7 gets updated
			// rather than duplicated.
			if (item.RemoteID == 0)
			{
				return 0;
			}

			T existingItem = GetItemWithRemoteID(item.RemoteID);

			if (existingItem != null)
			{
				item.ID = existingItem.ID;
			}

			return SaveItem(item);
		}

		public T GetItemWithRemoteID(int remoteID)
		{
			lock (SharedLock)
			{
				return dataBase.Table<T>().Where(i => i.RemoteID == remoteID).FirstOrDefault();
			}
		}

		public HashSet<T> GetItemsWithRemoteIDs(List<int> remoteIDs)
		{
			// A null list returns null, and remote IDs with no matching row are skipped.
			if (remoteIDs == null)
			{
				return null;
			}

			HashSet<T> result = new HashSet<T>();

			foreach (int remoteID in remoteIDs)
			{
				T item = GetItemWithRemoteID(remoteID);

				if (item != null)
				{
					result.Add(item);
				}
			}

			return result;
		}

		public IEnumerable<T> GetItems()
		{
			return GetItemsInternal();
		}

		public virtual List<T> GetOrderedItems()
		{
			return GetItems().OrderBy(x => x.ID).ToList();
		}

		public T GetItem(int id)
		{
			return GetItemInternal(id);
		}

		public int SaveItem(T item)
		{
			int ID = SaveItemInternal(item);
			OnDataChanged(EventArgs.Empty);
			return ID;
		}

		public int DeleteItem(int id)
		{
			int count = DeleteItemInternal(id);
			OnDataChanged(EventArgs.Empty);
			return count;
		}

		public void SaveItems(IEnumerable<T> items)
		{
			// Saves every item without raising events, then raises DataChanged once for the whole
			// batch.
			foreach (var item in items)
			{
				SaveItemInternal(item);
			}
			OnDataChanged(EventArgs.Empty);
		}

		public void deleteItems(IEnumerable<T> items)
		{
			foreach (var item in items)
			{
				DeleteItemInternal(item.ID);
			}
			OnDataChanged(EventArgs.Empty);
		}

		public void deleteAllItems()
		{
			// Deletes each current row by its ID. DataChanged is raised once even when the table
			// is already empty.
			deleteItems(GetItems());
		}
	}
}
