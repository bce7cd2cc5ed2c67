/*
 * Checks the scenes before play: the register panel, the loading screen, the main menu, Escape
 * from the game, and the ads calls. Each test reads the returned screen text, scene objects found
 * through Host, and Play.log. Play.Start with a name skips registering and goes through loading to
 * the menu. Without one it shows the Register panel first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void RegisterPopsInAndTakesOnlyAValidName ()
	{
		Play.Start ();
		var panel = Host.Find<BounceAnimation> ("Register").transform;
		// Right after the start the panel is part way through growing, and after a second it is at
		// full scale.
		Assert.InRange (panel.localScale.x, 0.01f, 0.99f);
		Assert.Contains ("[OkBtn] (disabled)", Play.Do ("wait 1"));
		Assert.Equal (1, panel.localScale.x);
		Assert.Contains ("[OkBtn] (disabled)", Play.Do ("type NamaField"));
		// An empty name and the line with an extra space before ann both keep OkBtn disabled,
		// while "ann" enables it.
		Assert.Contains ("[OkBtn] (disabled)", Play.Do ("type NamaField  ann"));
		// The added "\n" makes the match need a line break right after "[OkBtn]", so no "
		// (disabled)" may follow even at the end of the screen.
		Assert.Contains ("[OkBtn]\n", Play.Do ("type NamaField ann") + "\n");
		Play.Do ("tap OkBtn");
		Assert.Equal ("ann", PlayerPrefs.GetString ("Nama"));
		Assert.StartsWith ("[MainMenu]", Play.Do ("wait 1"));
	}

	[Fact]
	public void ASavedNameGoesStraightToTheMenu ()
	{
		Assert.DoesNotContain ("OkBtn", Play.Start ("ann"));
		Assert.StartsWith ("[LoadingScreen]", Play.Do ("wait 0.2"));
		Assert.StartsWith ("[MainMenu]", Play.Do ("wait 1"));
	}

	[Fact]
	public void LoadingFollowsTheLoad ()
	{
		Play.Start ("ann");
		// Samples ten frames 0.03 s apart, keeps those still on the loading screen, and pairs the
		// percent text after ": " with the slider value.
		var seen = Enumerable.Range (0, 10).Select (i => Play.Do ("wait 0.03"))
			.Where (screen => screen.StartsWith ("[LoadingScreen]"))
			.Select (screen => screen.Split (": ")[1] + " " + Host.Find<Slider> ("LoadingSlider").value).ToList ();
		// Skipping the first sample, the text and slider agree at each step, for example "25%"
		// with 0.25.
		Assert.Equal (new[] { "0% 0", "25% 0.25", "50% 0.5" }, seen.Skip (1).Take (3));
		Assert.StartsWith ("[MainMenu]", Play.Do ("wait 0.2"));
	}

	[Fact]
	public void MenuOpensTheLeaderboardAndStartsTheGame ()
	{
		Play.Start ("ann");
		// The popup's close button is absent until LeaderBoardBtn opens it.
		Assert.DoesNotContain ("CloseBtn", Play.Do ("wait 1"));
		Play.Do ("tap LeaderBoardBtn");
		Assert.InRange (Host.Find<BounceAnimation> ("LeaderBoardPopUp").transform.localScale.x, 0.01f, 0.99f);
		Assert.Contains ("[CloseBtn]", Play.Do ("wait 1"));
		Assert.DoesNotContain ("CloseBtn", Play.Do ("tap CloseBtn", "wait 1"));
		Play.Do ("tap StartBtn");
		var game = Play.Do ("wait 1");
		Assert.StartsWith ("[Game]", game);
		Assert.Contains ("Level : 1 | Kill 10 Zombies", game);
	}

	[Fact]
	public void EscapeTurnsTheTorchOffResetsTheLevelAndGoesBackToTheMenu ()
	{
		Play.Game ();
		Play.Level2 ();
		Play.Do ("key Escape");
		Assert.Contains ("torch off", Play.log.ToString ());
		// Escape puts back level 1, limit 3 and 10 to spawn, undoing Level2.
		Assert.Equal (1, GameSingleton.instance.getLevel ());
		Assert.Equal (3, GameSingleton.instance.getLimit ());
		Assert.Equal (10, GameSingleton.instance.getTotalWillSpawn ());
		Assert.StartsWith ("[MainMenu]", Play.Do ("wait 1"));
	}

	[Fact]
	public void AdsBannerOnTheMenuAndTheInterstitialOnlyWhenReady ()
	{
		Play.Start ("ann");
		Play.Do ("wait 1");
		// Both ad units are set up before the banner shows at the top centre of the menu.
		Assert.Contains ("ads started: banner banner-unit, interstitial interstitial-unit\nbanner shown: Banner at TOP_CENTER", Play.log.ToString ());
		Play.Do ("tap StartBtn", "wait 1");
		// Carriage returns are removed, then the log before the first "Setting" must end with the
		// banner's removal.
		Assert.EndsWith ("banner removed\n", Play.log.ToString ().Replace ("\r", "").Split ("Setting")[0]);
		// Loading the game scene leaves a single AdsManager.
		Assert.Single (Object.FindObjectsOfType<AdsManager> ());
		// Counts "interstitial shown" entries in the whole log.
		int Shown () => Play.log.ToString ().Split ("interstitial shown").Length - 1;
		AdsManager.instance.showVideoAd ();
		Play.Do ("wait 0.1");
		AdsManager.instance.showVideoAd ();
		Play.Do ("wait 0.1");
		// Two calls 0.1 s apart show two interstitials.
		Assert.Equal (2, Shown ());
		// Shown outside AdsManager, none is loaded after it: then showVideoAd shows nothing.
		admob.Admob.Instance ().showInterstitial ();
		Play.Do ("wait 0.1");
		AdsManager.instance.showVideoAd ();
		Assert.Equal (3, Shown ());
	}
}
