// Stand-in for the Unity engine's services (UnityEngine): time, input, scene loading, saved preferences,
// the device, web requests, logging, the camera and raycasts, animation, sound and the components that
// only hold state (CanvasGroup, Renderer, Collider, Texture2D). Not Unity: only the members that the
// game's scripts and its host call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The host runs 30 frames a second.</summary>
		public const float deltaTime = 1 / 30f;
		public static float time => Engine.frame * deltaTime;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>The key that the host releases in this frame.</summary>
		public static KeyCode? released;
		public static bool GetKeyUp (KeyCode key) => released == key;
	}

	public static class Application
	{
		/// <summary>The host's builder for each scene name.</summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static string loadedLevelName;

		/// <summary>The load's progress rises a quarter a frame; then the scene replaces the loaded one.</summary>
		public static AsyncOperation LoadLevelAsync (string levelName)
		{
			var op = new AsyncOperation { scene = levelName };
			Engine.operations.Add (op);
			return op;
		}
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets () { }
	}

	/// <summary>Kept in PlayerPrefs.txt in the working folder, one key and value a line.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('\t')).ToDictionary (p => p[0], p => p[1]) : new Dictionary<string, string> ();

		public static bool HasKey (string key) => prefs.ContainsKey (key);
		public static string GetString (string key) => prefs.GetValueOrDefault (key, "");
		public static int GetInt (string key) => int.TryParse (GetString (key), out int i) ? i : 0;
		public static void SetInt (string key, int value) => SetString (key, value.ToString ());

		public static void SetString (string key, string value)
		{
			prefs[key] = value;
			Save ();
		}

		public static void DeleteAll ()
		{
			prefs.Clear ();
			Save ();
		}

		static void Save () => File.WriteAllLines (file, prefs.Select (p => p.Key + "\t" + p.Value));
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier => Environment.MachineName;
	}

	/// <summary>
	/// A real HTTP POST of the form through HttpClient, which takes its proxy from HTTP_PROXY. The request is
	/// done when the constructor returns, so a coroutine's yield on it resumes the next frame.
	/// </summary>
	public class WWW
	{
		public string error, text;

		public WWW (string url, WWWForm form)
		{
			try {
				using var client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) };
				var reply = client.PostAsync (url, new FormUrlEncodedContent (form.fields)).Result;
				text = reply.Content.ReadAsStringAsync ().Result;
				if (!reply.IsSuccessStatusCode)
					error = (int) reply.StatusCode + " " + reply.ReasonPhrase;
			} catch (Exception e) {
				error = e.GetBaseException ().Message;
			}
		}
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>> ();

		public void AddField (string fieldName, string value) => fields.Add (new KeyValuePair<string, string> (fieldName, value));
		public void AddField (string fieldName, int i) => AddField (fieldName, i.ToString ());
	}

	/// <summary>Prints each line; a repeat of the line just printed is left out.</summary>
	public static class Debug
	{
		/// <summary>The line just printed; the host clears it when it prints the screen.</summary>
		public static string last;

		public static void Log (object message)
		{
			if (message + "" != last)
				Console.WriteLine (last = message + "");
		}

		public static void LogWarning (object message) => Log (message);
	}

	public static class Handheld
	{
		public static void Vibrate () => Debug.Log ("vibrate");
	}

	/// <summary>One screen unit is one world unit across the camera's view; the view looks along its forward.</summary>
	public class Camera : Component
	{
		public static Camera main => Object.FindObjectOfType<Camera> ();

		public Ray ScreenPointToRay (Vector3 position) => new Ray (ScreenToWorldPoint (new Vector3 (position.x, position.y, 0)), transform.rotation * Vector3.forward);
		public Vector3 ScreenToWorldPoint (Vector3 position) => transform.position + transform.rotation * position;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction * (1 / direction.magnitude); }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider on an active object along the ray.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			foreach (var c in Object.FindObjectsOfType<Collider> ().Where (c => c.enabled)) {
				float near = 0, far = maxDistance, half = c.size / 2;
				var from = ray.origin - c.transform.position;
				for (int i = 0; i < 3; i++) {
					float t1 = (-half - from[i]) / ray.direction[i], t2 = (half - from[i]) / ray.direction[i];
					if (float.IsNaN (t1) || float.IsNaN (t2))
						continue;
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
				if (near <= far) {
					hitInfo.transform = c.transform;
					maxDistance = near;
				}
			}
			return hitInfo.transform;
		}
	}

	public enum QueueMode { CompleteOthers }

	/// <summary>Clips by name, each with a length and a loop flag that the scene sets; a looping clip plays until another replaces it.</summary>
	public class Animation : Component
	{
		public Dictionary<string, (float length, bool loop)> clips = new Dictionary<string, (float, bool)> ();
		string playing, queued;
		float end;

		public void Play (string animation)
		{
			playing = animation;
			queued = null;
			end = Time.time + clips[animation].length;
		}

		/// <summary>Plays the clip when the current one ends, or now when none plays.</summary>
		public void PlayQueued (string animation, QueueMode queue = QueueMode.CompleteOthers)
		{
			if (Current () == null)
				Play (animation);
			else
				queued = animation;
		}

		public bool IsPlaying (string name) => Current () == name;

		string Current ()
		{
			if (playing != null && !clips[playing].loop && Time.time >= end) {
				playing = null;
				if (queued != null)
					Play (queued);
			}
			return playing;
		}
	}

	/// <summary>Play prints the sound's name; isPlaying holds for its length.</summary>
	public class AudioSource : Component
	{
		public float length = 1;
		float end;

		public bool isPlaying => Time.time < end;

		public void Play ()
		{
			end = Time.time + length;
			Debug.Log ("sound " + name);
		}
	}

	public class CanvasGroup : Component
	{
		float value = 1;
		public float alpha { get => value; set => this.value = Math.Clamp (value, 0, 1); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own;
		public Material material => own ??= new Material ();
	}

	public class Material
	{
		public Texture2D mainTexture;
	}

	/// <summary>A box of side size around its object.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public float size = 1;
	}

	/// <summary>A blank placeholder for the game's art.</summary>
	public class Texture2D : Object { }

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
}
