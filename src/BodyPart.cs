/*
 * Passes hits on this part to its Zombie, with per-part damage and stun.
 */
using UnityEngine;

public class BodyPart : MonoBehaviour {

	public float damageWhenHt;
	public float stuntDuration;

	public Zombie zombie;

	public void hit(){
		zombie.hit (damageWhenHt, stuntDuration);
	}

	public bool isDead(){
		return zombie.isDeaded ();
	}
}
