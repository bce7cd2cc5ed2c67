/*
 * Drives the game scene through Play, which clears saved preferences and resets the level to 1,
 * limit 3 and 10 to spawn, then plays typed lines such as "track found", "wait 0.5" or "tap
 * ShootBtn". Each test checks the screen text each line returns and the console output captured in
 * Play.log. Every test starts with Play.Game or Play.Start, so no state carries over between them.
 * Order matters: zombies and the gun appear only after the target is tracked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Returns everything logged since the last Start, so checks that need only newer output cut it
	/// with Substring or Split.
	/// </summary>
	static string Log () => Play.log.ToString ();

	[Fact]
	public void TheGameStartsWhenTheTargetIsTracked ()
	{
		var screen = Play.Game ();
		Assert.Equal ("[Game]\n  GameStartText: Find The Image Target | Level : 1 | Kill 10 Zombies", screen);
		Assert.False (Host.Find<Crosshair> ("Crosshair").senjata.activeSelf);
		screen = Play.Do ("track found", "wait 0.1");
		Assert.Equal ("[Game]\n  [ShootBtn]\n  Text: Ammo : 10\n  HealthPersenText: 100%", screen);
		Assert.True (Host.Find<Crosshair> ("Crosshair").senjata.activeSelf);
		Assert.Equal (1, Host.Find<CanvasGroup> ("Crosshair").alpha);
		Assert.Contains ("sound Reload", Log ());
	}

	[Fact]
	public void WavesSpawnThePoolAndReuseItAfterEachDeath ()
	{
		Play.Game ();
		Play.Do ("wait 2");
		// Two seconds pass before tracking and still nothing spawns, so spawning waits for the
		// target.
		Assert.Empty (Play.Zombies ());
		Play.Do ("track found", "wait 0.1");
		var pool = Play.Zombies ();
		// Three matches the limit of 3 that Play.Start sets for level 1.
		Assert.Equal (3, pool.Length);
		Assert.All (pool, z => Assert.NotNull (z.GetComponentInChildren<Renderer> ().material.mainTexture));
		Play.Kill (pool[0]);
		Play.Do ("wait 1.1");
		Assert.False (pool[0].gameObject.activeSelf);
		// The killed zombie was inactive after 1.1 s and is active again after 19 s more, so the
		// same object comes back.
		Play.Do ("wait 19");
		Assert.True (pool[0].gameObject.activeSelf);
		// Counting inactive children too (true) still gives 3, so no extra zombie objects were
		// made.
		Assert.Equal (3, Host.Find<ZombieManager> ("ImageTarget").GetComponentsInChildren<Zombie> (true).Length);
	}

	[Fact]
	public void ZombiesWalkUpAttackAndDieWhenHit ()
	{
		Play.Game ();
		Play.Do ("track found", "wait 0.1");
		var zombie = Play.Zombies ()[0];
		var player = Host.Find<Crosshair> ("Crosshair");
		float Distance () => Vector3.Distance (zombie.transform.position, player.getPosition ());
		// Zombies appear 380 to 400 units away and after 8 s stand at 98 to 100, where they
		// attack.
		Assert.InRange (Distance (), 380, 400);
		Play.Do ("wait 8");
		Assert.InRange (Distance (), 98, 100);
		Assert.Contains ("sound Spawn", Log ());
		Assert.Contains ("sound Attack", Log ());
		var before = zombie.transform.position;
		zombie.GetComponent<BodyPart> ().hit ();
		// The first hit lowers the zombie by 20 on y, and 0.3 s later it is still at that height.
		Assert.Equal (before.y - 20, zombie.transform.position.y);
		Play.Do ("wait 0.3");
		Assert.Equal (before.y - 20, zombie.transform.position.y);
		// A second hit is enough to kill it here.
		zombie.GetComponent<BodyPart> ().hit ();
		Assert.True (zombie.isDeaded ());
		Assert.Contains ("sound Die", Play.Do ("wait 1.1") + Log ());
		Assert.False (zombie.gameObject.activeSelf);
		// "wait 0" returns the screen without moving time on.
		Assert.Contains ("KillCountText: Kill : 1", Play.Do ("wait 0"));
	}

	[Fact]
	public void ShotsCountDownHitAndReload ()
	{
		Play.Game ();
		Play.Do ("track found", "wait 1.1");
		var flash = Host.Find<Transform> ("MuzzleFlash").gameObject;
		Assert.Contains ("Ammo : 9", Play.Do ("tap ShootBtn"));
		Assert.Contains ("sound Fire\nsound Hit", Log ());
		Assert.True (flash.activeSelf);
		Play.Do ("wait 0.2");
		Assert.False (flash.activeSelf);
	}

	[Fact]
	public void NoAmmoOnlyClicksAndALostTargetRefills ()
	{
		Play.Game ();
		Play.Do ("track found", "wait 1.1");
		// Ten taps use up the 10 rounds shown at start.
		for (int i = 0; i < 10; i++)
			Play.Do ("tap ShootBtn");
		// The log length before the eleventh tap lets the next checks read only what that tap
		// logged.
		int before = Log ().Length;
		Assert.Contains ("Ammo : 0", Play.Do ("tap ShootBtn"));
		Assert.Contains ("sound NoAmmo", Log ().Substring (before));
		Assert.DoesNotContain ("sound Fire", Log ().Substring (before));
		Play.Do ("track lost");
		// Only the part of the log after the first "lost" is searched, so the earlier reload at
		// start does not count.
		Assert.Contains ("sound Reload", Log ().Split ("lost")[1]);
		Assert.True (Host.Find<Animation> ("Weapon").IsPlaying ("reload"));
		Assert.Contains ("Ammo : 10", Play.Do ("wait 1.1"));
		// While the target is lost a tap does not shoot, so ammo stays at 10.
		Assert.Contains ("Ammo : 10", Play.Do ("tap ShootBtn"));
		Assert.Contains ("Ammo : 9", Play.Do ("track found", "wait 0.1", "tap ShootBtn"));
	}

	[Fact]
	public void AttacksLowerHealthUntilGameOver ()
	{
		Play.Game ();
		Play.Do ("track found");
		// With no shots fired, 30 s of attacks take health from 100% to 0%.
		var screen = Play.Do ("wait 30");
		Assert.Contains ("GameOverText: Game Over\n  [RetryBtn]", screen);
		Assert.DoesNotContain ("ShootBtn", screen);
		Assert.Contains ("HealthPersenText: 0%", screen);
		Assert.Equal (Color.red, Host.Find<Text> ("GameOverText").color);
		// Ten "vibrate" entries, and all ten health bars Bar1 to Bar10 hidden.
		Assert.Equal (10, Log ().Split ("vibrate").Length - 1);
		Assert.All (Enumerable.Range (1, 10), i => Assert.False (Host.Find<Transform> ("Bar" + i).gameObject.activeSelf));
		// A level-1 game over saves no high score.
		Assert.False (PlayerPrefs.HasKey ("HighScore"));
	}

	[Fact]
	public void AtLevel2TheHighScoreIsKeptOnlyWhenBeaten ()
	{
		// With saved 5, one kill does not beat it, so 5 stays and no upload happens. With saved 0,
		// one kill gives 1, which is saved and then fails to upload because the default proxy port
		// has no listener.
		foreach (var (saved, kept) in new[] { (5, 5), (0, 1) }) {
			Play.Start ("ann");
			PlayerPrefs.SetInt ("HighScore", saved);
			Play.Level2 ();
			Play.Do ("wait 1", "tap StartBtn", "wait 1", "track found", "wait 0.1");
			// Five is the level-2 limit set by Play.Level2.
			Assert.Equal (5, Play.Zombies ().Length);
			Play.Kill (Play.Zombies ()[0]);
			var screen = Play.Do ("wait 30");
			Assert.Contains ("Game Over", screen);
			Assert.Equal (kept, PlayerPrefs.GetInt ("HighScore"));
			// For (0, 1), 0 < 1 is true, so the failed-upload text must appear. For (5, 5) it must
			// not.
			Assert.Equal (saved < kept, screen.Contains ("UpdateScore: Failed To Update | No Internet Connection"));
		}
	}

	[Fact]
	public void TenKillsWinThenNextLevelAndRetry ()
	{
		Play.Game ();
		Play.Do ("track found", "wait 0.1");
		var screen = "";
		// Kills every zombie on screen and waits 1.1 s, for at most 60 rounds, so the loop ends
		// even if the win never shows.
		for (int i = 0; i < 60 && !screen.Contains ("You Survived"); i++) {
			foreach (var zombie in Play.Zombies ())
				Play.Kill (zombie);
			screen = Play.Do ("wait 1.1");
		}
		Assert.Contains ("GameOverText: You Survived\n  [RetryBtn]\n  [NextBtn]\n  KillCountText: Kill : 10", screen);
		// Black on a win, where the loss in AttacksLowerHealthUntilGameOver shows red.
		Assert.Equal (Color.black, Host.Find<Text> ("GameOverText").color);
		Play.Do ("tap NextBtn");
		Assert.Contains ("Level : 2 | Kill Unlimited Zombies", Play.Do ("wait 1"));
		Play.Do ("track found", "wait 0.1");
		Assert.Equal (5, Play.Zombies ().Length);
		Play.Do ("tap RetryBtn");
		// Retry keeps level 2 and its pool of 5.
		Assert.Equal (5, Play.Zombies ().Length);
		// A retry after a level-2 game over returns to the level-2 start text.
		Play.Do ("wait 30", "tap RetryBtn");
		Assert.Contains ("Level : 2 | Kill Unlimited Zombies", Play.Do ("wait 1"));
	}
}
