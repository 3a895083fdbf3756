/*
 * Single SQLite connection to data.db in the user's documents folder, created on the first call to
 * Database(). It also owns one instance of each repository. The constructor creates each
 * repository by reflection from its type name, hands it this connection and its shared lock, and
 * runs its Setup to create tables and seed data. The repository properties look repositories up by
 * full type name. Reset empties every table and reruns each Setup.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;

using SQLite;

namespace CysaDex.Core.Database
{
	public class JobDatabase : SQLiteConnection
	{
		private static JobDatabase instance = null;

		/// <summary>
		/// One lock object shared with every repository through SetDatabase, so table access
		/// through any of them is serialized.
		/// </summary>
		public Object SharedLock;

		/// <summary>
		/// This field is only read inside the constructor, before any caller can assign it, so it
		/// is false there.
		/// </summary>
		public bool keepRepositoryConstructors;

		private Dictionary<string, IRepository> Repositories;

		public static JobDatabase Database()
		{
			if (instance == null)
			{
				instance = new JobDatabase(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "data.db"));
			}
			return instance;
		}

		public JobDatabase(String dbLocation) : base(dbLocation)
		{
			this.SharedLock = new Object();
			Repositories = new Dictionary<string, IRepository>();

			InitRepos();
		}

		private void InitRepos()
		{
			// Call the Method RepositoryForType to create new Database
			RepositoryForType(typeof(DepartmentRepository).FullName);
			RepositoryForType(typeof(TargetGroupRepository).FullName);
			RepositoryForType(typeof(ProfileRepository).FullName);
			RepositoryForType(typeof(JobRepository).FullName);
			RepositoryForType(typeof(ConfigurationRepository).FullName);

			// Keep the repository constructors referenced so the linker does not strip them
			if (keepRepositoryConstructors)
			{
				new DepartmentRepository();
				new TargetGroupRepository();
				new ProfileRepository();
				new JobRepository();
				new ConfigurationRepository();
			}

			// Force the repositories to perform their Setup methods
			foreach (IRepository repo in Repositories.Values)
			{
				// SetDatabase must come before Setup, because Setup locks on SharedLock and uses
				// the connection, and both are null until SetDatabase sets them.
				repo.SetDatabase(this);
				repo.Setup();
			}
		}


		public void Reset()
		{
			// ClearAllData attaches each repository again before deleting its rows, and the Setup
			// calls then recreate the tables and seed data.
			ClearAllData();
			foreach (IRepository repo in Repositories.Values)
			{
				repo.Setup();
			}
		}

		public void ClearAllData()
		{
			foreach (IRepository repo in Repositories.Values)
			{
				repo.SetDatabase(this);
				repo.deleteAllItems();
			}
		}

		private IRepository RepositoryForType(string className)
		{
			// Results are cached by full type name, so each repository type is created at most
			// once per connection. Creation needs a public parameterless constructor. A repository
			// first created here after construction has not been given the connection.
			IRepository returnValue = null;

			if (Repositories.ContainsKey(className))
			{
				returnValue = Repositories[className];
			}

			if (returnValue == null)
			{
				returnValue = (IRepository)Assembly.GetExecutingAssembly().CreateInstance(className);
				Repositories[className] = returnValue;
			}

			return returnValue;
		}

		public DepartmentRepository DepartmentRepository
		{
			get { return (DepartmentRepository)RepositoryForType(typeof(DepartmentRepository).FullName); }
		}

		public JobRepository JobRepository
		{
			get { return (JobRepository)RepositoryForType(typeof(JobRepository).FullName); }
		}

		public ProfileRepository ProfileRepository
		{
			get { return (ProfileRepository)RepositoryForType(typeof(ProfileRepository).FullName); }
		}

		public TargetGroupRepository TargetGroupRepository
		{
			get { return (TargetGroupRepository)RepositoryForType(typeof(TargetGroupRepository).FullName); }
		}

		public ConfigurationRepository ConfigurationRepository
		{
			get { return (ConfigurationRepository)RepositoryForType(typeof(ConfigurationRepository).FullName); }
		}
	}
}
