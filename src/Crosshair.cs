/*
 * Aims and fires the player's gun and tracks the player's health. Each frame it raycasts from the
 * crosshair's screen position and remembers any BodyPart it hits; the shoot button's click handler
 * then damages that part. While the tracked image is lost, the clip refills with a reload
 * animation. damage() raises the blood overlay's alpha by 0.1 per hit, hides one of ten health
 * bars and asks Gameplay whether the player has lost.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Crosshair : MonoBehaviour {

	public GameObject senjata;
	public AudioSource fire, reload, hitBody, noAmmo;
	public CanvasGroup darah;
	public GameObject health;
	
	/// <summary>
	/// Clip size; the refill in Update resets bulletLeft to this value.
	/// </summary>
	private int maxBullet = 10;
	private int bulletLeft = 10;
	
	private Ray ray;
	private RaycastHit hit;
	private Vector2 crosshairPos;
	private Button shootBtn;
	private Vuforia.DefaultTrackableEventHandler teh;
	private BodyPart bodyPart;
	private GameObject muzzleFlash;
	private float delayMuzzle;
	private GameObject [] bars;
	private int healthPersen = 100;
	private Text healthPersenText;
	private Gameplay gameplay;
	
	// Use this for initialization
	void Start () {
	
		gameplay = FindObjectOfType<Gameplay> ();
		teh = FindObjectOfType<ZombieManager> ().gameObject.GetComponent<Vuforia.DefaultTrackableEventHandler> ();
		muzzleFlash = senjata.transform.Find ("MuzzleFlash").gameObject;
		shootBtn = transform.parent.Find ("ShootBtn").GetComponent<Button> ();
		shootBtn.onClick.AddListener (shootClick);
		
		darah.alpha = 0;
		
		// One bar for each 0.1 step of overlay alpha, the amount damage() adds per hit.
		bars = new GameObject[10];
		
		for (int i=0; i<bars.Length; i++) {
		
			bars[i] = health.transform.Find("HealthBar/Bar"+(i+1)).gameObject;
		}
		
		healthPersenText = health.transform.Find("HealthPersenText").GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		
		crosshairPos = transform.position;
		
		// cek pointer
		ray = Camera.main.ScreenPointToRay (crosshairPos);
		if (Physics.Raycast (ray,out hit, 1000f)) {
			
			Debug.LogWarning(hit.transform.gameObject.name);

			if (hit.transform.GetComponent<BodyPart>() != null) {
			
				bodyPart = hit.transform.GetComponent<BodyPart> ();
			} else {
			
				bodyPart = null;
			}
		}
		
		else {
		
			bodyPart = null;
		}
		
		// Refills only while the target is lost and the overlay is not yet full. The reload
		// animation plays only if bullets were spent, with fire queued after it.
		if (!teh.isFound && darah.alpha < 1) {
		
			if (!senjata.GetComponent<Animation> ().IsPlaying ("reload")) {
				
				if (bulletLeft < maxBullet) {
				
					reload.Play ();
					senjata.GetComponent<Animation> ().Play ("reload");
					senjata.GetComponent<Animation> ().PlayQueued ("fire");
				}
			}
			
			bulletLeft = maxBullet;
			shootBtn.transform.Find("Text").GetComponent<Text>().text = "Ammo : " + bulletLeft;
		}
		
		//delay utk muzzleflash sebentar
		if (delayMuzzle > 0) {
			
			delayMuzzle -= Time.deltaTime;
		}
		
		// Keeps the muzzle flash on for the 0.1 seconds that shootClick sets.
		if (delayMuzzle <= 0) {
		
			muzzleFlash.gameObject.SetActive (false);
		}
	}
	
	private void shootClick () {
	
		// A shot needs the target tracked, no reload sound playing and ammo left. Under the same
		// conditions an empty clip only plays the no-ammo sound.
		if (teh.isFound && !reload.isPlaying && bulletLeft > 0) {
		
			muzzleFlash.gameObject.SetActive(true);
			delayMuzzle = 0.1f;
			
			senjata.GetComponent<Animation> ().Play ("fire");
			fire.Play ();
			
			//cek body
			if (bodyPart != null && !bodyPart.isDead ()) {
			
				hitBody.Play();
				bodyPart.hit ();
			}
			
			bulletLeft--;
			shootBtn.transform.Find("Text").GetComponent<Text>().text = "Ammo : " + bulletLeft;
		}
		
		else if (teh.isFound && !reload.isPlaying && bulletLeft <= 0) {
		
			noAmmo.Play();
		}
	}
	
	public Vector3 getPosition () {
	
		return Camera.main.ScreenToWorldPoint (transform.position);
	}
	
	public void damage () {

			darah.alpha += 0.1f;
			
			// Example: the third hit brings alpha to about 0.3, so the index is (int)(0.3*10)-1 =
			// 2, which hides Bar3.
			bars [(int)(darah.alpha * 10) - 1].gameObject.SetActive (false);
			
			// The percentage stops at zero, and the phone vibrates only while it is above zero.
			if (healthPersen > 0) {
			
				Handheld.Vibrate ();
				healthPersen -= 10;
			}
			
			healthPersenText.text = healthPersen + "%";

			gameplay.checkDarahPlayer();
	}
}
