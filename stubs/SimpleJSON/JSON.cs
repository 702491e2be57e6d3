// Stand-in for SimpleJSON (no registry serves it): the members User calls, handing the work to System.Text.Json.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			JsonNode node = JsonNode.Parse(text);
			return node == null ? null : new JSONNode(null, null, node);
		}
	}
}
