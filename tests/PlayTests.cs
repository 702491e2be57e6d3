/*
 * Plays whole runs through the terminal commands the Game helper sends (tap, wait, back, pause,
 * resume, press) and checks what the scene shows. The tests cover the tutorial start, steering and
 * edge wrapping, and a crash through to the result and a restart. They also cover pausing, with
 * the run left by the menu, and the quit confirmation.
 */
using UnityEngine;
using Xunit;

public class PlayTests
{
	[Fact]
	public void TapStartsARunThatCountsTurnsAndWraps()
	{
		using (Game g = new Game())
		{
			// A fresh start shows the cloned tutorial. A tap removes it, and the ship flies in
			// from below: y is between -6.8 and -4.9 after 0.2 s and reaches SHIP_Y within another
			// second.
			Assert.Contains("TUTORIAL(Clone)", g.Show());
			g.Run("tap", "wait 0.2");
			Assert.DoesNotContain("TUTORIAL", g.Show());
			Assert.InRange(g.Ship.transform.localPosition.y, -6.8f, -4.9f);
			g.Run("wait 1");
			Assert.Equal(Ship.SHIP_Y, g.Ship.transform.localPosition.y, 3);
			// After 1.2 s of flight the score reads 3km.
			Assert.Contains("scoreValue: 3km", g.Show());
			g.Run("tap", "wait 0.2");
			float x = g.Ship.transform.localPosition.x;
			// A second tap turns the ship left, so both x and speedX are negative.
			Assert.True(x < 0 && g.Ship.speedX < 0);
			bool wrapped = false;
			for (int i = 0; i < 30; i++)
			{
				g.Run("wait 0.034");
				float next = g.Ship.transform.localPosition.x;
				Assert.InRange(next, -MainController.WIDTH / 2, MainController.WIDTH / 2);
				// Over about 1 s, x must stay within ±WIDTH/2. While heading left, any rise in x
				// can only be a wrap from the left edge to the right.
				wrapped |= next > x;
				x = next;
			}
			Assert.True(wrapped, "the ship did not wrap at the left edge");
			g.Run("tap", "wait 0.3");
			Assert.True(g.Ship.speedX > 0, "the tap did not turn the ship right");
			Assert.Contains("scoreValue: 8km", g.Show());
		}
	}

	[Fact]
	public void ACrashTumblesToTheResultAndPlayStartsAgain()
	{
		using (Game g = new Game())
		{
			g.Start();
			// Flying on with no input ends in a crash within 600 steps.
			for (int i = 0; i < 600 && !g.Ship.IsDead(); i++) g.Run("wait 0.034");
			Assert.Contains("crashed, tumbling, Ship1Clip, crash playing", g.Show());
			float y = g.Ship.transform.localPosition.y;
			g.Run("wait 0.3");
			// While crashed, the ship keeps moving over 0.3 s.
			Assert.NotEqual(y, g.Ship.transform.localPosition.y);
			g.PlayToResult();
			string result = g.Show();
			int distance = (int)g.Mc.distance;
			// On a first play, distance and best distance both equal the run's whole km, the stars
			// match User, and the rank sprite is rank_00.
			Assert.Contains("distanceValue: " + distance + "km", result);
			Assert.Contains("maxDistanceValue: " + distance + "km", result);
			Assert.Contains("starValue: " + User.Instance.GetStarCount(), result);
			Assert.Contains("rankSprite [rank_00]", result);
			Assert.DoesNotContain("field:", result);
			// Play restarts straight into flight, with the score back at 3km after 1 s.
			g.Run("press OnPlayButton", "wait 1");
			Assert.Contains("flying", g.Show());
			Assert.Contains("scoreValue: 3km", g.Show());
		}
	}

	[Fact]
	public void BackPausesAndTheMenuEndsTheRunWithoutCountingAPlay()
	{
		using (Game g = new Game())
		{
			g.Start();
			g.Run("back");
			Assert.Contains("PAUSE", g.Show());
			string frozen = g.Show();
			// While paused, 1 s of waiting and a tap leave the shown scene unchanged.
			g.Run("wait 1", "tap");
			Assert.Equal(frozen, g.Show());
			g.Run("press OnResumeButton", "wait 0.5");
			Assert.DoesNotContain("PAUSE", g.Show());
			Assert.NotEqual(frozen, g.Show());
			// The pause command followed by resume still leaves the pause menu up.
			g.Run("pause", "resume");
			Assert.Contains("PAUSE", g.Show());
			g.Run("press OnMenuButton");
			Assert.Contains("distanceValue: 0km", g.Show());
			// Leaving by the menu shows a 0km result, and PLAY_COUNT reads 0.
			Assert.Equal(0, PlayerPrefs.GetInt("PLAY_COUNT"));
		}
	}

	[Fact]
	public void BackOnTheResultAsksBeforeQuitting()
	{
		using (Game g = new Game())
		{
			g.ToResult();
			g.Run("back");
			Assert.Contains("EXIT", g.Show());
			g.Run("press OnExitNoButton");
			Assert.DoesNotContain("EXIT", g.Show());
			// Yes quits: the output names OnApplicationQuit, and Terminal.Run("show") then returns
			// false.
			Assert.Contains("OnApplicationQuit", g.Run("back", "press OnExitYesButton"));
			Assert.False(Terminal.Run("show"));
		}
	}
}
