/*
 * Base for stored records: auto-increment local ID plus an indexed RemoteID.
 */
using SQLite;

namespace CysaDex.Core.Database
{
	public abstract class Entity
	{
		[PrimaryKey, AutoIncrement]
		public int ID { get; set; }
		[Indexed]
		public int RemoteID { get; set; }
	}
}
