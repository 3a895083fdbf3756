/*
 * Declares a repository that is bound to a JobDatabase, set up, and emptied with deleteAllItems.
 */
using CysaDex.Core.Database;

namespace CysaDex.Core.Database
{
    public interface IRepository
    {
        void SetDatabase(JobDatabase database);
        void Setup();
        void deleteAllItems();
    }
}
