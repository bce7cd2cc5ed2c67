/*
 * Drives one pooled zombie. A per-frame chase coroutine turns it toward the Crosshair player and
 * walks it in while it is farther than 100 units. Within range it starts a delayed attack at most
 * once every 3 seconds. hit subtracts damage, sets a stun that pauses movement and attacks, and
 * drops the zombie 20 units. When health reaches zero the chase ends and coroutineDying plays the
 * death clip, asks ZombieManager for a respawn, reports to Gameplay and deactivates the object for
 * reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Zombie : MonoBehaviour {

	public float maxHealth;
	public float speed;
	AudioSource spawnSound;
	AudioSource attackSound;
	AudioSource dieSound;

	float delayEachAttack;
	float stuntDuration;
	float healthLeft;
	Crosshair player;
	Quaternion targetLookAt;
	bool isDead;
	ZombieManager manager;
	Gameplay gameplay;

	void Start(){
		player = FindObjectOfType<Crosshair> ();
		manager = FindObjectOfType<ZombieManager> ();
		gameplay = FindObjectOfType<Gameplay> ();

		spawnSound = GameObject.Find ("Spawn").GetComponent<AudioSource> ();
		attackSound = GameObject.Find ("Attack").GetComponent<AudioSource> ();
		dieSound = GameObject.Find ("Die").GetComponent<AudioSource> ();
		spawnSound.Play ();
		initialize ();
	}

	void OnEnable(){
		// manager is still null on the first enable, since OnEnable runs before Start, so Start
		// handles that reset. Each later pool reactivation resets here and adds 0.7 to speed.
		if (manager != null) {
			GetComponentInChildren<Animation> ().Play ("marah");
			spawnSound.Play ();
			initialize ();
			speed += 0.7f;
		}
	}

	public void initialize () {
		// maxHealth grows by 10 on each call, so a zombie set to 50 has 60 health on its first
		// spawn and 70 after its first reuse.
		maxHealth += 10;
		healthLeft = maxHealth;

		StartCoroutine (coroutineChasePlayer ());
	}

	public void hit(float damage, float stuntDur){
		healthLeft -= damage;
		stuntDuration = stuntDur;
		if (healthLeft <= 0f) {
			isDead = true;
		}
		transform.position = new Vector3 (transform.position.x, transform.position.y - 20, transform.position.z);
		GetComponentInChildren<Animation> ().Play ("kenatembak");
		GetComponentInChildren<Animation> ().PlayQueued ("jalan", QueueMode.CompleteOthers);
	}

	public bool isDeaded(){
		return isDead;
	}

	void lookAt(Transform actor, Vector3 target){
		targetLookAt = Quaternion.LookRotation(-target + actor.transform.position,Vector3.forward);
		targetLookAt.x = 0.0f;
		targetLookAt.y = 0.0f;
		actor.transform.rotation = Quaternion.Slerp (actor.transform.rotation, targetLookAt, 10.0f*Time.deltaTime);
	}

	IEnumerator coroutineChasePlayer(){
		GetComponentInChildren<Animation> ().PlayQueued ("jalan", QueueMode.CompleteOthers);
		while (!isDead) {
			lookAt (transform, player.getPosition ());
			// Walking only while "jalan" plays keeps the zombie still during the hit and attack
			// clips that are queued ahead of it.
			if (Vector3.Distance (transform.position, player.getPosition ()) > 100 && stuntDuration <= 0 && GetComponentInChildren<Animation>().IsPlaying("jalan")) {
				transform.position = Vector3.MoveTowards (transform.position, player.getPosition (), (speed * 10) * Time.deltaTime);
			}else if(Vector3.Distance (transform.position, player.getPosition ()) <= 100 && stuntDuration <= 0 && delayEachAttack <= 0){
				GetComponentInChildren<Animation>().Play("marah");
				GetComponentInChildren<Animation>().PlayQueued("jalan", QueueMode.CompleteOthers);
				StartCoroutine(coroutineAttack());
				delayEachAttack = 3f;
			}

			if(stuntDuration > 0){
				stuntDuration -= Time.deltaTime;
			}

			if(delayEachAttack > 0){
				delayEachAttack -= Time.deltaTime;
			}
			yield return null;
		}
		StartCoroutine (coroutineDying ());
	}

	IEnumerator coroutineDying(){
		GetComponentInChildren<Animation> ().Play ("mati");
		dieSound.Play ();
		while (GetComponentInChildren<Animation>().IsPlaying("mati")) {
			yield return null;
		}
		manager.initiateSpawn ();
		// Clearing isDead lets the next initialize start a chase loop that runs again.
		isDead = false;
		gameplay.zombieDown ();
		gameObject.SetActive (false);
	}

	IEnumerator coroutineAttack(){
		float delay = 0.25f;
		while (delay > 0) {
			delay -= Time.deltaTime;
			yield return null;
		}
		// Range and stun are checked again after the 0.25 s windup, so a hit during the windup
		// cancels the attack.
		if (Vector3.Distance (transform.position, player.getPosition ()) <= 100 && stuntDuration <= 0) {
			player.damage ();
			attackSound.Play ();
		}
	}
}
