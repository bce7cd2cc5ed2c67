/*
 * On start, hides the Register panel, then either bounces it in when no "Nama" is stored or goes
 * straight to the loading screen with MainMenu queued.
 */
using UnityEngine;

public class Starter : MonoBehaviour {

	BounceAnimation register;

	// Use this for initialization
	void Start () {
		findObject ();
		initialize ();
	}
	
	void findObject () {
		register = transform.Find("Register").GetComponent<BounceAnimation> ();
	}
	
	void initialize () {
		register.gameObject.SetActive (false);

		if (!PlayerPrefs.HasKey ("Nama")) {
			register.gameObject.SetActive (true);
			register.bounceIn (true, true);
		} else {
			GameSingleton.instance.setLevelToLoad ("MainMenu");
			Application.LoadLevelAsync ("LoadingScreen");
		}
	}
}
