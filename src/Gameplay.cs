/*
 * Runs one round. It hides the gun, crosshair and health UI until the image target is first found.
 * It counts kills against the shared spawn total and shows a win or loss panel. Crosshair calls
 * checkDarahPlayer after each hit, and zombieDown lowers the remaining count. Retry reloads the
 * Game scene through the loading screen. Next switches the shared settings to level two, whose
 * spawn total is int.MaxValue.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Gameplay : MonoBehaviour {

	private ZombieManager zombieManager;
	private Crosshair player;
	
	private Vuforia.DefaultTrackableEventHandler teh;
	private UpdateScore updateScore;
	
	private int zombieLeft;

	private GameObject gameStart;
	private Text gameoverText;
	private Text gameStartText;
	private Text killCountText;
	
	private Button shootBtn;
	private Button retryBtn;
	private Button nextBtn;

	// Use this for initialization
	void Start () {
	
		// The order matters: assingBtn and initialize use the references that findObject fills.
		findObject ();
		assingBtn ();
		initialize ();
	}
	
	private void findObject () {
	
		zombieManager = FindObjectOfType<ZombieManager> ();
		player = FindObjectOfType<Crosshair> ();
	
		gameoverText = transform.Find ("GameOverText").GetComponent<Text> ();
		gameStart = transform.Find ("GameStart").gameObject;
		gameStartText = gameStart.transform.Find ("GameStartText").GetComponent<Text> ();
		killCountText = transform.Find ("KillCountText").GetComponent<Text> ();
		
		shootBtn = transform.Find ("ShootBtn").GetComponent<Button> ();
		retryBtn = gameoverText.transform.Find ("RetryBtn").GetComponent<Button> ();
		nextBtn = gameoverText.transform.Find ("NextBtn").GetComponent<Button> ();
	
		teh = zombieManager.GetComponent<Vuforia.DefaultTrackableEventHandler> ();
		
		updateScore = gameoverText.transform.Find ("UpdateScore").GetComponent<UpdateScore> ();
	}
	
	private void assingBtn () {
	
		retryBtn.onClick.AddListener (retryClick);
		nextBtn.onClick.AddListener (nextClick);
	}
	
	private void initialize () {
	
		// Counts down from the shared total. At level two that total is int.MaxValue, so kills
		// never use it up.
		zombieLeft = GameSingleton.instance.getTotalWillSpawn ();
		gameoverText.gameObject.SetActive (false);
		player.GetComponent<CanvasGroup> ().alpha = 0;
		shootBtn.gameObject.SetActive (false);
		player.senjata.gameObject.SetActive (false);
		player.health.gameObject.SetActive (false);
		
		StartCoroutine (coroutineStartGame ());
		
		// Level one shows its kill target; any other level shows unlimited kills.
		if (GameSingleton.instance.getLevel () == 1) {
		
			gameStartText.text += "\nLevel : " + GameSingleton.instance.getLevel () + "\nKill " + 
									GameSingleton.instance.getTotalWillSpawn () + " Zombies";
		} else {
		
			gameStartText.text += "\nLevel : " + GameSingleton.instance.getLevel () + "\nKill Unlimited Zombies";
		}
	}
	
	public void checkDarahPlayer () {
	
		// Alpha reaches 1 after ten hits, because Crosshair.damage adds 0.1 per hit.
		if (player.darah.alpha >= 1) {
		
			kalah ();
		}
	}
	
	private void kalah () {
	
		gameoverText.text = "Game Over";
		gameoverText.color = Color.red;
		
		retryBtn.gameObject.SetActive (true);
		gameoverText.gameObject.SetActive (true);
		
		shootBtn.gameObject.SetActive (false);
		player.senjata.gameObject.SetActive (false);
		player.GetComponent<CanvasGroup> ().alpha = 0;
		
		// A high score is recorded only at level two. Kills are the total minus the zombies left.
		// Beating the stored HighScore saves the new value and enables UpdateScore, which posts it
		// when enabled.
		if(GameSingleton.instance.getLevel() == 2 && 
			(GameSingleton.instance.getTotalWillSpawn() - zombieLeft) > PlayerPrefs.GetInt("HighScore")) {
		
			PlayerPrefs.SetInt("HighScore",GameSingleton.instance.getTotalWillSpawn()-zombieLeft);
			updateScore.gameObject.SetActive(true);
		}
	}
	
	public void zombieDown () {
	
		zombieLeft--;
		
		// A win needs no kills remaining and at most one Zombie object still in the scene.
		if (zombieLeft <= 0 && FindObjectsOfType<Zombie>().Length <= 1) {
		
			menang ();
		}
		
		// Example: at level one with a total of 10 and 7 left, the text reads Kill : 3.
		killCountText.text = "Kill : " + (GameSingleton.instance.getTotalWillSpawn() - zombieLeft);
	}
	
	private void menang () {
	
		gameoverText.text = "You Survived";
		gameoverText.color = Color.black;
		
		retryBtn.gameObject.SetActive (true);
		
		// Next is offered only below level two.
		if (GameSingleton.instance.getLevel () < 2) {
		
			nextBtn.gameObject.SetActive (true);
		}
		
		gameoverText.gameObject.SetActive (true);
		
		shootBtn.gameObject.SetActive (false);
		player.GetComponent<CanvasGroup> ().alpha = 0;
	}
	
	private void retryClick () {
	
		GameSingleton.instance.setLevelToLoad("Game");
        Application.LoadLevelAsync("LoadingScreen");
	}
	
	private void nextClick () {
	
		// The next Game scene reads these values back through GameSingleton: level 2, limit 5 and
		// int.MaxValue spawns.
		GameSingleton.instance.setLevel(2);
		GameSingleton.instance.setLimit(5);
		GameSingleton.instance.setTotalWillSpawn(int.MaxValue);
		
		GameSingleton.instance.setLevelToLoad("Game");
        Application.LoadLevelAsync("LoadingScreen");
	}

	private IEnumerator coroutineStartGame () {
	
		// Polls every frame until the target is first tracked. It then reveals the player UI and
		// plays the reload animation with fire queued after it.
		while (gameStart.gameObject.activeSelf) {
		
			if (teh.isFound) {
			
				gameStart.gameObject.SetActive (false);
			}
		
			yield return null;
		}
	
		player.GetComponent<CanvasGroup> ().alpha = 1;
		shootBtn.gameObject.SetActive (true);
		player.senjata.gameObject.SetActive (true);
		player.health.gameObject.SetActive (true);
		
		player.reload.Play();
		player.senjata.GetComponent<Animation> ().Play ("reload");
		player.senjata.GetComponent<Animation> ().PlayQueued("fire");
	}
}
