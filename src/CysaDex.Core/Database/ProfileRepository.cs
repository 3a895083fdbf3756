/*
 * Profile storage whose ordered listing is newest first, by CreatedDate descending.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using CysaDex.Core.Services;

namespace CysaDex.Core.Database
{
	public class ProfileRepository : Repository<Profile>, IRepository
	{
		public ProfileRepository() : base() {}

		public override List<Profile> GetOrderedItems() {
			return this.GetItems ().OrderByDescending (x => x.CreatedDate).ToList ();
		}
	}
}
