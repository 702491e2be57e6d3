/*
 * Checks what the user data keeps between starts, through prefs files. Best distance and stars
 * carry over to a second Game on the same file, the rank follows star thresholds, and unreadable
 * stored text loads as zeros. The stored data is passed through Util.xs, so the tests write their
 * JSON through it too.
 */
using UnityEngine;
using Xunit;

public class SaveTests
{
	const string DATA = "icon.ico.1";

	static string Run(Game g)
	{
		g.Start();
		// AddEnergy(5) makes the run yield at least five stars, which the test checks below.
		g.Mc.AddEnergy(5);
		g.PlayToResult();
		return g.Show();
	}

	[Fact]
	public void TheNextStartShowsTheBestDistanceAndAddsTheStars()
	{
		string prefs = Game.NewPrefs();
		string first;
		// Both Games share one prefs file, so the second start reads what the first saved.
		using (Game g = new Game(1, prefs)) first = Run(g);
		int best = User.Instance.GetMaxDistance();
		int stars = User.Instance.GetStarCount();
		Assert.True(best >= 10 && stars >= 5);
		Assert.Contains("starValue: " + stars, first);
		using (Game g = new Game(1, prefs))
		{
			g.Start();
			g.Mc.AddEnergy(5);
			Assert.DoesNotContain("maxSprite", g.Show());
			// When maxSprite shows, the best distance is ahead by no more than TOP - SHIP_Y, the
			// gap from the ship to the top edge.
			for (int i = 0; i < 300 && !g.Shown("maxSprite"); i++) g.Run("wait 0.034");
			Assert.InRange(best - g.Mc.distance, 0, MainController.TOP - Ship.SHIP_Y);
			g.PlayToResult();
			string second = g.Show();
			Assert.Contains("maxDistanceValue: " + best + "km", second);
			// The stars add up: the second run, on the same seed and with the same AddEnergy, must
			// earn as many as the first, so the total doubles.
			Assert.Contains("starValue: " + (stars + stars), second);
			Assert.Contains("newScore", second);
		}
	}

	[Fact]
	public void TheRankFollowsTheStarThresholds()
	{
		Game.NewPrefs();
		// Pairs of star count and expected rank test each threshold at its edge; for example, 299
		// gives 0 and 300 gives 1.
		int[,] edges = { { 299, 0 }, { 300, 1 }, { 1999, 1 }, { 2000, 2 }, { 6999, 2 }, { 7000, 3 }, { 20000, 4 }, { 49999, 4 }, { 50000, 5 }, { 900000, 5 } };
		for (int i = 0; i < edges.GetLength(0); i++)
		{
			PlayerPrefs.SetString(DATA, Util.xs("{\"star_count\":" + edges[i, 0] + "}"));
			User.Instance.LoadData();
			Assert.Equal(edges[i, 1], User.Instance.GetRank());
		}
	}

	[Fact]
	public void StoredTextThatIsNotValidLoadsAsZeros()
	{
		Game.NewPrefs();
		// Each bad text must reset both values to 0 rather than keep the earlier 40 and 7. The bad
		// texts are cut-off JSON, null, an array, and a string where a number belongs.
		foreach (string stored in new[] { "{\"max_distance\":", "null", "[3]", "{\"star_count\":\"x\"}" })
		{
			PlayerPrefs.SetString(DATA, Util.xs("{\"max_distance\":40,\"star_count\":7}"));
			User.Instance.LoadData();
			PlayerPrefs.SetString(DATA, Util.xs(stored));
			User.Instance.LoadData();
			Assert.Equal(0, User.Instance.GetMaxDistance());
			Assert.Equal(0, User.Instance.GetStarCount());
		}
	}
}
