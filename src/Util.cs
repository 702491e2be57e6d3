using UnityEngine;
public class Util {
	// The save data's format: each character XOR this key, so the same call encodes and decodes.
	private const int XS_KEY = 0x5A;
	
	public static void d(string message) {
		Debug.Log(message);
	}
	
	public static string xs(string text) {
		char[] chars = text.ToCharArray();
		for(int i = 0 ; i < chars.Length ; i ++) chars[i] = (char)(chars[i] ^ XS_KEY);
		return new string(chars);
	}
	
	public static void LogEvent(string name) {
		Debug.Log("[event] " + name);
	}
}
