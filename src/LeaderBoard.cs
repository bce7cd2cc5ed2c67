/*
 * Each time the popup is enabled, fetches leaderboard text from a server by posting the device
 * identifier, and fills the name, score and own-score texts. The reply is split into entries at
 * underscores that follow a dash and digits. The last piece is shown as the player's own line.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class LeaderBoard : MonoBehaviour {

	[SerializeField]
	private Text nameText, scoreText, myScoreText;
	
	private Button closeBtn;
	
	WWW www;
	WWWForm form;
	string url = "http://leaderboard.example/~game/Zombie/checkleaderboard.php";
	
	string [] scoreString;
	
	void Awake () {
	
		findObject ();
		assignBtn ();
		initialize ();
	}
	
	void OnEnable () {
	
		// The form is built in Awake, which runs before the first OnEnable.
		www = new WWW (url, form);
		StartCoroutine (coroutineGetLeadrBoardData ());
	}
	
	void findObject () {
	
		closeBtn = transform.Find ("CloseBtn").GetComponent<Button> ();
	}
	
	void assignBtn () {
	
		closeBtn.onClick.AddListener (closeClick);
	}
	
	void initialize () {
	
		form = new WWWForm ();
		form.AddField ("kodeimei", SystemInfo.deviceUniqueIdentifier);
	}
	
	void closeClick () {
	
		GetComponent<BounceAnimation>().bounceOut(false,true);
	}
	
	void splitScore (string score) {
	
		// Example: "ann-12_bob-7_rank 5" splits into "ann-12", "bob-7" and "rank 5".
		scoreString = Regex.Split (score, "(?<=-\\d+)_");
	}
	
	void writeScore () {
		
		myScoreText.text = nameText.text = scoreText.text = string.Empty;
		
		for (int i=0; i<scoreString.Length-1; i++) {
		
			// Splits at the dash followed only by digits up to the end, so "mary-jo-12" gives
			// "mary-jo" and "12".
			string [] text = Regex.Split (scoreString [i], "-(?=\\d+$)");
			
			nameText.text += text[0] + "\n";
			scoreText.text += text[1] + "\n";
		}
		
		myScoreText.text = scoreString [scoreString.Length-1];
	}
	
	IEnumerator coroutineGetLeadrBoardData () {
	
		yield return www;
		
		if (www.error == null) {
		
			string lb = www.text;
			Debug.LogWarning(lb);
			
			splitScore(lb);
			
			writeScore();
		}
		
		else {
		
			myScoreText.text = "No Internet Connection";
		}
	}
}
