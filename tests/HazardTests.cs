/*
 * Drives single runs through the Game helper and checks each hazard against the ship: fire star,
 * blackhole, waste and wormhole, plus a new ship's blink on its first hit. Each test starts a run
 * and activates a hazard from MainController at or near the ship's x. It then steps short waits
 * until the ship is dead or a state flips. Each loop is bounded, so a missed collision fails an
 * assertion instead of hanging.
 */
using UnityEngine;
using Xunit;

public class HazardTests
{
	/// <summary>
	/// Steps 0.034 s at a time, at most 300 times (about 10 s), then fails if the ship still lives.
	/// </summary>
	static void PlayUntilDead(Game g)
	{
		for (int i = 0; i < 300 && !g.Ship.IsDead(); i++) g.Run("wait 0.034");
		Assert.True(g.Ship.IsDead(), "the ship is still flying");
	}

	/// <summary>
	/// World distance between the two components' centres, taken from transform.position.
	/// </summary>
	static float Apart(Component a, Component b)
	{
		return Vector3.Distance(a.transform.position, b.transform.position);
	}

	[Fact]
	public void AFireStarOnTheShipsLaneEndsTheRun()
	{
		using (Game g = new Game())
		{
			g.Start();
			FireStar fire = g.Mc.GetAvailableFireStar();
			fire.Activate(g.Ship.transform.localPosition.x);
			PlayUntilDead(g);
			// Touching means the centres lie within the ship's radius plus the star's, with 0.2 of
			// slack.
			Assert.True(Apart(fire, g.Ship) < g.Ship.GetPlanetRadius() + fire.GetRadius() + 0.2f);
			g.PlayToResult();
		}
	}

	[Fact]
	public void ABlackholeDrawsTheShipSidewaysAndItsCoreEndsTheRun()
	{
		using (Game g = new Game())
		{
			g.Start();
			// The hole sits at x 1.5, right of centre, so the later check that the ship's x passed
			// 0.5 shows the sideways pull.
			g.Mc.blackhole.Activate(1.5f);
			PlayUntilDead(g);
			Assert.True(g.Ship.transform.localPosition.x > 0.5f, "the ship was not drawn toward the blackhole");
			Assert.True(Apart(g.Mc.blackhole, g.Ship) < g.Ship.GetPlanetRadius() + 0.6f + 0.2f);
		}
	}

	[Fact]
	public void TheBlackholePullsOnlyWithinItsFieldTowardItsCentre()
	{
		using (Game g = new Game())
		{
			Blackhole hole = g.Mc.blackhole;
			// Activated, then moved to the origin, so each probe point below is measured from (0,
			// 0).
			hole.Activate(0);
			hole.transform.localPosition = Vector3.zero;
			float field = hole.GetFieldRadius();
			// Points just outside the field on the x axis, or a field radius above, feel no force.
			// Inside, a point left of centre gets a positive force and one right of it a negative
			// force, so the sign points toward the centre along x. Nearer points are pulled
			// harder: -0.5 beats -2.
			Assert.Equal(0, hole.GetForce(new Vector3(-field - 0.1f, 0, 0)));
			Assert.Equal(0, hole.GetForce(new Vector3(0.5f, field, 0)));
			Assert.True(hole.GetForce(new Vector3(-1, 0, 0)) > 0);
			Assert.True(hole.GetForce(new Vector3(1, 0.5f, 0)) < 0);
			Assert.True(hole.GetForce(new Vector3(-0.5f, 0, 0)) > hole.GetForce(new Vector3(-2, 0, 0)));
		}
	}

	[Fact]
	public void WasteOnTheShipsLaneEndsTheRun()
	{
		using (Game g = new Game())
		{
			g.Start();
			Waste waste = g.Mc.GetAvailableWaste();
			waste.Activate(-1, g.Ship.transform.localPosition.x);
			PlayUntilDead(g);
			// A fixed 0.8 bounds how far apart the centres can be when the ship dies.
			Assert.True(Apart(waste, g.Ship) < 0.8f);
		}
	}

	[Fact]
	public void ANewShipTakesOneHitAndBlinks()
	{
		using (Game g = new Game())
		{
			g.Start();
			// The ship is switched to a new one before the waste arrives, and the loop waits up to
			// 150 steps for the new-ship state to end.
			g.Mc.ChangeShip();
			g.Mc.GetAvailableWaste().Activate(-1, g.Ship.transform.localPosition.x);
			for (int i = 0; i < 150 && g.Mc.IsNewShip(); i++) g.Run("wait 0.034");
			Assert.Contains("hit, blinking, Ship1Clip", g.Show());
			// Two alpha samples 0.1 s apart must differ while blinking, and the ship must survive
			// the hit.
			float alpha = g.Ship.GetComponent<tk2dSprite>().color.a;
			g.Run("wait 0.1");
			Assert.NotEqual(alpha, g.Ship.GetComponent<tk2dSprite>().color.a);
			Assert.False(g.Ship.IsDead());
		}
	}

	[Fact]
	public void AWormholeShakesTheShipThroughAndEndsAfterItsTime()
	{
		using (Game g = new Game())
		{
			g.Start();
			g.Mc.wormhole.Activate(g.Ship.transform.localPosition.x);
			// Waits up to 150 steps of 0.034 s for the ship to enter the wormhole.
			for (int i = 0; i < 150 && !g.Mc.isWormholePassing; i++) g.Run("wait 0.034");
			Assert.True(g.Mc.isWormholePassing);
			float distance = g.Mc.distance;
			float y = g.Ship.transform.localPosition.y;
			g.Run("wait 0.1");
			Assert.NotEqual(y, g.Ship.transform.localPosition.y);
			g.Run("wait 1");
			// In one second the distance must grow by more than 10. After two more seconds the
			// passage ends and y is back at SHIP_Y.
			Assert.True(g.Mc.distance - distance > 10, "the wormhole did not speed the run");
			g.Run("wait 2");
			Assert.False(g.Mc.isWormholePassing);
			Assert.Equal(Ship.SHIP_Y, g.Ship.transform.localPosition.y);
		}
	}
}
