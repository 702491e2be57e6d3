/*
 * Spawns planets, fire stars, a black hole and a wormhole above the screen, one per timer tick,
 * each placed horizontally relative to the previous object. Generate runs every frame; when
 * elapseTime passes nextGenTime it refreshes the vertical gap range and picks a spawner from
 * planetGenCount. Each spawner stores lastGenX, lastGenRadius and nextGenScale for the next spawn
 * and returns the seconds to wait. IsDone ends the run once the controller's distance has grown by
 * more than DISTANCE since Start, but not while isWormholePassing is set.
 */
using UnityEngine;
using DG.Tweening;


public class MapGen1 : MapGen {

	float smallPlanetRatio = 0.1f;
	float MIN_DISTANCE_PLANET_SMALL = 50f;


	float lastGenX;
	float lastGenRadius;
	float nextGenScale;

	float xGap;


	/// <summary>
	/// Scales in tenths drawn by index, so repeats weight them: 0.4 has 3 of 13 chances, 0.8 has 2.
	/// </summary>
	private static float[] scaleList =  {4,4,4,5,5,5,6,6,6,7,7,8,8};
	private static float[] scaleSmallList = {4,4,4,5,5,5,6,6,6};


	float yMinGap;
	float yMaxGap;


	float DISTANCE = 80;

	int itemGenCount;
	int planetGenCount;

	bool isLastBig;



	float extraTimeGap;

	float startDistance;

	/// <summary>
	/// Init zeroes it and each Start increments it, so the first run and every other run after it
	/// are odd and spawn a wormhole once twelve objects have spawned.
	/// </summary>
	int repeatCount;


	public override void Init()
	{
		repeatCount = 0;
	}
	

	public override void Start()
	{
		nextGenTime = 0;

		elapseTime = 0;

		lastGenX= 0;
		lastGenRadius= 0;
		nextGenScale= 0;
		xGap= 0;
		yMinGap= 0;
		yMaxGap= 0;

		itemGenCount = 0;
		planetGenCount = 0;

		startDistance = MainController.Instance.distance;

		extraTimeGap = 0.3f;

		repeatCount++;

	}

	public override bool IsDone()
	{
		float distance = MainController.Instance.distance - startDistance;

		if(distance > DISTANCE && !MainController.Instance.isWormholePassing)
			return true;

		return false;
	}

	public override void Generate()
	{
		elapseTime += Time.deltaTime;

		if(elapseTime > nextGenTime)
		{
			UpdateStat();

			elapseTime = 0;

			// Checked in order: a fire star takes every fifth slot unless the last planet was big,
			// then a black hole takes every seventh; count 34 meets both and gets the fire star. A
			// failed spawn doesn't advance planetGenCount, so the same branch retries on the next
			// tick.
			if(planetGenCount == 12 && repeatCount %2 == 1)
			{
				nextGenTime = GenerateWormhole() + extraTimeGap; //웜홀 생성 시간
			}
			else if(!isLastBig && (planetGenCount+1)%5 == 0)
			{
				nextGenTime = GenerateFireStar();
			}
			else if((planetGenCount+1)%7 == 0)
			{
				nextGenTime = GenerateBlackhole() + extraTimeGap; //블랙홀 생성 시간
			}
			else
			{
				nextGenTime = GeneratePlanet() + extraTimeGap; //행성 생성 시간
			}

		}
	}


	void UpdateStat()
	{
		// With ship radius 0.5, playTime under 20 gives gaps of 1.0 to 1.5, and 120 up to 180
		// gives 0.6 to 2.0.
		float ship_radius = Ship.Instance.GetRadius();

		if(mc.playTime < 20)
		{
			yMinGap = ship_radius*2;
			yMaxGap = ship_radius*3;
		}
		else if(mc.playTime < 60)
		{
			yMinGap = ship_radius*1.5f;
			yMaxGap = ship_radius*3;
		}
		else if(mc.playTime < 120)
		{
			yMinGap = ship_radius*1.2f;
			yMaxGap = ship_radius*2;
		}
		else if(mc.playTime < 180)
		{
			yMinGap = ship_radius*1.2f;
			yMaxGap = ship_radius*4;
		}
		else
		{
			yMinGap = ship_radius*1.0f;
			yMaxGap = ship_radius*2;
		}
	}


	public float GeneratePlanet()
	{
		Planet planet = MainController.Instance.GetAvailablePlanet();
		if(planet)
		{
			float scale = nextGenScale > 0 ? nextGenScale : scaleList[Random.Range(0, scaleList.Length)]/10.0f;
			float radius = planet.GetRadius(scale);

			// Steps right past both radii and xGap plus a random extra, then wraps left past
			// WIDTH/2. E.g. WIDTH 10, lastGenX 1, radii 1 and 0.5: x lands in 2.5..9.5, and 9.5
			// wraps to -0.5, still 1.5 from lastGenX.
			float x = 
				lastGenX + 
					lastGenRadius + radius + 
						xGap +
							Random.Range(0, MainController.WIDTH - (lastGenRadius + radius + xGap)*2);

			if(x > MainController.WIDTH * 0.5f)
			{
				x -= MainController.WIDTH;
			}


			planet.Activate(x, scale);

			// Shadows the field; this.itemGenCount is the running total that GetItemType reads.
			int itemGenCount = GetItemGenCount(scale);

			bool isExistDifferentType = false;

			for(int i=0; i<itemGenCount ; i++)
			{
				int type = GetItemType(i, itemGenCount);
				Item item = GenerateItem(type, planet, i);
				if(item)
				{
					this.itemGenCount++;
				}
				else
				{
					Debug.Log("No available item");
				}

				if(item && item.GetType() == Item.PLANET_SMALL)
				{
					isExistDifferentType = true;
				}

				
			}

			if(isExistDifferentType)
			{
				radius += 2f;
			}


			lastGenX = x;
			lastGenRadius = radius;

			isLastBig = scale >= 0.7f;

			if(isLastBig)
			{
				nextGenScale = scaleSmallList[Random.Range(0, scaleSmallList.Length)]/10.0f;
			}
			else
			{
				nextGenScale = scaleList[Random.Range(0, scaleList.Length)]/10.0f;
			}

			planetGenCount++;


			// Seconds until the next spawn: both radii plus a random gap, over fall speed (speedY
			// is negative). E.g. radii 1 and 0.5, gap 1, speedY -2, worldSpeed 1: 2.5/2 = 1.25.
			return ((lastGenRadius + planet.GetRadius(nextGenScale) + Random.Range(yMinGap,yMaxGap))/-(planet.speedY*mc.worldSpeed));



		}

		// No free planet: retry in 2 seconds.
		return 2f;
	}
	
