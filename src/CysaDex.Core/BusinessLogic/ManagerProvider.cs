/*
 * Lazily builds one shared JobManager, a JobManager_Impl, on the first call to JobManager() and
 * returns that same instance until Reset() clears it. The next call after Reset() then builds a
 * new one.
 */
using CysaDex.Core.BusinessLogic;

namespace CysaDex.Core.BusinessLogic
{
	public class Manager
	{
		public Manager()
		{
		}
	}

	public class ManagerProvider
	{
		private static JobManager _JobManager;

		private static JobManager buildJobManager()
		{
			return new JobManager_Impl();
		}

		public static void Reset()
		{
			_JobManager = null;
		}

		public static JobManager JobManager()
		{
			if (_JobManager == null)
			{
				_JobManager = buildJobManager();
			}

			return _JobManager;
		}
	}
}
