/*
 * Target group table seeded with four fixed groups and ordered by Weight rather than by ID. It
 * also maps old target group remote IDs to current ones.
 */
using System.Collections.Generic;
using System.Linq;

using SQLite;

using CysaDex.Core.Database;

namespace CysaDex.Core.Database
{
	public class TargetGroupRepository : Repository<TargetGroup>, IRepository
	{

		public TargetGroupRepository()
		{

		}

		public override void Setup()
		{
			// Setup removes any row with RemoteID -1 and then upserts the four groups by RemoteID,
			// so running Setup again does not duplicate them.
			base.Setup();

			List<TargetGroup> remoteItems = new List<TargetGroup>()
			{
				new TargetGroup() { Name = "Senior Professional", Weight = 2, RemoteID = 8 },
				new TargetGroup() { Name = "Professional", Weight = 3, RemoteID = 7 },
				new TargetGroup() { Name = "Young Professional", Weight = 4, RemoteID = 6 },
				new TargetGroup() { Name = "Berufseinsteiger", Weight = 5, RemoteID = 5 }
			};

			TargetGroup tgAlle = GetItemWithRemoteID(-1); // Remove the Alle button
			if (tgAlle != null)
			{
				DeleteItem(tgAlle.ID);
			}

			foreach (var item in remoteItems)
			{
				SaveItemOnRemoteID(item);
			}
		}


		public TargetGroup GetItemWithName(string name)
		{
			lock (SharedLock)
			{
				return dataBase.Table<TargetGroup>().Where(i => i.Name == name).FirstOrDefault();
			}
		}

		public override List<TargetGroup> GetOrderedItems()
		{
			// Weight order puts Senior Professional (2) first and Berufseinsteiger (5) last.
			return GetItems().OrderBy(x => x.Weight).ToList();
		}

		public List<string> GetOrderedItemNames()
		{
			List<TargetGroup> orderedItems = GetOrderedItems();
			List<string> names = new List<string>();
			foreach (var item in orderedItems)
			{
				names.Add(item.Name);
			}
			return names;
		}

		// Map deprecated remote ids to their current ones
		public static List<int> ValidatedRemoteIDs(List<int> remoteIDs)
		{
			// A null list returns null. IDs 1, 2 and 3 map to 5, ID 4 maps to 6, 7 and 8, and
			// every other ID is dropped, including 5 to 8 themselves. For example, [1, 4, 3]
			// becomes [5, 6, 7, 8, 5], and Distinct reduces that to 5, 6, 7 and 8.
			if (remoteIDs == null)
			{
				return null;
			}

			List<int> validatedIDs = new List<int>();

			foreach (int remoteID in remoteIDs)
			{
				switch (remoteID)
				{
					case 3:
						validatedIDs.Add(5);
						break;
					case 4:
						validatedIDs.AddRange(new List<int> { 6, 7, 8 });
						break;
					case 1:
						validatedIDs.Add(5);
						break;
					case 2:
						validatedIDs.Add(5);
						break;
					default:
						break;
				}
			}

			return validatedIDs.Distinct().ToList();
		}
	}
}
