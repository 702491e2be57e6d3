/*
 * A lazily created single instance whose Log passes messages to Debug.Log.
 */
using UnityEngine;
public class Console {
	private static Console _Instance = null;
	public static Console Instance {
		get {
			if(_Instance == null) _Instance = new Console();
			return _Instance;
		}
	}
	
	public void Log(string message) {
		Debug.Log(message);
	}
}
