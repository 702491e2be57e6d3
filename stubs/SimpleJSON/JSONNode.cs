// Stand-in for SimpleJSON (no registry serves it): the members User calls, handing the work to System.Text.Json.
// A missing key reads as 0 and is added when set through the indexer.
using System.Globalization;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonObject parent;
		readonly string key;
		JsonNode node;

		internal JSONNode(JsonObject parent, string key, JsonNode node)
		{
			this.parent = parent;
			this.key = key;
			this.node = node;
		}

		public JSONNode this[string name]
		{
			get
			{
				JsonObject obj = node as JsonObject;
				return new JSONNode(obj, name, obj == null ? null : obj[name]);
			}
		}

		public int AsInt
		{
			get
			{
				double value;
				return node != null && double.TryParse(node.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? (int)value : 0;
			}
			set
			{
				node = JsonValue.Create(value);
				if (parent != null) parent[key] = node;
			}
		}

		public override string ToString()
		{
			return node == null ? "" : node.ToJsonString();
		}
	}
}