	/// <summary>
	/// Only one black hole exists; while it is active this retries in 2 seconds. It sits within
	/// WIDTH/10 of centre, and the wait spans its field diameter plus 2.
	/// </summary>
	float GenerateBlackhole()
	{
		Blackhole blackhole = MainController.Instance.blackhole;

		if(blackhole.gameObject.activeSelf)
		{
			return 2f;
		}


		float x = Random.Range(-(MainController.WIDTH/10 * 1), (MainController.WIDTH/10 * 1));


		blackhole.Activate(x);

		lastGenX = x;
		lastGenRadius = blackhole.GetFieldRadius() + 1;

		nextGenScale = scaleSmallList[ Random.Range(0,scaleSmallList.Length) ]/10.0f;

		planetGenCount++;


		return ((2 * (blackhole.GetFieldRadius() + 1) + Random.Range(yMinGap,yMaxGap))/-(blackhole.speedY*mc.worldSpeed));


	}


	/// <summary>
	/// Same pattern as the black hole, but placed within WIDTH/4 of centre.
	/// </summary>
	float GenerateWormhole()
	{
		Wormhole wormhole = MainController.Instance.wormhole;

		if(wormhole.gameObject.activeSelf)
		{
			Util.d("wormhole already");
			return 2f;
		}

		float x = Random.Range(-(MainController.WIDTH/4 * 1), (MainController.WIDTH/4 * 1));


		wormhole.Activate(x);

		lastGenX = x;
		lastGenRadius = wormhole.GetRadius() + 1;

		nextGenScale = scaleSmallList[ Random.Range(0,scaleSmallList.Length) ]/10.0f;

		planetGenCount++;


		return ((2 * (wormhole.GetRadius() + 1) + Random.Range(yMinGap,yMaxGap))/-(wormhole.speedY*mc.worldSpeed));


	}



	public Item GenerateItem(int type, Planet planet, int index)
	{
		Item item = MainController.Instance.GetAvailableItem();
		if(item)
		{
			item.Activate(type, MOVE_TYPE.PLANET, planet, index);
		}

		return item;
	}

	public float GenerateFireStar()
	{
		FireStar firestar = MainController.Instance.GetAvailableFireStar();
		if(firestar)
		{
			float radius = firestar.GetRadius();


			float x = 
				lastGenX + 
					lastGenRadius + radius + 
						xGap +
							Random.Range(0, MainController.WIDTH - (lastGenRadius + radius + xGap)*2);

			if(x > MainController.WIDTH * 0.5f)
			{
				x -= MainController.WIDTH;
			}

			
			firestar.Activate(x);
			
			lastGenX = x;
			lastGenRadius = firestar.GetRadius();

			isLastBig = false;

			planetGenCount++;

			return ((radius*2 + Random.Range(yMinGap,yMaxGap))/-(firestar.speedY*mc.worldSpeed));

		}
		
		return 5f;
	}

	/// <summary>
	/// Shield mode gives no items; otherwise 0.4 gives 3, 0.5 gives 5 and 0.8 gives 8, and below
	/// 0.4 only magnet mode gives 2.
	/// </summary>
	int GetItemGenCount(float scale)
	{

		if(MainController.Instance.IsShieldMode())
			return 0;

		float seed = 1;

		int count = 0;


		if(scale == 1.0)
		{
			count = 10;
		}
		else if(scale >= 0.9)
		{
			count = 10;
		}
		else if(scale >= 0.8)
		{
			count = 8;
		}
		else if(scale >= 0.7f)
		{
			count = 7;
		}
		else if(scale >= 0.6)
		{
			count = 6;
		}
		else if(scale >= 0.5)
		{
			count = 5;
		}
		else if(scale >= 0.4)
		{
			count = 3;
		}
		else if(MainController.Instance.IsMagnetMode())
		{
			count = 2;
		}

		return (int)(count*seed);

	}

	/// <summary>
	/// With a total of 47, the 48th item hits both 16 and 12, and the ship wins unless a new ship
	/// is active; small planets only take the first or last slot, at 10%.
	/// </summary>
	int GetItemType(int idx, int total)
	{
		if(MainController.Instance.IsMagnetMode())
		{
			return Item.ENERGY;
		}

		if((itemGenCount + 1) % 16 == 0 && !MainController.Instance.IsNewShip())
		{
			return Item.SHIP;
		}

		if((itemGenCount + 1) % 12 == 0)
		{
			return Item.MAGNET;
		}

		if(MainController.Instance.distance >= MIN_DISTANCE_PLANET_SMALL)
		{
			if(idx == 0 || idx == (total-1))
			{
				if(Random.value < smallPlanetRatio)
				{
					return Item.PLANET_SMALL;
				}
			}
		}

		return Item.ENERGY;
	}


}
