/*
 * A falling, spinning planet obstacle. Activate picks a random sprite and spin, applies the given
 * scale, and places it one unscaled radius above TOP. _Update moves it by speed times worldSpeed,
 * pushes it sideways away from a shielded ship, hides it once below BOTTOM, and reports contact
 * with a living ship to MainController. Update only spins title planets.
 */
using UnityEngine;

public class Planet : MonoBehaviour {

	public float initialSpeedX;
	public float initialSpeedY = -2f;

	public float rotationSpeed;

	public float speedX;
	public float speedY;

	protected tk2dSprite tkSpr;

	public float radius;
	public float scale;

	public bool isTitle;


	void Awake () 
	{
		if(tkSpr == null)
		{
			tkSpr = GetComponent<tk2dSprite>();
		}
	}
	
	void Start () 
	{

	}

	void Update()
	{
		if(isTitle)
		{
			transform.Rotate(0,0,rotationSpeed*Time.deltaTime);
		}
	}
	



	public void _Update () 
	{
	
	

		transform.localPosition = new Vector3(transform.localPosition.x + speedX*MainController.Instance.worldSpeed*Time.deltaTime,
		                                      transform.localPosition.y + speedY*MainController.Instance.worldSpeed*Time.deltaTime,
		                                       transform.localPosition.z);


		transform.Rotate(0,0,rotationSpeed*Time.deltaTime);


		// In shield mode, a planet within four ship collision radii plus its own radius slides
		// away from the ship at speed 4.
		if(MainController.Instance.IsShieldMode() && Vector3.Distance(Ship.Instance.transform.position, transform.position) < Ship.Instance.GetPlanetRadius()*4 + radius)
		{
			if(Ship.Instance.transform.position.x < transform.position.x)
			{
				speedX = 4;
			}
			else
			{
				speedX = -4;
			}
		}
		
		if(transform.localPosition.y < (- radius + MainController.BOTTOM - 1))
		{
			gameObject.SetActive(false);
		}

		else if( !Ship.Instance.IsDead() &&  Vector3.Distance(Ship.Instance.transform.position, transform.position) < Ship.Instance.GetPlanetRadius()+radius)
		{
			MainController.Instance.OnShipDead(0);
		}
		
		
	}

	
	public void Activate( float x, float scale)
	{


		this.scale = scale;
		
		gameObject.SetActive(true);


		tkSpr.SetSprite("planet" + Random.Range(0,5));
		

		// Radius is the sprite's right bound times scale, the same formula GetRadius(scale) uses.
		radius = tkSpr.GetBounds().max.x * scale;

		transform.localScale = new Vector3(scale,scale,1);

		//position
		transform.localPosition = new Vector3(x, MainController.TOP + GetRadius(1), Ship.Instance.transform.localPosition.z);



		//이동
		this.speedX = initialSpeedX;
		this.speedY = initialSpeedY;


		
		// Spin is 14 to 19 degrees per second; even draws turn one way, odd draws the other.
		int r = Random.Range(14, 20);
		
		if(r%2 == 0)
		{
			rotationSpeed = r;
		}
		else
		{
			rotationSpeed = -r;
		}

	}


	public float GetRadius()
	{
		return radius;
	}

	public float GetRadius(float scale)
	{
		return tkSpr.GetBounds().max.x * scale;
	}
	
	public float GetScaleFromRadius(float radius)
	{
		return radius / tkSpr.GetBounds().max.x;
	}




}
