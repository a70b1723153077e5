/*
 * Moves a bullet along its own x axis at 3 units per second, about 2.1 units over its 0.7 s life.
 * It is removed when the time runs out or when it touches a car, zombie, tnt or woodbox, leaving a
 * 0.5 s bang1 either way.
 */
using UnityEngine;
using System.Collections;

public class Dan1 : MonoBehaviour {


	public GameObject bang1;





	// Use this for initialization
	void Start () {
		StartCoroutine (Des ());
	}

	IEnumerator Des(){
	
		yield return new WaitForSeconds(0.7f);
		
			GameObject b  = Instantiate(bang1, transform.position, bang1.transform.rotation) as GameObject;
			// On timeout the effect is parented to the road1-tagged object; on a hit it goes under
			// the target's parent.
			b.transform.parent = GameObject.FindGameObjectWithTag("road1").transform;
			
			Destroy(b, 0.5f);
			Destroy(gameObject);

	}
	
	// Update is called once per frame
	void Update () {

		transform.Translate (Vector3.right * 3 * Time.deltaTime);

	}

	void OnTriggerEnter2D( Collider2D coll){


	
		if (coll.gameObject.tag == "car" || coll.gameObject.tag == "zombie" || coll.gameObject.tag == "tnt" || coll.gameObject.tag == "woodbox") {


	
		
						GameObject b  = Instantiate(bang1, transform.position, bang1.transform.rotation) as GameObject;
						b.transform.parent = coll.transform.parent;
						
						Destroy(b, 0.5f);
						Destroy(gameObject);



	
		}
	}

}
