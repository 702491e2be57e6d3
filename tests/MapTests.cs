/*
 * Checks the map generator through the Game helper. Planets spawn with items that orbit one unit
 * off their surface, and a 0.7 planet carries seven. The second generator mode lays a shipped map
 * on lane centres before handing back to mode 1. Pickups change the run as their type says. One
 * test calls CsvParser directly to pin down its grid layout.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests
{
	[Fact]
	public void PlanetsComeWithItemsThatCircleThem()
	{
		using (Game g = new Game())
		{
			g.Start();
			g.Run("wait 1.5");
			// Only active members of the planet and item lists count.
			Planet[] planets = g.Mc.planets.Where(p => p.gameObject.activeSelf).ToArray();
			Item[] items = g.Mc.items.Where(i => i.gameObject.activeSelf).ToArray();
			Assert.NotEmpty(planets);
			Assert.NotEmpty(items);
			// Single fails the test if an item circles no planet or more than one, so each item is
			// tied to exactly one planet.
			Planet[] around = items.Select(i => planets.Single(p => Circles(i, p))).ToArray();
			// Offsets from each item's planet are taken now and again after 0.5 s. The distance
			// must stay at planet radius + 1 to two decimals, while the offset itself must move by
			// over 0.05. This proves the item turns around the planet rather than just moving with
			// it.
			Vector3[] offsets = items.Select((item, i) => item.transform.localPosition - around[i].transform.localPosition).ToArray();
			g.Run("wait 0.5");
			for (int i = 0; i < items.Length; i++)
			{
				Vector3 offset = items[i].transform.localPosition - around[i].transform.localPosition;
				Assert.Equal(around[i].radius + 1, Vector3.Distance(offset, Vector3.zero), 2);
				Assert.True(Vector3.Distance(offset, offsets[i]) > 0.05f, "the item did not circle");
			}
		}
	}

	// An item that circles a planet keeps one unit off its surface.
	static bool Circles(Item item, Planet planet)
	{
		// The match allows 0.01 of error: for a planet of radius 2, items between 2.99 and 3.01
		// from its centre count.
		return System.Math.Abs(Vector3.Distance(planet.transform.localPosition, item.transform.localPosition) - planet.radius - 1) < 0.01f;
	}

	[Fact]
	public void APlanetOfSevenTenthsCarriesSevenItems()
	{
		using (Game g = new Game(2))
		{
			g.Start();
			Planet planet = null;
			// With seed 2, polls every 0.05 s, up to 200 times, for an active planet of scale 0.7
			// that is still near the top edge, above TOP - 1.
			for (int i = 0; i < 200 && planet == null; i++)
			{
				g.Run("wait 0.05");
				planet = g.Mc.planets.FirstOrDefault(p => p.gameObject.activeSelf && p.scale == 0.7f && p.transform.localPosition.y > MainController.TOP - 1);
			}
			Assert.NotNull(planet);
			Assert.Equal(7, g.Mc.items.Count(i => i.gameObject.activeSelf && Circles(i, planet)));
		}
	}

	[Fact]
	public void TheSecondGeneratorPlacesAShippedMapInItsLanesThenHandsBack()
	{
		using (Game g = new Game())
		{
			// A locale that writes a comma for the decimal point reads the maps' timings alike.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			g.Start();
			// With changeRemainTime 60 and distance 81, the very next step must print genmode 2.
			g.Ship.changeRemainTime = 60;
			g.Mc.distance = 81;
			// Objects already out are remembered, so only those the map adds are checked.
			Component[] before = Out(g);
			string printed = g.Run("wait 0.034");
			Assert.Contains("genmode 2", printed);
			Component[] row = new Component[0];
			for (int i = 0; i < 60 && row.Length == 0; i++)
			{
				g.Run("wait 0.034");
				// Except keeps only objects that became active after the switch; up to 60 steps
				// are waited for the first row.
				row = Out(g).Except(before).ToArray();
			}
			Assert.NotEmpty(row);
			foreach (Component c in row)
			{
				// A lane centre sits half a unit past a whole number from the left edge. If WIDTH
				// were 6, x 0.5 gives 0.5 + 3 - 0.5 = 3, a whole lane index.
				float lane = c.transform.localPosition.x + MainController.WIDTH / 2 - 0.5f;
				Assert.Equal(System.Math.Round(lane), lane, 3);
				// Each new object must appear at the top, above TOP - 0.2.
				Assert.True(c.transform.localPosition.y > MainController.TOP - 0.2f);
			}
			// Up to 20 more seconds are waited for genmode 1, the hand-back.
			for (int i = 0; i < 20 && !printed.Contains("genmode 1"); i++) printed += g.Run("wait 1");
			Assert.Contains("genmode 1", printed);
		}
	}

	static Component[] Out(Game g)
	{
		// Active items, wastes and fire stars, cast to Component so they can be compared across
		// types.
		return g.Mc.items.Cast<Component>().Concat(g.Mc.wastes).Concat(g.Mc.firestars).Where(c => c.gameObject.activeSelf).ToArray();
	}

	[Fact]
	public void TheParserKeepsLineOrderAndFillsControlRows()
	{
		// The grid is indexed [column, row]. Mixed \r\n and \n endings both split rows. Rows
		// shorter than the widest line (four fields) are padded with empty strings, and dimension
		// 1 has upper bound 3.
		string[,] grid = CsvParser.SplitCsvGrid("c,0.5\r\n,s,,t\r\n,,m\n");
		Assert.Equal(3, grid.GetUpperBound(1));
		Assert.Equal(new[] { "c", "0.5", "", "" }, new[] { grid[0, 0], grid[1, 0], grid[2, 0], grid[3, 0] });
		Assert.Equal(new[] { "", "s", "", "t" }, new[] { grid[0, 1], grid[1, 1], grid[2, 1], grid[3, 1] });
		Assert.Equal("m", grid[2, 2]);
	}

	[Fact]
	public void PickupsWorkAsTheItemSays()
	{
		using (Game g = new Game())
		{
			g.Start();
			// Energy and then a magnet are dropped on the ship; 0.1 s later, magnet mode must be
			// on.
			g.Drop(Item.ENERGY);
			g.Drop(Item.MAGNET);
			g.Run("wait 0.1");
			Assert.True(g.Mc.IsMagnetMode());
			Item star = g.Mc.GetAvailableItem();
			// A star at (3, -0.5), away from the ship, must be gone within 1.5 s, so the magnet
			// drew it in.
			star.Activate(Item.ENERGY, MOVE_TYPE.STATIC, 3);
			star.transform.localPosition = new Vector3(3, -0.5f, 0);
			g.Run("wait 1.5");
			Assert.False(star.gameObject.activeSelf, "the magnet did not pull the star to the ship");
			// A ship item starts the new-ship state and switches the clip away from Ship1Clip.
			// After ChangeShip(1), a small planet dropped on the ship must kill it.
			g.Drop(Item.SHIP);
			g.Run("wait 0.1");
			Assert.True(g.Mc.IsNewShip());
			Assert.NotEqual("Ship1Clip", g.Ship.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
			g.Ship.ChangeShip(1);
			g.Drop(Item.PLANET_SMALL);
			g.Run("wait 0.1");
			Assert.True(g.Ship.IsDead());
			g.PlayToResult();
			// Two energy items were taken in all, and the result shows starValue 2.
			Assert.Contains("starValue: 2", g.Show());
		}
	}
}
