/*
 * When Escape is released, turns off the camera torch, resets the shared settings to level one and
 * goes through the loading screen to the main menu.
 */
using UnityEngine;

public class BackToMenu : MonoBehaviour {

	private bool isPressed;
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyUp (KeyCode.Escape) && !isPressed) {
		
			// Set once and never cleared, so later Escape presses in this scene start no second
			// load.
			isPressed = true;
			Vuforia.CameraDevice.Instance.SetFlashTorchMode(false);
			
			GameSingleton.instance.setLevel(1);
			GameSingleton.instance.setLimit(3);
			GameSingleton.instance.setTotalWillSpawn(10);
			GameSingleton.instance.setLevelToLoad("MainMenu");
			
            Application.LoadLevelAsync("LoadingScreen");
		}
	}
}
