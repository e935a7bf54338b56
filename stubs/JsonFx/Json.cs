// Stand-in for JsonFx.Json 1.x: the two static calls the game's scripts make, handing on to
// Newtonsoft.Json. Public fields and properties are written, object fields by their runtime type,
// enums by name; on reading, unknown members are ignored and field initializers are kept.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace JsonFx.Json
{
	public class JsonWriter
	{
		static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
		{
			Converters = { new StringEnumConverter() },
		};

		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value, s_Settings);
		}
	}

	public class JsonReader
	{
		static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
		{
			MissingMemberHandling = MissingMemberHandling.Ignore,
			ObjectCreationHandling = ObjectCreationHandling.Replace,
		};

		public static T Deserialize<T>(string value)
		{
			if (string.IsNullOrEmpty(value)) return default(T);
			return JsonConvert.DeserializeObject<T>(value, s_Settings);
		}
	}
}
