/*
 * Target group record that round-trips through a flat JSON object of Name, Weight, RemoteID and
 * ID. SearchSettings stores its selected groups this way, and every key is required on input.
 */
using System;
using SQLite;
using System.Json;
using CysaDex.Core.BusinessLogic;

namespace CysaDex.Core.Database
{
	public class TargetGroup : Entity, Serializable
	{
		public string Name { get; set; }
		public int Weight { get; set; }

		public string Serialize() {
			var json = new JsonObject ();

			json["Name"] = Name;
			json["Weight"] = Weight;
			json["RemoteID"] = RemoteID;
			json["ID"] = ID;
			return json.ToString ();
		}

		public void Deserialize(string serializedObject) {
			JsonValue json = JsonValue.Parse (serializedObject);
			Name = json["Name"];
			Weight = (int)json ["Weight"];
			RemoteID = (int)json ["RemoteID"];
			ID = (int)json ["ID"];
		}
	}
}
