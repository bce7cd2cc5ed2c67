// Stand-in for the Vuforia AR plug-in (Vuforia): the trackable and its event handlers, the abstract
// behaviours that the game subclasses, the camera device's torch and the component factory. Nothing is
// tracked here: the host, in the camera's part, calls SetStatus when it finds or loses the image target.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged (TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

		public string TrackableName;
		Status status;
		List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler> ();

		public void RegisterTrackableEventHandler (ITrackableEventHandler trackableEventHandler) => handlers.Add (trackableEventHandler);

		/// <summary>The camera's part: the new status, told to every registered handler.</summary>
		public void SetStatus (Status newStatus)
		{
			var previous = status;
			status = newStatus;
			foreach (var handler in handlers)
				handler.OnTrackableStateChanged (previous, newStatus);
		}
	}

	public abstract class ImageTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class CylinderTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class BackgroundPlaneAbstractBehaviour : MonoBehaviour { }
	public abstract class CloudRecoAbstractBehaviour : MonoBehaviour { }
	public abstract class HideExcessAreaAbstractBehaviour : MonoBehaviour { }

	public class CameraDevice
	{
		public static readonly CameraDevice Instance = new CameraDevice ();

		public void SetFlashTorchMode (bool on) => Debug.Log ("torch " + (on ? "on" : "off"));
	}

	public class FactorySetter : Attribute { }

	public class BehaviourComponentFactory
	{
		public static BehaviourComponentFactory Instance;
	}

	public class VuforiaBehaviourComponentFactory : BehaviourComponentFactory { }
}
