/*
 * xUnit tests that drive a Game through scripted commands and check the text it logs for sound,
 * vibration, option and credit behaviour. Run feeds commands and returns the output they produced,
 * while Show returns the current screen text. Each test disposes its Game through a using block.
 * The second test builds a new Game from the first one's Prefs value to check that settings carry
 * over.
 */
using Xunit;

public class SoundTests
{
	[Fact]
	public void PickupsAndCrashesSoundAndVibrateOnlyWhileOn()
	{
		using (Game g = new Game())
		{
			g.Start();
			g.Drop(Item.ENERGY);
			// The pickup's sound is expected in the output of the short wait that follows each
			// drop.
			Assert.Contains("[sound] energy", g.Run("wait 0.034"));
			g.Drop(Item.MAGNET);
			Assert.Contains("[sound] item", g.Run("wait 0.034"));
			string crash = g.PlayToResult();
			Assert.Contains("[sound] collide", crash);
			Assert.Contains("[vibrate]", crash);
			// Turns sound and vibration off, then starts play and waits before the next drop.
			g.Run("press OnOptionButton", "press OnSoundButton", "press OnVibrateButton", "press OnPlayButton", "wait 0.6");
			g.Drop(Item.ENERGY);
			// Joins the pickup wait and the whole crash, so each check covers both.
			string quiet = g.Run("wait 0.034") + g.PlayToResult();
			Assert.DoesNotContain("[sound] energy", quiet);
			Assert.DoesNotContain("[sound] collide", quiet);
			Assert.DoesNotContain("[vibrate]", quiet);
		}
	}

	[Fact]
	public void TheOptionsFlipAndHoldAtTheNextStart()
	{
		string prefs;
		using (Game g = new Game())
		{
			// This is read before the toggles, yet the Game built from it shows them off, so it is
			// not a copy of the settings taken here.
			prefs = g.Prefs;
			g.ToResult();
			g.Run("press OnOptionButton");
			// The screen shows each option's name followed by its current state in brackets.
			Assert.Contains("vibrate_on [vibrate_on]", g.Show());
			Assert.Contains("sound_on [sound_on]", g.Show());
			string off = g.Run("press OnSoundButton", "press OnVibrateButton");
			Assert.Contains("[sound] volume 0", off);
			Assert.Contains("[sound] stop music", off);
			Assert.Contains("vibrate_on [vibrate_off]", g.Show());
			Assert.Contains("sound_on [sound_off]", g.Show());
		}
		using (Game g = new Game(1, prefs))
		{
			g.ToResult();
			g.Run("press OnOptionButton");
			Assert.Contains("vibrate_on [vibrate_off]", g.Show());
			Assert.Contains("sound_on [sound_off]", g.Show());
			string on = g.Run("press OnSoundButton");
			Assert.Contains("[sound] volume 1", on);
			Assert.Contains("[sound] play music", on);
		}
	}

	[Fact]
	public void CreditsOpenFromTheOptionsAndGoBack()
	{
		using (Game g = new Game())
		{
			g.ToResult();
			g.Run("press OnOptionButton", "press OnCreditButton");
			Assert.Contains("CREDIT", g.Show());
			Assert.DoesNotContain("OPTION", g.Show());
			g.Run("press OnCreditBackButton");
			Assert.Contains("OPTION", g.Show());
			Assert.DoesNotContain("CREDIT", g.Show());
		}
	}

	[Fact]
	public void TheOptionsCloseByTheirButtonAndTheBackKey()
	{
		using (Game g = new Game())
		{
			g.ToResult();
			g.Run("press OnOptionButton", "press OnOptionBackButton");
			Assert.Contains("RESULT_MAIN", g.Show());
			Assert.DoesNotContain("OPTION", g.Show());
			// The back key closes the options like their button and must not open the exit prompt.
			g.Run("press OnOptionButton", "back");
			Assert.Contains("RESULT_MAIN", g.Show());
			Assert.DoesNotContain("OPTION", g.Show());
			Assert.DoesNotContain("EXIT", g.Show());
		}
	}

	[Fact]
	public void APausePausesTheMusicAndResumePlaysIt()
	{
		using (Game g = new Game())
		{
			g.Start();
			// Back during play pauses the game.
			Assert.Contains("[sound] pause music", g.Run("back"));
			Assert.Contains("[sound] play music", g.Run("press OnResumeButton"));
		}
	}
}
