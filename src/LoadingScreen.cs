/*
 * Loads the scene named in GameSingleton in the background. It shows progress on a slider and as a
 * percentage, then unloads unused assets and runs garbage collection. Other scenes set the target
 * name and then load this screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {

	private string levelToLoad;
	private AsyncOperation asyncOperation;
	private Slider loadingSlider;
	private Text loadingText;
	
	// Use this for initialization
	void Start () {
		
		findObject ();
		loadLevel ();
	}
	
	private void findObject () {
	
		loadingSlider = transform.Find ("LoadingSlider").GetComponent<Slider> ();
		loadingText = transform.Find ("LoadingText").GetComponent<Text> ();
	}
	
	private void loadLevel () {
	
		levelToLoad = GameSingleton.instance.getLevelToLoad ();
		
		StartCoroutine(coroutineLoadLevel());
	}
	
	private IEnumerator coroutineLoadLevel () {
	
		asyncOperation = Application.LoadLevelAsync (levelToLoad);
		
		while (!asyncOperation.isDone) {
		
			// Example: a progress of 0.5 rounds to 0.5 and shows as 50%.
			double persen = System.Math.Round(asyncOperation.progress,2) * 100;
			loadingSlider.value = asyncOperation.progress;
			loadingText.text = persen + "%";
			
			yield return null;
		}
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
