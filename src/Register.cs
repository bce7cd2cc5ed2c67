/*
 * Shows a name entry panel whose OK button is enabled only when an edit ends with a name that is
 * not empty and does not start with a space. Clicking OK stores the name under "Nama", posts it
 * with the device identifier and a score of 0, and opens the loading screen with MainMenu queued.
 * Start must call findObject before assignBtn, because the listeners are attached to the
 * components that findObject looks up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Register : MonoBehaviour {
	
	InputField namaField;
	Button okBtn;
	Text title;

	WWW www;
	WWWForm form;
	
	string url = "http://games.example/Zombie/updateleaderboard.php";

	// Use this for initialization
	void Start () {
		findObject ();
		assignBtn ();
		initialize ();
	}

	void  findObject () {
		namaField = this.transform.Find ("NamaField").GetComponent<InputField> ();
		okBtn = this.transform.Find ("OkBtn").GetComponent<Button> ();;
		title = this.transform.Find ("Title").GetComponent<Text> ();;
	}

	void assignBtn(){
		namaField.onEndEdit.AddListener ((string a) => {
			namaChange ();
		});

		okBtn.onClick.AddListener (okClick);
	}

	void initialize(){
		okBtn.interactable = false;
	}

	void namaChange(){
		// For example, "abc" enables the button, while "" or " abc" disables it. The check runs
		// only when editing ends.
		if (namaField.text != string.Empty && namaField.text.ToCharArray () [0].ToString () != " ") {
			okBtn.interactable = true;
		} else {
			okBtn.interactable = false;
		}
	}

	void okClick(){
		// The name is saved first because the form reads it back from PlayerPrefs, and Starter
		// checks this key on later launches.
		PlayerPrefs.SetString ("Nama",namaField.text);

		StartCoroutine (coroutineUpdateData ());
	}

	IEnumerator coroutineUpdateData(){
		form = new WWWForm ();
		
		form.AddField ("kodeimei",SystemInfo.deviceUniqueIdentifier);	//kodeimei
		form.AddField ("score",0);	//score
		form.AddField ("user",PlayerPrefs.GetString("Nama"));	//user
		www = new WWW (url, form);
		yield return www;
		
		// The scene change waits for the request to finish but does not read its result.
		GameSingleton.instance.setLevelToLoad ("MainMenu");
		Application.LoadLevelAsync ("LoadingScreen");
	}
}
