/*
 * Runs the LeaderboardServer assembly's entry point on a background thread at loopback port 5077.
 * The game reaches that server through the proxy passed to Play.Start, and tests also post form
 * data straight to its /Zombie/ paths. Entries stay on the server between tests, so checks filter
 * the rows for their own names rather than expect an exact list. Leaderboard opens the popup from
 * the menu and pairs the name and score texts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using UnityEngine.UI;
using Xunit;

public class ServerTests
{
	const string server = "http://127.0.0.1:5077";
	/// <summary>
	/// Play.Start sets HttpClient.DefaultProxy, so this client turns proxies off and posts go
	/// straight to the server.
	/// </summary>
	static readonly HttpClient direct = new HttpClient (new HttpClientHandler { UseProxy = false });

	/// <summary>The score server stand-in, started once on a loopback port.</summary>
	static ServerTests ()
	{
		var main = Assembly.Load ("LeaderboardServer").EntryPoint;
		// A background thread does not keep the test process alive after the run.
		new Thread (() => main.Invoke (null, new object[] { new[] { "--urls", server, "--Logging:LogLevel:Default=Warning" } })) { IsBackground = true }.Start ();
		// Pings up to 100 times, 100 ms apart, and stops at the first answer.
		for (int i = 0; i < 100 && !Post ("ping.php", ""); i++)
			Thread.Sleep (100);
	}

	static bool Post (string path, string form)
	{
		try {
			// Any HTTP response counts as success. Only a failed send throws from Wait, which
			// returns false.
			direct.PostAsync (server + "/Zombie/" + path, new StringContent (form, null, "application/x-www-form-urlencoded")).Wait ();
			return true;
		} catch {
			return false;
		}
	}

	/// <summary>The leaderboard popup's rows as "name-score", opened from the menu, and my score.</summary>
	static (List<string> rows, string mine) Leaderboard ()
	{
		Play.Do ("tap LeaderBoardBtn", "wait 1");
		var names = Host.Find<Text> ("NameText").text.Split ('\n');
		var scores = Host.Find<Text> ("ScoreText").text.Split ('\n');
		// Names and scores are paired line by line, and a line empty in both gives "-", which is
		// dropped.
		return (names.Zip (scores, (n, s) => n + "-" + s).Where (r => r != "-").ToList (), Host.Find<Text> ("MyScoreText").text);
	}

	[Fact]
	public void RegisteringPostsTheNameWithScore0 ()
	{
		Play.Start (null, server);
		Play.Do ("wait 1", "type NamaField reg", "tap OkBtn", "wait 1");
		var board = Leaderboard ();
		Assert.Contains ("reg-0", board.rows);
		Assert.Equal ("0", board.mine);
	}

	[Fact]
	public void TheLeaderboardListsEveryEntryByScoreAndMine ()
	{
		Post ("updateleaderboard.php", "kodeimei=device-b&user=bea&score=7");
		Post ("updateleaderboard.php", "kodeimei=device-c&user=cid&score=3");
		// The name has hyphens, so scores are read from the last "-" segment.
		Post ("updateleaderboard.php", "kodeimei=device-d&user=jo-an_b&score=4");
		// The device identifier makes this the entry the game reads as its own score.
		Post ("updateleaderboard.php", "kodeimei=" + UnityEngine.SystemInfo.deviceUniqueIdentifier + "&user=ann&score=5");
		Play.Start ("ann", server);
		Play.Do ("wait 1");
		var board = Leaderboard ();
		// Filtering to these four rows ignores entries from other tests, and 7, 5, 4, 3 shows they
		// come in falling score order.
		Assert.Equal (new[] { "bea-7", "ann-5", "jo-an_b-4", "cid-3" }, board.rows.Where (r => r is "bea-7" or "ann-5" or "jo-an_b-4" or "cid-3"));
		var scores = board.rows.Select (r => int.Parse (r.Split ('-').Last ())).ToList ();
		Assert.Equal (scores.OrderDescending (), scores);
		Assert.Equal ("5", board.mine);
	}

	[Fact]
	public void WithoutTheServerMyScoreSaysNoInternetConnection ()
	{
		// The default proxy port has no listener, so the board stays empty.
		Play.Start ("ann");
		Play.Do ("wait 1");
		var board = Leaderboard ();
		Assert.Empty (board.rows);
		Assert.Equal ("No Internet Connection", board.mine);
	}

	[Fact]
	public void ANewHighScoreReachesTheLeaderboard ()
	{
		Play.Start ("hiro", server);
		Play.Level2 ();
		Play.Do ("wait 1", "tap StartBtn", "wait 1", "track found", "wait 0.1");
		Play.Kill (Play.Zombies ()[0]);
		// At level 2 with no saved score, one kill makes 1 a new high score.
		Assert.Contains ("UpdateScore: New High Score!", Play.Do ("wait 30"));
		Play.Do ("key Escape", "wait 1");
		var board = Leaderboard ();
		Assert.Contains ("hiro-1", board.rows);
		Assert.Equal ("1", board.mine);
	}
}
