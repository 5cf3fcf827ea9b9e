// Stand-in for the CJSON library that CarManager uses: a small tree of strings, objects and arrays, read and
// written by System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace CJSON
{
	public class JSONObject
	{
		public enum Type
		{
			STRING,
			OBJECT,
			ARRAY
		}

		public List<JSONObject> list = new List<JSONObject>();
		private readonly Type type;
		private readonly List<string> keys = new List<string>();
		private string str;

		public JSONObject(Type t)
		{
			type = t;
		}

		public JSONObject(string json) : this(JsonNode.Parse(json))
		{
		}

		JSONObject(JsonNode pNode)
		{
			if (pNode is JsonObject)
			{
				type = Type.OBJECT;
				foreach (KeyValuePair<string, JsonNode> tField in (JsonObject)pNode)
				{
					keys.Add(tField.Key);
					list.Add(new JSONObject(tField.Value));
				}
			}
			else if (pNode is JsonArray)
			{
				type = Type.ARRAY;
				list.AddRange(((JsonArray)pNode).Select(n => new JSONObject(n)));
			}
			else
			{
				type = Type.STRING;
				str = pNode.GetValueKind() == JsonValueKind.String ? pNode.GetValue<string>() : pNode.ToJsonString();
			}
		}

		public void AddField(string name, string val)
		{
			keys.Add(name);
			list.Add(new JSONObject(Type.STRING) { str = val });
		}

		public JSONObject GetField(string name)
		{
			int i = keys.IndexOf(name);
			return i < 0 ? null : list[i];
		}

		public string print()
		{
			return ToNode().ToJsonString();
		}

		JsonNode ToNode()
		{
			switch (type)
			{
				case Type.STRING:
					return JsonValue.Create(str);
				case Type.ARRAY:
					return new JsonArray(list.Select(o => o.ToNode()).ToArray());
				default:
					JsonObject tObject = new JsonObject();
					for (int i = 0; i < keys.Count; i++)
					{
						tObject[keys[i]] = list[i].ToNode();
					}
					return tObject;
			}
		}

		/// <summary>A string value gives the value itself, so it parses back as it was saved.</summary>
		public override string ToString()
		{
			return type == Type.STRING ? str : print();
		}
	}
}
