/*
 * Each time it is enabled, posts the device identifier, the saved name and the stored HighScore to
 * the leaderboard server. It reports success or failure in noticeText when that text is set.
 * Gameplay enables it after saving a new high score.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UpdateScore : MonoBehaviour {

	public Text noticeText;
	
	WWW www;
	WWWForm form;
	
	string url = "http://leaderboard.example/~game/Zombie/updateleaderboard.php";
	
	void OnEnable () {
	
		// Stores 0 when no high score has been saved yet.
		if (!PlayerPrefs.HasKey ("HighScore")) {
		
			PlayerPrefs.SetInt ("HighScore", 0);
		}
		
		StartCoroutine (coroutineUpdateData ());
	}
	
	IEnumerator coroutineUpdateData () {
	
		form = new WWWForm();
		form.AddField("kodeimei", SystemInfo.deviceUniqueIdentifier);
		form.AddField("user", PlayerPrefs.GetString("Nama"));
		form.AddField("score", PlayerPrefs.GetInt("HighScore"));
		
		www = new WWW (url, form);
		
		yield return www;
		
		if (www.error == null) {
		
			if (noticeText != null) {
			
				noticeText.text = "New High Score!";
			}
		
		} 
		
		else {
		
			if (noticeText != null) {
			
				noticeText.text = "Failed To Update\nNo Internet Connection";
			}
		}
	}
}
