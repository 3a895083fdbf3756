/*
 * Holds one job-query result: the status is fixed at construction, and the other values can be set
 * only from within this assembly and stay null or zero until then.
 */
using System.Collections.Generic;

namespace CysaDex.Core.Services
{
	public class APIServiceResult_Impl : APIJobServiceResult
	{
		public APIJobServiceResultStatus status { get; internal set;}
		public System.Collections.IEnumerable Jobs { get; internal set;}
		public int Offset { get; internal set;}
		public int AmountTotal { get; internal set;}
		public List<int> deletedJobIDs { get; internal set;}
		public string SearchSentence { get; internal set;}

		public APIServiceResult_Impl(APIJobServiceResultStatus status)
		{
			this.status = status;
		}
	}
}
