using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Trigger zone over the road ahead of the player. Lists each enemy that enters it; enemies remove
/// themselves when they die. Character fires missiles only while the list holds one.
/// </summary>
public class Range : MonoBehaviour {

	public static List<GameObject> listOfEnemy = new List<GameObject>();

	// Statics outlive a replay, so each scene start empties the list.
	void Start () {
		listOfEnemy.Clear ();
	}

	void OnTriggerEnter2D (Collider2D coll) {
		string tag = coll.gameObject.tag;
		if ((tag == "car" || tag == "zombie" || tag == "tnt" || tag == "woodbox") && !listOfEnemy.Contains (coll.gameObject)) {
			listOfEnemy.Add (coll.gameObject);
		}
	}
}
