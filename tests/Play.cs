using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, with typed lines, and keeps what it logs.</summary>
static class Play
{
	public static StringWriter log;

	/// <summary>A new start, with the name saved or not, and the score server at proxy (none listens on port 9).</summary>
	public static string Start (string name = null, string proxy = "http://127.0.0.1:9")
	{
		HttpClient.DefaultProxy = new WebProxy (proxy);
		PlayerPrefs.DeleteAll ();
		if (name != null)
			PlayerPrefs.SetString ("Nama", name);
		GameSingleton.instance.setLevel (1);
		GameSingleton.instance.setLimit (3);
		GameSingleton.instance.setTotalWillSpawn (10);
		Console.SetOut (log = new StringWriter ());
		return Host.Start ();
	}

	public static string Do (params string[] lines) => lines.Select (Host.Do).ToList ().Last ();

	/// <summary>From a saved name's start to the Game scene, through the menu's StartBtn.</summary>
	public static string Game (string proxy = "http://127.0.0.1:9")
	{
		Start ("ann", proxy);
		return Do ("wait 1", "tap StartBtn", "wait 1");
	}

	public static Zombie[] Zombies () => UnityEngine.Object.FindObjectsOfType<Zombie> ();

	/// <summary>Hits the zombie with its body part, as a shot does, until it dies.</summary>
	public static void Kill (Zombie zombie)
	{
		for (int i = 0; i < 100 && !zombie.isDeaded (); i++)
			zombie.GetComponent<BodyPart> ().hit ();
	}

	/// <summary>Level 2, as NextBtn sets it.</summary>
	public static void Level2 ()
	{
		GameSingleton.instance.setLevel (2);
		GameSingleton.instance.setLimit (5);
		GameSingleton.instance.setTotalWillSpawn (int.MaxValue);
	}

	/// <summary>A scene of the test's own, built and loaded as the host does with its scenes.</summary>
	public static void Scene (Action build)
	{
		Application.scenes["Test"] = build;
		Engine.Start ("Test");
	}
}
