/*
 * Event payload that carries a service result status and a list of jobs. Both values are assigned
 * once in the constructor and can only be read from outside.
 */
using System;
using System.Collections.Generic;

using CysaDex.Core.Database;
using CysaDex.Core.Services;

namespace CysaDex.Core.BusinessLogic
{
	public class NotificationNumberEventArgs : EventArgs
	{
		public List<Job> results { get; private set; }
		public APIJobServiceResultStatus status { get; private set; }

		public NotificationNumberEventArgs(APIJobServiceResultStatus status, List<Job> results)
		{
			this.status = status;
			this.results = results;
		}
	}
}
