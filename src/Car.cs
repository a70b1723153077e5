/*
 * Tracks an enemy's hit points, scaled by the saved game mode, and handles its death with a random
 * item drop, a sound and explosion effects. Trigger collisions are routed by the other object's
 * tag: some subtract damage, some kill at once, and one schedules a delayed kill through TntDie.
 * Die and TntDie share the isDead flag, so only the first of them to run does the removal, drop
 * and effects. Every death path removes the object from Range.listOfEnemy.
 */
using UnityEngine;
using System.Collections;

public class Car : MonoBehaviour {
	
	public GameObject health_bar;
	public GameObject bang;
	public GameObject bg_health;
	public GameObject rangeBoom;
	/// <summary>
	/// Base hit points from the inspector; Start multiplies it by the mode, and it is then the
	/// full-bar denominator.
	/// </summary>
	public float health;
	public AudioClip dieSound;

	/// <summary>
	/// Current hit points; starts equal to health and drops by 10 for each damaging hit.
	/// </summary>
	private float health2;
	/// <summary>
	/// The spawned drop; InsItem creates nothing while this still refers to a live object.
	/// </summary>
	private GameObject item;
	private bool isDead;
	
	void Start() {
		// Mode 2 doubles and mode 3 triples the base; for example, health 30 in mode 3 becomes 90,
		// so nine 10-point hits bring health2 to 0 and kill.
		switch (PlayerPrefs.GetInt("mode")) {
			case 2:
				health = health * 2;
				break;
			case 3:
				health = health * 3;
				break;
			default:
				break;
		}
		
		health2 = health;
		// The bar background stays hidden until the first damaging hit.
		bg_health.SetActive(false);
	}

	void InsItem() {
		if (!item) {
			// Random.Range with ints excludes the upper bound, so i is 0..59: index 0 has 1/60
			// odds, indices 1 to 4 have 2/60 each, and index 5 has 51/60.
			int i = Random.Range (0, 60);
			if (i == 0) {
				item = Instantiate (LoadItem.listOfItem [0], transform.position, LoadItem.listOfItem [0].transform.rotation) 
					as GameObject;
				item.transform.parent = transform.parent;
			} else if (i == 1 || i == 2) {
				item = Instantiate (LoadItem.listOfItem [1], transform.position, LoadItem.listOfItem [1].transform.rotation) 
					as GameObject;
				item.transform.parent = transform.parent;
			} else if (i == 3 || i == 4) {
				item = Instantiate (LoadItem.listOfItem [2], transform.position, LoadItem.listOfItem [2].transform.rotation) 
					as GameObject;
				item.transform.parent = transform.parent;
			} else if (i == 5 || i == 6) {
				// A car tagged tnt gets index 5 instead of 3 on these two rolls, so its index-5
				// odds are 53/60.
				if (gameObject.tag != "tnt") {
					item = Instantiate (LoadItem.listOfItem [3], transform.position, LoadItem.listOfItem [3].transform.rotation) 
						as GameObject;
					item.transform.parent = transform.parent;
				} else {
					item = Instantiate (LoadItem.listOfItem [5], transform.position, LoadItem.listOfItem [5].transform.rotation) 
						as GameObject;
					item.transform.parent = transform.parent;
				}
			} else if (i == 7 || i == 8) {
				item = Instantiate (LoadItem.listOfItem [4], transform.position, LoadItem.listOfItem [4].transform.rotation) 
					as GameObject;
				item.transform.parent = transform.parent;
			} else {
				item = Instantiate (LoadItem.listOfItem [5], transform.position, LoadItem.listOfItem [5].transform.rotation) 
					as GameObject;
				item.transform.parent = transform.parent;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == "dan1") {
			bg_health.SetActive (true);
			health2 -= 10;
			if (health2 <= 0) {
				Die();
			}
		}
		if (coll.gameObject.tag == "danlua") {
			// Tints the sprite pink on this hit type; no code here resets the color.
			gameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 170, 170, 255);
			bg_health.SetActive (true);
			health2 -= 10;
			if (health2 <= 0) {
				Die();
			}
		}
		// This path plays the sound and drops an item, but it does not set isDead or spawn the
		// bang or tnt blast.
		if (coll.gameObject.tag == "tenlua") {
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioSource>().PlayOneShot (dieSound);
			InsItem();
			Destroy(gameObject);
			Range.listOfEnemy.Remove(gameObject);
		}
		if (coll.gameObject.tag == "maybay"||coll.gameObject.tag == "khien") {
			Die();
		}
		if (coll.gameObject.tag == "range_tenlua") {
			StartCoroutine(TntDie());
		}
		if (coll.gameObject.tag == "player") {
			Die();
		}
	}

	void Die() {
		// Two hits in one frame both reach here before the deferred Destroy.
		if (isDead) return;
		isDead = true;
		Range.listOfEnemy.Remove(gameObject);
		InsItem();
		GameObject bg = Instantiate (bang, transform.position, bang.transform.rotation) as GameObject;
		bg.transform.parent = transform.parent;
		Destroy (bg, 0.7f);
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioSource>().PlayOneShot (dieSound);
		// A tnt car also spawns the rangeBoom effect, destroyed after 0.7 seconds like the bang.
		if (gameObject.tag == "tnt") {
			GameObject vc = Instantiate (rangeBoom, transform.position, rangeBoom.transform.rotation) as GameObject;
			vc.transform.parent = transform.parent;
			Destroy (vc, 0.7f);
		}
		Destroy (gameObject);
	}

	/// <summary>
	/// After the 0.3-second wait, the isDead check stops a second death if Die already ran in the
	/// meantime.
	/// </summary>
	IEnumerator TntDie() {
		yield return new WaitForSeconds(0.3f);
		if (isDead) yield break;
		isDead = true;
		Range.listOfEnemy.Remove(gameObject);
		InsItem();
		GameObject bg = Instantiate (bang, transform.position, bang.transform.rotation) as GameObject;
		bg.transform.parent = transform.parent;
		Destroy (bg, 0.7f);
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<AudioSource>().PlayOneShot (dieSound);
		if (gameObject.tag == "tnt") {
			GameObject vc = Instantiate (rangeBoom, transform.position, rangeBoom.transform.rotation) as GameObject;
			vc.transform.parent = transform.parent;
			Destroy (vc, 0.7f);
		}
		Destroy (gameObject);
	}

	void Update() {
		// The guard keeps the x scale non-negative; with health 90 and health2 40, the bar is
		// 40/90, about 0.44 of full width.
		if (health2 >= 0) {
			health_bar.transform.localScale = new Vector3(health2/health, 1f, 1f);
		}
	}
}
