// Stand-in for MiniJSON (MiniJSON.Json) and the Hashtable-based JSON class, both over System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
	/// <summary>
	/// Deserialize gives Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long, double, bool or
	/// null; bad JSON gives null.
	/// </summary>
	public static class Json
	{
		public static object Deserialize(string json)
		{
			JsonElement? root = JsonText.Parse(json);
			return root.HasValue ? Convert(root.Value) : null;
		}

		public static string Serialize(object obj)
		{
			return JsonText.Write(obj);
		}

		static object Convert(JsonElement e)
		{
			switch(e.ValueKind)
			{
				case JsonValueKind.Object:
					var dict = new Dictionary<string, object>();
					foreach(JsonProperty p in e.EnumerateObject())
						dict[p.Name] = Convert(p.Value);
					return dict;
				case JsonValueKind.Array:
					var list = new List<object>();
					foreach(JsonElement item in e.EnumerateArray())
						list.Add(Convert(item));
					return list;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long l;
					if(e.TryGetInt64(out l))
						return l;
					return e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}

	/// <summary>Parsing and writing shared by Json and JSON.</summary>
	internal static class JsonText
	{
		internal static JsonElement? Parse(string json)
		{
			if(string.IsNullOrWhiteSpace(json))
				return null;
			try
			{
				using(JsonDocument doc = JsonDocument.Parse(json))
					return doc.RootElement.Clone();
			}
			catch(JsonException)
			{
				return null;
			}
		}

		internal static string Write(object obj)
		{
			var sb = new StringBuilder();
			Write(sb, obj);
			return sb.ToString();
		}

		static void Write(StringBuilder sb, object obj)
		{
			if(obj == null)
				sb.Append("null");
			else if(obj is string || obj is char || obj is Enum)
				WriteString(sb, obj.ToString());
			else if(obj is bool)
				sb.Append((bool)obj ? "true" : "false");
			else if(obj is IDictionary)
			{
				bool first = true;
				sb.Append('{');
				foreach(DictionaryEntry entry in (IDictionary)obj)
				{
					if(!first)
						sb.Append(',');
					first = false;
					WriteString(sb, entry.Key.ToString());
					sb.Append(':');
					Write(sb, entry.Value);
				}
				sb.Append('}');
			}
			else if(obj is IEnumerable)
			{
				bool first = true;
				sb.Append('[');
				foreach(object item in (IEnumerable)obj)
				{
					if(!first)
						sb.Append(',');
					first = false;
					Write(sb, item);
				}
				sb.Append(']');
			}
			else if(obj is float)
				sb.Append(((float)obj).ToString("R", CultureInfo.InvariantCulture));
			else if(obj is double)
				sb.Append(((double)obj).ToString("R", CultureInfo.InvariantCulture));
			else if(obj is sbyte || obj is byte || obj is short || obj is ushort || obj is int || obj is uint || obj is long || obj is ulong || obj is decimal)
				sb.Append(System.Convert.ToString(obj, CultureInfo.InvariantCulture));
			else
				WriteString(sb, obj.ToString());
		}

		static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach(char c in s)
			{
				switch(c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if(c < ' ')
							sb.Append("\\u").Append(((int)c).ToString("x4"));
						else
							sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}
	}
}

/// <summary>
/// The Hashtable-based JSON class: JsonDecode gives Hashtable, ArrayList, string, double, bool or
/// null; bad JSON gives null.
/// </summary>
public static class JSON
{
	public static object JsonDecode(string json)
	{
		JsonElement? root = MiniJSON.JsonText.Parse(json);
		return root.HasValue ? Convert(root.Value) : null;
	}

	public static string JsonEncode(object json)
	{
		return MiniJSON.JsonText.Write(json);
	}

	static object Convert(JsonElement e)
	{
		switch(e.ValueKind)
		{
			case JsonValueKind.Object:
				var table = new Hashtable();
				foreach(JsonProperty p in e.EnumerateObject())
					table[p.Name] = Convert(p.Value);
				return table;
			case JsonValueKind.Array:
				var list = new ArrayList();
				foreach(JsonElement item in e.EnumerateArray())
					list.Add(Convert(item));
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				return e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}
}
