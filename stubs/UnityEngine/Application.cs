// Stand-in for the Unity engine (a plain stand-in, not a rebuilt engine).
namespace UnityEngine
{
	public static class Application
	{
		public static void OpenURL(string url)
		{
			Debug.Log("[open] " + url);
		}

		public static void Quit()
		{
			Engine.Quit();
		}
	}
}
