/*
 * Flat carrier of search inputs read by APIRequestBuilder.RequestMap. The lists hold IDs as
 * strings.
 */
using System.Collections.Generic;

namespace CysaDex.Core.Services
{
	public class APISettingsRequest
	{
		public string SearchPhrase { get; set; }
		public List<string> TargetGroup { get; set; }
		public List<string> Departments { get; set; }
		public float Latitude { get; set; }
		public float Longitude { get; set; }
		public string Postalcode { get; set; }
		public int Radius { get; set; }
	}
}
