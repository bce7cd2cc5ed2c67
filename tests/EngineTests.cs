/*
 * Drives the game's scripts frame by frame and checks image tracking, the Vuforia factory, camera
 * following, the bounce pop-up and the fade. Scenes are built or started through Play, time is
 * advanced with Engine.Frame or Play.Do, and component state is read between frames. Each
 * Engine.Frame moves Time.time on by a thirtieth of a second.
 */
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

public class EngineTests
{
	[Fact]
	public void TrackingTogglesRenderersAndCollidersUnderTheTargetInactiveOnesToo ()
	{
		Play.Game ();
		Play.Do ("track found", "wait 0.1");
		var handler = Object.FindObjectOfType<DefaultTrackableEventHandler> ();
		// One zombie is deactivated before the target is lost, so the checks below, which pass
		// includeInactive, also cover objects that are inactive when tracking changes.
		Play.Zombies ()[0].gameObject.SetActive (false);
		Play.Do ("track lost");
		Assert.False (handler.isFound);
		Assert.All (handler.GetComponentsInChildren<Renderer> (true), r => Assert.False (r.enabled));
		Assert.All (handler.GetComponentsInChildren<Collider> (true), c => Assert.False (c.enabled));
		// The three colliders include the deactivated zombie's, which
		// GetComponentsInChildren(true) still returns.
		Assert.Equal (3, handler.GetComponentsInChildren<Collider> (true).Length);
		Play.Do ("track found");
		Assert.True (handler.isFound);
		Assert.All (handler.GetComponentsInChildren<Renderer> (true), r => Assert.True (r.enabled));
		Assert.All (handler.GetComponentsInChildren<Collider> (true), c => Assert.True (c.enabled));
	}

	[Fact]
	public void FactoryStarterSetsTheFactoryAndTheBehavioursAttach ()
	{
		// The factory is a static field that outlives earlier tests, so it is cleared here to stop
		// a leftover value from passing the IsType check.
		BehaviourComponentFactory.Instance = null;
		Play.Game ();
		Assert.IsType<VuforiaBehaviourComponentFactory> (BehaviourComponentFactory.Instance);
		Assert.NotNull (Object.FindObjectOfType<BackgroundPlaneBehaviour> ());
		Assert.NotNull (Object.FindObjectOfType<CloudRecoBehaviour> ());
		Assert.NotNull (Object.FindObjectOfType<CylinderTargetBehaviour> ());
		Assert.NotNull (Object.FindObjectOfType<HideExcessAreaBehaviour> ());
		Assert.IsAssignableFrom<TrackableBehaviour> (Object.FindObjectOfType<ImageTargetBehaviour> ());
	}

	[Fact]
	public void TargetAndSmoothMovementFollowTheMovedCamera ()
	{
		Target target = null;
		smooth_movement follower = null;
		Play.Scene (() => {
			var camera = new GameObject ("ARCamera");
			target = new GameObject ("Target").AddComponent<Target> ();
			target.arCam = camera;
			follower = new GameObject ("Follower").AddComponent<smooth_movement> ();
			follower.ARcam = camera;
			follower.target = target.transform;
		});
		// The camera is moved and turned only after the scene is built, so the Engine.Frame below
		// is the first frame in which the scripts see the new pose.
		target.arCam.transform.position = new Vector3 (0, 10, 0);
		target.arCam.transform.eulerAngles = new Vector3 (45, 90, 30);
		Engine.Frame ();
		// The expected ground point is (10, 0, 0); the follower's height then goes from 1 after
		// one frame to 1.9 after the next, and its z angle matches the camera's 30 degrees.
		var ground = target.transform.position;
		Assert.Equal (10, ground.x, 1);
		Assert.Equal (0, ground.y, 3);
		Assert.Equal (0, ground.z, 1);
		var position = follower.transform.position;
		Assert.Equal (1, position.y, 3);
		Engine.Frame ();
		position = follower.transform.position;
		Assert.Equal (1.9, position.y, 3);
		Assert.Equal (30, follower.transform.eulerAngles.z, 1);
		var facing = follower.transform.rotation * Vector3.forward;
		var toTarget = (ground - position) * (1 / (ground - position).magnitude);
		// The dot product of two unit vectors is 1 only when they point the same way, so this
		// checks that the follower faces the ground point.
		Assert.Equal (1, facing.x * toTarget.x + facing.y * toTarget.y + facing.z * toTarget.z, 3);
	}

	[Fact]
	public void BounceInOutAndStop ()
	{
		Play.Start ("ann");
		Play.Do ("wait 1");
		var popup = Host.Find<BounceAnimation> ("LeaderBoardPopUp");
		var scale = popup.transform;
		Play.Do ("tap LeaderBoardBtn");
		float largest = 0;
		// Thirty frames make one second at 30 frames a second; the loop keeps the largest x scale
		// seen, which must peak at 2 and settle back to 1.
		for (int i = 0; i < 30; i++, Engine.Frame ())
			largest = System.Math.Max (largest, scale.localScale.x);
		Assert.Equal (2, largest, 3);
		Assert.Equal (1, scale.localScale.x);
		Assert.False (popup.isPlaying ());
		// stopAnimation interrupts bounceOut after a tenth of a second and must leave the scale at
		// 1 with the pop-up still active; only the CloseBtn tap then takes the scale to 0 and
		// hides it.
		popup.bounceOut (false, true);
		Play.Do ("wait 0.1");
		popup.stopAnimation ();
		Assert.Equal (1, scale.localScale.x);
		Assert.True (popup.gameObject.activeSelf);
		Play.Do ("tap CloseBtn", "wait 1");
		Assert.Equal (0, scale.localScale.x);
		Assert.False (popup.gameObject.activeSelf);
	}

	[Fact]
	public void FadePulsesTheAlphaAndStopLeavesItAtOne ()
	{
		FadeAnimation fade = null;
		Play.Scene (() => {
			var text = new GameObject ("Text", true);
			text.AddComponent<CanvasGroup> ();
			fade = text.AddComponent<FadeAnimation> ();
			fade.speed = 1;
			fade.delay = 0.5f;
			fade.autoStart = true;
		});
		var group = fade.GetComponent<CanvasGroup> ();
		// Each entry is the alpha after one more frame, so index 60 comes 50 frames, about 1.7
		// seconds, after index 10.
		var alphas = Enumerable.Range (0, 150).Select (i => { Engine.Frame (); return group.alpha; }).ToList ();
		Assert.Equal (1, alphas[10]);
		Assert.InRange (alphas[30], 0.1f, 0.9f);
		Assert.Equal (0, alphas[60]);
		Assert.Equal (1, alphas[100]);
		// Between 14 and 18 of the first 100 frames must sit at alpha 0, which leaves room for the
		// frame-by-frame steps on either side of the fully faded stretch.
		Assert.InRange (alphas.Take (100).Count (a => a == 0), 14, 18);
		Engine.Frame ();
		fade.stopAnimation ();
		Engine.Frame ();
		Assert.Equal (1, group.alpha);
	}
}
