/*
 * Once the DefaultTrackableEventHandler on this object reports its target found, spawns limit
 * zombies as children of this object. After that it spawns one more after each death, until
 * totalWillSpawn spawns have been counted. The first limit spawns instantiate zombies, and later
 * spawns reactivate inactive ones. Each spawn gets a random x offset and, when skins are set, a
 * random skin.
 */
using UnityEngine;
using System.Collections;

public class ZombieManager : MonoBehaviour {

	public Transform zombie;
	public Texture2D[] zombieSkins;
	[HideInInspector]public int limit, totalWillSpawn;

	Zombie[] zombiePool;
	int totalInstantiated, totalSpawned;
	Vuforia.DefaultTrackableEventHandler teh;
	float spawnTime;

	void Start(){
		teh = GetComponent<Vuforia.DefaultTrackableEventHandler> ();
		limit = GameSingleton.instance.getLimit ();
		totalWillSpawn = GameSingleton.instance.getTotalWillSpawn ();
		zombiePool = new Zombie[limit];
		StartCoroutine (coroutineFirstSpawn ());
	}

	void spawn(){
		if (totalSpawned < totalWillSpawn) {
			totalSpawned++;
			float x = Random.RandomRange (-2f,2f);
			// Once every slot is filled, the else branch reuses the first inactive zombie. If none
			// is inactive, the spawn is counted but nothing appears.
			if (totalInstantiated < limit) {				
				totalInstantiated++;					
				Transform tz = Instantiate (zombie, transform.position, transform.rotation)as Transform;					
				tz.transform.parent = transform;
				for (int i = 0; i < zombiePool.Length; i++) {
					if (zombiePool [i] == null) {
						zombiePool [i] = tz.GetComponent<Zombie> ();
						zombiePool [i].transform.localPosition = new Vector3 (x, 0, 0);			
						zombiePool [i].transform.localScale = new Vector3 (1, 1, 1);
						if(zombieSkins.Length > 0){
							zombiePool[i].GetComponentInChildren<Renderer>().material.mainTexture = zombieSkins[Random.RandomRange(0,zombieSkins.Length)];
						}
						break;
					}
				}
			} else {
				for (int i = 0; i < zombiePool.Length; i++) {
					if (!zombiePool [i].gameObject.activeSelf) {
						zombiePool [i].transform.localPosition = new Vector3 (x, 0, 0);	
						zombiePool [i].gameObject.SetActive (true);
						if(zombieSkins.Length > 0){
							zombiePool[i].GetComponentInChildren<Renderer>().material.mainTexture = zombieSkins[Random.RandomRange(0,zombieSkins.Length)];
						}
						break;
					}
				}
			}
		}
	}

	public void initiateSpawn(){
		// Both arguments are ints, so the delay is a whole number of seconds from 1 to 19.
		spawnTime = Random.RandomRange (1,20);
		Invoke ("spawn", spawnTime);
	}

	IEnumerator coroutineFirstSpawn(){
		while (!teh.isFound) {
			yield return null;
		}
		for (int i = 0; i < limit; i++) {
			spawn();
		}
	}
}
