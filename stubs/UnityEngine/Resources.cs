// Stand-in for the Unity engine (a plain stand-in, not a rebuilt engine): Load reads a text file of that
// name, whatever its extension, from the Resources folder beside the program.
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			string dir = Path.Combine(System.AppContext.BaseDirectory, "Resources");
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*") : new string[0];
			return files.Length == 0 ? null : new TextAsset { name = path, text = File.ReadAllText(files[0]) };
		}
	}
}
