/*
 * Stored configuration row that records the API version the local data was set up for. Serialize
 * writes APIVersion and RemoteID into a two-key JSON object, and Deserialize reads both keys back
 * from such a string.
 */
using System;
using System.Json;

using SQLite;

namespace CysaDex.Core.Database
{
	public class Configuration : Entity, Serializable
	{
		public double APIVersion { get; set; }

		public Configuration()
		{
		}

		public String Serialize()
		{
			JsonObject jsonObject = new JsonObject();
			jsonObject["APIVersion"] = APIVersion;
			jsonObject["RemoteID"] = RemoteID;

			return jsonObject.ToString();
		}

		public void Deserialize(string serializedObject)
		{
			JsonValue jsonObject = JsonValue.Parse(serializedObject);
			APIVersion = (double)jsonObject["APIVersion"];
			RemoteID = (int)jsonObject["RemoteID"];
		}
	}
}
