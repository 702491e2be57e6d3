using Billing;
using UnityEngine;
using Xunit;

public class ServiceTests
{
	[Fact]
	public void SignInShowsAndHidesTheGameButtons()
	{
		using (Game g = new Game())
		{
			g.ToResult();
			Assert.DoesNotContain("leaderButton", g.Show());
			// The login button signs in on the first press and out on the second, and the buttons
			// follow.
			Assert.Contains("signed in", g.Run("press OnGoogleLoginButton"));
			Assert.Contains("achButton", g.Show());
			Assert.Contains("leaderButton", g.Show());
			g.Run("press OnGoogleLoginButton");
			Assert.DoesNotContain("achButton", g.Show());
			Assert.DoesNotContain("leaderButton", g.Show());
		}
	}

	[Fact]
	public void ARunReportsItsDistanceAchievementsAndRankUp()
	{
		Game.NewPrefs();
		// 299 stars is one short of rank 1's threshold of 300, so a star from the run ranks the
		// player up.
		PlayerPrefs.SetString("icon.ico.1", Util.xs("{\"star_count\":299}"));
		using (Game g = new Game(1, PlayerPrefs.path))
		{
			g.ToResult();
			g.Run("press OnGoogleLoginButton", "press OnPlayButton", "wait 0.6");
			// A distance of 150 passes the 100 mark but not 300, and one energy adds the missing
			// star.
			g.Mc.distance = 150;
			g.Mc.AddEnergy(1);
			string result = g.PlayToResult();
			Assert.Contains("[event] rankup 1", result);
			// The leaderboard receives the run's whole distance.
			Assert.Contains("[play games] leaderboard LEADERBOARD_ID: " + (int)g.Mc.distance + " by stand-in player", g.Run("press OnLeaderboardButton"));
			string achievements = g.Run("press OnAchievementButton");
			Assert.Contains("ACHIEVEMENT_ID_DIST_100 100%", achievements);
			Assert.Contains("ACHIEVEMENT_ID_RANK_1 100%", achievements);
			Assert.DoesNotContain("ACHIEVEMENT_ID_DIST_300", achievements);
		}
	}

	[Fact]
	public void FromTheFourthPlayTheResultShowsABannerThatTheNextRunHides()
	{
		Game.NewPrefs();
		// With PLAY_COUNT at 2, the first run here (the third play) shows no banner, and the next
		// (the fourth) does.
		PlayerPrefs.SetInt("PLAY_COUNT", 2);
		using (Game g = new Game(1, PlayerPrefs.path))
		{
			g.Start();
			Assert.DoesNotContain("[ads]", g.PlayToResult() + g.Run("wait 0.1"));
			g.Start();
			string shown = g.PlayToResult() + g.Run("wait 0.1");
			Assert.Contains("[ads] BANNER_AD_UNIT_ID 320x50 banner at Top: blank ad loaded", shown);
			Assert.Contains("HandleAdLoaded", shown);
			// Starting a run hides the banner, and the next result shows it again.
			Assert.Contains("[ads] banner hidden", g.Run("press OnPlayButton"));
			Assert.Contains("[ads] banner shown", g.PlayToResult());
		}
	}

	[Fact]
	public void RemovingAdsIsAnsweredUnpaidUnlessTheStoreSaysPaid()
	{
		Game.NewPrefs();
		// With PLAY_COUNT at 5 the banner would show; the store first answers unpaid, then is made
		// to answer paid.
		PlayerPrefs.SetInt("PLAY_COUNT", 5);
		using (Game g = new Game(1, PlayerPrefs.path))
		{
			g.ToResult();
			Assert.Contains("[billing] ts_item_no_ads: not paid", g.Run("press OnRemoveAds"));
			Assert.Contains("noAdsButton", g.Show());
			// Answer is static, so it is set back to unpaid in finally, even if the press throws,
			// and later tests see an unpaid store.
			BillingClient.Answer = sku => true;
			try
			{
				g.Run("press OnRemoveAds");
			}
			finally
			{
				BillingClient.Answer = sku => false;
			}
			Assert.DoesNotContain("noAdsButton", g.Show());
			g.Start();
			// Once paid, the remove-ads button is gone, and a later result shows no banner.
			Assert.DoesNotContain("[ads] banner shown", g.PlayToResult() + g.Run("wait 0.1"));
		}
	}

	[Fact]
	public void TheLinksOpenTheirAddresses()
	{
		using (Game g = new Game())
		{
			g.ToResult();
			// Each button must print the page it opens, and the first also logs a url event.
			string opened = g.Run("press OnIAG", "press OnCrevice", "press OnFbButton");
			Assert.Contains("[open] http://developer.example", opened);
			Assert.Contains("[event] url http://developer.example", opened);
			Assert.Contains("[open] https://play.google.com/store/apps/details?id=com.belmetix.crevicehero", opened);
			Assert.Contains("[open] https://www.facebook.com/pages/example-page", opened);
		}
	}

	[Fact]
	public void QuittingReleasesTheHubAndDestroysTheBanner()
	{
		Game.NewPrefs();
		// A high PLAY_COUNT makes a banner exist, so quitting has one to destroy, and quitting
		// also releases the billing client.
		PlayerPrefs.SetInt("PLAY_COUNT", 5);
		using (Game g = new Game(1, PlayerPrefs.path))
		{
			g.ToResult();
			string quit = g.Run("back", "press OnExitYesButton");
			Assert.Contains("[ads] banner destroyed", quit);
			Assert.Contains("[billing] released", quit);
		}
	}
}
