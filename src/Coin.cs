/*
 * Counts a coin when an object tagged player touches it: adds one to the coin preference, shows
 * Eff at this spot for 0.5 s, then destroys itself.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	public GameObject Eff;

	// Use this for initialization
	void Start () {
	}


		void OnTriggerEnter2D( Collider2D coll){
		if(coll.gameObject.tag == "player") {
			PlayerPrefs.SetInt("coin",PlayerPrefs.GetInt("coin") + 1);
			GameObject Effect  = Instantiate(Eff,transform.position, Eff.transform.rotation) as GameObject;
			Effect.transform.parent = gameObject.transform.parent ;
			Destroy (Effect, 0.5f);
			Destroy(gameObject);





		}
		}



	
	// Update is called once per frame
	void Update () {
	

	}







}	
