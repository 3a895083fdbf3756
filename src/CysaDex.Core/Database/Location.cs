/*
 * Named or coordinate-only place that serialises to a flat JSON object.
 */
using System;
using System.Json;
using CysaDex.Core.BusinessLogic;

namespace CysaDex.Core.Database
{
	public class Location : Entity, Serializable
	{
		public string Name { get; set; }
		public float Latitude { get; set; }
		public float Longitude { get; set; }

		/// <summary>
		/// Name starts as an empty string, so GetExpandedName falls back to coordinates on a fresh
		/// object.
		/// </summary>
		public Location ()
		{
			this.Name = "";
			this.RemoteID = 0;
			this.ID = 0;
		}

		public string Serialize() {
			var json = new JsonObject ();

			json["Name"] = Name;
			json["Latitude"] = Latitude;
			json["Longitude"] = Longitude;
			json["RemoteID"] = RemoteID;
			json["ID"] = ID;
			return json.ToString ();
		}

		/// <summary>
		/// Unlike Department, every key is required here, including both coordinates.
		/// </summary>
		public void Deserialize(string serializedObject) {
			JsonValue json = JsonValue.Parse (serializedObject);
			Name = json["Name"];
			Latitude = (float)json["Latitude"];
			Longitude = (float)json["Longitude"];
			RemoteID = (int)json ["RemoteID"];
			ID = (int)json ["ID"];
		}

		/// <summary>
		/// Return name if length > 0, otherwise <Latitude>,<Longitude>
		/// </summary>
		/// <returns>The name, or Latitude,Longitude when it is empty</returns>
		public string GetExpandedName() {
			if (Name.Length > 0) {
				return Name;
			}
			return Latitude + "," + Longitude;
		}
	}
}
