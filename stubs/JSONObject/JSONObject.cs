// Stand-in for the JSONObject class the HUB2 code parses the sign-in SDK's replies with: only the
// members its callers use (GetField, n, str, b, list, the index), handing on to Newtonsoft.Json.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class JSONObject
{
	public float n;
	public string str;
	public bool b;
	public List<JSONObject> list = new List<JSONObject>();
	readonly Dictionary<string, JSONObject> m_Fields = new Dictionary<string, JSONObject>();

	/// <summary>Parses the text; strict is kept for the callers' signature and not used.</summary>
	public JSONObject(string str, bool strict) : this(JToken.Parse(str)) { }

	JSONObject(JToken token)
	{
		switch (token.Type)
		{
			case JTokenType.Object:
				foreach (JProperty p in ((JObject)token).Properties())
				{
					JSONObject field = new JSONObject(p.Value);
					m_Fields[p.Name] = field;
					list.Add(field);
				}
				break;
			case JTokenType.Array:
				foreach (JToken item in (JArray)token) list.Add(new JSONObject(item));
				break;
			case JTokenType.Integer:
			case JTokenType.Float:
				n = token.Value<float>();
				break;
			case JTokenType.Boolean:
				b = token.Value<bool>();
				break;
			case JTokenType.String:
				str = token.Value<string>();
				break;
		}
	}

	public JSONObject this[int index] { get { return list[index]; } }

	/// <summary>The member of that name, or null.</summary>
	public JSONObject GetField(string name)
	{
		JSONObject field;
		return m_Fields.TryGetValue(name, out field) ? field : null;
	}
}
