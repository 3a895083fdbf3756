/*
 * Plain result item for a location lookup: place name, coordinates and country.
 */
namespace CysaDex.Core.Services
{
	public class APILocationServiceResultItem_Impl : APILocationServiceResultItem
	{
		public string name{ get; internal set; }
		public float latitude{ get; internal set; }
		public float longitude{ get; internal set; }
		public string country{ get; internal set; }
	}
}
