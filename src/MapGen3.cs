/*
 * Map generator whose Start and Generate do nothing.
 */
using UnityEngine;

public class MapGen3 : MapGen {
	
	void Update () {
	
	}



	public override void Start ()
	{
	}
	public override void Generate ()
	{
	}
}
