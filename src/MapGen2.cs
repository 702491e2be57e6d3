/*
 * Plays hand-made CSV layouts row by row, turning each cell code into an energy item, magnet,
 * waste or fire star in one of eight columns. The constructor loads each map resource it finds
 * into three lists, and Init picks random starting indices. Each Start takes the next map of the
 * current kind, cycling kinds and maps, and may mirror it. Generate emits one row per timer tick,
 * counting rowIndex down to 0, and IsDone turns true once rows run out.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MapGen2 : MapGen
{

	int mapIndex;

	int sMapIndex;
	int fMapIndex;
	int wMapIndex;

	int MAP_COUNT = 3;

	/// <summary>
	/// Indexed [column, row]; column 0 holds the 'c' control marker and columns 1 to 8 hold cells.
	/// </summary>
	string[,] grid;
	int rowCount = 0;
	int rowIndex = 0;

	float DEFAULT_ROW_DELTA_TIME = 0.2f;
	float rowDeltaTime;

	bool isDone = false;
	bool isReverse = false;

	int[] mapOrder = {0,1,2};

	string[] sMapNames = {"map_s0", "map_s1", "map_s2", "map_s3"};
	string[] fMapNames = {"map_f0", "map_f1", "map_f2"};
	string[] wMapNames = {"map_w0", "map_w1", "map_w2"};

	List<string[,]> sMaps;
	List<string[,]> fMaps;
	List<string[,]> wMaps;

	int COL_COUNT = 8;



	/*
	 * 	s : star
	 *  m : speed item
	 *  t : meteo
	 */



	public MapGen2()
	{
		sMaps = new List<string[,]>();
		fMaps = new List<string[,]>();
		wMaps = new List<string[,]>();

		for(int i=0; i<sMapNames.Length; i++)
		{
			LoadMap(sMapNames[i], sMaps);
		}

		for(int i=0; i<fMapNames.Length; i++)
		{
			LoadMap(fMapNames[i], fMaps);
		}
		
		for(int i=0; i<wMapNames.Length; i++)
		{
			LoadMap(wMapNames[i], wMaps);
		}


	}


	public void LoadMap(string mapName, List<string[,]> maps)
	{
		try
		{
			// Missing resources are skipped, so a list may hold fewer maps than names; exceptions
			// are only logged.
			var mapFile = Resources.Load(mapName) as TextAsset;

			if(mapFile)   //파일 있는가?
			{
				var grid = CsvParser.SplitCsvGrid(mapFile.text);
				CsvParser.DebugOutputGrid(grid);
				maps.Add(grid);
			}
		}
		catch(Exception)
		{
			Util.d("ERROR");
		}


	}

	public override void Init()
	{
		mapIndex = UnityEngine.Random.Range(0, mapOrder.Length);

		sMapIndex = UnityEngine.Random.Range(0, sMaps.Count);
		fMapIndex = UnityEngine.Random.Range(0, fMaps.Count);
		wMapIndex = UnityEngine.Random.Range(0, wMaps.Count);

		Util.d(sMapIndex + " , " + fMapIndex +", " + wMapIndex);
	}

	public override void Start()
	{
		nextGenTime = 0;
		elapseTime = 0;

		rowDeltaTime = DEFAULT_ROW_DELTA_TIME;

		int mapCode = mapOrder[mapIndex];

		isReverse = false;

		// Each branch takes the current map of its kind, advances that kind's index with
		// wraparound, and mirrors the map with even odds.
		if(mapCode == 0)
		{
			grid = sMaps[sMapIndex];
			sMapIndex++;
			if(sMapIndex >= sMaps.Count)
			{
				sMapIndex = 0;
			}
			isReverse = (UnityEngine.Random.value > 0.5f);
		}
		else if(mapCode == 1)
		{
			grid = fMaps[fMapIndex];
			fMapIndex++;
			if(fMapIndex >= fMaps.Count)
			{
				fMapIndex = 0;
			}
			isReverse = (UnityEngine.Random.value > 0.5f);
		}
		else if(mapCode == 2)
		{
			grid = wMaps[wMapIndex];
			wMapIndex++;
			if(wMapIndex >= wMaps.Count)
			{
				wMapIndex = 0;
			}
			isReverse = (UnityEngine.Random.value > 0.5f);
		}




		rowCount = grid.GetUpperBound(1);
		// Rows play from rowCount-1 down to 0.
		rowIndex = rowCount-1;


		mapIndex++;

		isDone = false;

		if(mapIndex >= MAP_COUNT)
		{
			mapIndex = 0;
		}

		Util.d("!!rowIndex " + rowIndex);

	}

	public override bool IsDone()
	{
		return isDone;
	}

	void MakeObject(char d, int col)
	{

		// Column centre in world units: with WIDTH 8, column 0 maps to -3.5 and column 7 to 3.5.
		float x = MainController.WIDTH/COL_COUNT*(col+0.5f) - MainController.WIDTH*0.5f;

		switch(d)
		{
		case 's':
		{
			Item item = MainController.Instance.GetAvailableItem();
			if(item)
			{
				item.Activate(Item.ENERGY, MOVE_TYPE.STATIC,x);
			}
			else
			{
				Util.d("no item");
			}
		}
			break;
			
		case 'm':
		{
			Item item = MainController.Instance.GetAvailableItem();
			if(item)
			{
				item.Activate(Item.MAGNET, MOVE_TYPE.STATIC,x);
			}
			else
			{
				Util.d("no item");
			}
		}
			break;
			
		case 't':
		{
			Waste waste = MainController.Instance.GetAvailableWaste();
			if(waste)
			{
				waste.Activate(-1,x);
			}
		}
			break;

		case 'f':
		{
			FireStar fs = MainController.Instance.GetAvailableFireStar();
			if(fs)
			{
				fs.Activate(x);
			}
		}
			break;
		}
	}

	/// <summary>
	/// Reads a number from the given column of the current row using invariant culture; an empty
	/// cell yields 0.
	/// </summary>
	float ParseData(int colIndex)
	{
		string data = grid[colIndex, rowIndex];

		if(data.Length > 0)
		{
			return float.Parse(data, System.Globalization.CultureInfo.InvariantCulture);
		}

		return 0;
	}

	public override void Generate()
	{
		elapseTime += Time.deltaTime;

		if(elapseTime > nextGenTime)
		{
			float delayTime = 0;

			if(rowIndex < 0)
			{
				isDone = true;
			}
			else
			{
				string data = grid[0,rowIndex];
				// A row whose control cell is 'c' spawns nothing: column 1 sets a one-off delay,
				// and a nonzero column 2 replaces the row interval for later rows.
				if(data != null && data.Length == 1 && data[0] == 'c')
				{
					delayTime = ParseData(1);
					float rowDelta = ParseData(2);
					if(rowDelta != 0)
					{
						rowDeltaTime = rowDelta;
					}
				}
				else
				{
					for(int i=1; i< COL_COUNT + 1; i++)
					{
						if(isReverse)
						{
							// Mirroring reads column 9-i, so cell 8 lands in column 0.
							data = grid[COL_COUNT + 1 - i, rowIndex];
						}
						else
						{
							data = grid[i,rowIndex];
						}

						if(data != null && data.Length == 1)
						{
							char c = data[0];
							MakeObject(c,i-1);
						}
					}
				}
				rowIndex--;
			}


			elapseTime = 0;



			// A zero delay means the normal row interval; e.g. a 'c' row with 1.5 waits 1.5
			// seconds once, then rowDeltaTime resumes.
			if(delayTime == 0)
			{

				nextGenTime = rowDeltaTime;
			}
			else
			{
				nextGenTime = delayTime;
			}
		}

	}




}
