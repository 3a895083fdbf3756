/*
 * Job storage built entirely on the generic Repository; it adds no members.
 */
using SQLite;
using CysaDex.Core.Services;

namespace CysaDex.Core.Database
{
	public class JobRepository : Repository<Job>, IRepository
	{
		public JobRepository() : base() {}

	}
}
