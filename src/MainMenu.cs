/*
 * Wires the main menu. Start goes to the Game scene through the loading screen. The leaderboard
 * button shows a popup that starts hidden, activating it first and then playing its bounce-in
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MainMenu : MonoBehaviour {

	private Button startBtn, leaderBoardBtn;
	private BounceAnimation leaderBoardPopUp;
	// Use this for initialization
	void Start () {
		
		findObject ();
		initialize ();
		assignBtn ();
	}
	
	private void findObject () {
	
		startBtn = transform.Find ("StartBtn").GetComponent<Button> ();
		leaderBoardBtn = transform.Find ("LeaderBoardBtn").GetComponent<Button> ();
		leaderBoardPopUp = transform.Find ("LeaderBoardPopUp").GetComponent<BounceAnimation> ();
	}
	
	private void initialize () {
	
		// Hidden at start so it appears only when the leaderboard button is pressed.
		leaderBoardPopUp.gameObject.SetActive (false);
	}
	
	private void assignBtn () {

		startBtn.onClick.AddListener (startClick);
		leaderBoardBtn.onClick.AddListener (leaderBoardClick);
	}
	
	private void startClick () {

		GameSingleton.instance.setLevelToLoad("Game");
        Application.LoadLevelAsync("LoadingScreen");
	}
	
	private void leaderBoardClick () {
	
		// Activated before the animation is called, since an inactive object runs no updates or
		// coroutines.
		leaderBoardPopUp.gameObject.SetActive (true);
		leaderBoardPopUp.bounceIn (true, true);
	}
}
