// Stand-in for Unity's UI (UnityEngine.UI), its events (UnityEngine.Events) and its event system
// (UnityEngine.EventSystems): the members that the scripts use, holding their state; nothing is drawn.
using System;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		Action listeners;

		public void AddListener (Action call) => listeners += call;
		public void Invoke () => listeners?.Invoke ();
	}

	public class UnityEvent<T0>
	{
		Action<T0> listeners;

		public void AddListener (Action<T0> call) => listeners += call;
		public void Invoke (T0 arg0) => listeners?.Invoke (arg0);
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Component
	{
		public string text = "";
		public Color color;
	}

	public class Button : Component
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent ();

		/// <summary>The host's tap: it reaches the listeners only while the button is active and interactable.</summary>
		public void Tap ()
		{
			if (interactable && gameObject.activeInHierarchy)
				Engine.Try (onClick.Invoke);
		}
	}

	public class InputField : Component
	{
		public string text = "";
		public UnityEvent<string> onEndEdit = new UnityEvent<string> ();
	}

	public class Slider : Component
	{
		public float value;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }
}
