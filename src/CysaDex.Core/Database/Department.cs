/*
 * Department records that can be written to and read back from a flat JSON string. SearchSettings
 * stores its selected departments in this form. Weight sets the display order and Category groups
 * the departments.
 */
using System;
using System.Json;
using CysaDex.Core.BusinessLogic;

namespace CysaDex.Core.Database
{
	public class Department : Entity, Serializable
	{
		public string Name { get; set; }
		public int Weight { get; set; }
		public int Category { get; set; }

		public string Serialize() {
			var json = new JsonObject ();

			json["Name"] = Name;
			json["Weight"] = Weight;
			json["RemoteID"] = RemoteID;
			json["ID"] = ID;
			json["Category"] = Category;
			return json.ToString ();
		}

		public void Deserialize(string serializedObject) {
			JsonValue json = JsonValue.Parse (serializedObject);
			Name = json["Name"];
			Weight = (int)json ["Weight"];
			RemoteID = (int)json ["RemoteID"];
			ID = (int)json ["ID"];
			// Category is optional on input, so JSON without it still loads; an absent key leaves
			// Category at its current value, which is 0 on a new object.
			if (json.ContainsKey ("Category")) {
				Category = (int)json ["Category"];
			}
		}
	}
}
