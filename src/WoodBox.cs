/*
 * Destructible box enemy whose health is scaled by the saved game mode and worn down by
 * collisions. Bullets subtract 10 per hit and call Die only once health2 is below zero, while
 * plane, shield, missile-range and player contacts call Die at once. Die removes the box from
 * Range.listOfEnemy, scatters break pieces, may drop an item through InsItem and destroys the box,
 * with isDead keeping it from running twice. Update sizes the health bar from health2.
 */
using UnityEngine;


public class WoodBox : MonoBehaviour
{
	public GameObject health_bar;
	// prefab của thanh máu
	public GameObject bg_health;
	// prefab của bạc máu
	public float health;
	// máu của khối đó
	public GameObject break1;
	public GameObject break2;
	public GameObject break3;
	public GameObject break4;
	/// <summary>
	/// Current health, while health stays the scaled maximum so Update can compute the bar ratio.
	/// </summary>
	private float health2;
	private bool isDead;
	public AudioClip woodBoxCrush;

	void Start () 
	{ 
		// Mode 2 doubles and mode 3 triples health; any other value, including 0 for an unset key,
		// keeps the Inspector value.
		switch (PlayerPrefs.GetInt ("mode"))
		{
		case 2: health *= 2; break;
		case 3: health *= 3; break;
		}
		health2 = health;
		bg_health.SetActive (false); 
	}

	void OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "dan1") // Khi có đạn
		{
			bg_health.SetActive (true);
			// The box dies only below zero: with 60 health, six hits reach 0 and leave it alive
			// with an empty bar, and the seventh brings it to -10 and calls Die.
			health2 -= 10;
			if (health2 < 0) {
				Die ();
			}
		}
		if (coll.gameObject.tag == "danlua") // Khi có đạn lửa
		{
			this.gameObject.GetComponent <SpriteRenderer> ().color = new Color32(255,170,170,255);
			bg_health.SetActive (true);
			health2 -= 10;
			if (health2 < 0) {
				Die ();
			}
		}
		// This path skips Die, so there are no pieces, sound or item; Remove still works after
		// Destroy because Unity destroys the object at the end of the frame.
		if(coll.gameObject.tag == "tenlua") // Max độ
		{
			Destroy (this.gameObject);
			Range.listOfEnemy.Remove (this.gameObject);
		}
		if(coll.gameObject.tag == "maybay" || coll.gameObject.tag == "khien" || coll.gameObject.tag == "range_tenlua")
		{
			Die ();
		}
		if (coll.gameObject.tag == "player")
		{
			// Character takes the 20 player health for this contact itself.
			Die ();
		}
	}

	void Die ()
	{
		// Two hits in one frame both reach here before the deferred Destroy.
		if (isDead) return;
		isDead = true;
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent <AudioSource> ().PlayOneShot (woodBoxCrush);
		Range.listOfEnemy.Remove (this.gameObject);
		GameObject b1 = Instantiate (break1, transform.position, break1.transform.rotation) as GameObject;
		// Pieces are parented to the box's parent, not the box, so they outlive the Destroy below.
		b1.transform.parent = transform.parent;
		GameObject b2 = Instantiate (break2, this.transform.position, break2.transform.rotation) as GameObject;
		b2.transform.parent = transform.parent;
		GameObject b3 = Instantiate (break3, this.transform.position, break3.transform.rotation) as GameObject;
		b3.transform.parent = transform.parent;
		GameObject b4 = Instantiate (break4, this.transform.position, break4.transform.rotation) as GameObject;
		b4.transform.parent = transform.parent;
		GameObject b5 = Instantiate (break2, this.transform.position, break2.transform.rotation) as GameObject;
		b5.transform.parent = transform.parent;
		GameObject b6 = Instantiate (break4, this.transform.position, break4.transform.rotation) as GameObject;
		b6.transform.parent = transform.parent;
		// Each piece slides 0.5 units in one of six directions (up, down, right, left, up-right,
		// down-left) to z = 1 over 0.2 s, and is removed after one second.
		iTween.MoveTo (b1, new Vector3 (transform.position.x, transform.position.y + 0.5f, 1), 0.2f);
		iTween.MoveTo (b2, new Vector3 (transform.position.x, transform.position.y - 0.5f, 1), 0.2f);
		iTween.MoveTo (b3, new Vector3 (transform.position.x + 0.5f, transform.position.y, 1), 0.2f);
		iTween.MoveTo (b4, new Vector3 (transform.position.x - 0.5f, transform.position.y, 1), 0.2f);
		iTween.MoveTo (b5, new Vector3 (transform.position.x + 0.5f, transform.position.y + 0.5f, 1), 0.2f);
		iTween.MoveTo (b6, new Vector3 (transform.position.x - 0.5f, transform.position.y - 0.5f, 1), 0.2f);
		Destroy (b1, 1);
		Destroy (b2, 1);
		Destroy (b3, 1);
		Destroy (b4, 1);
		Destroy (b5, 1);
		Destroy (b6, 1);
		InsItem ();
		Destroy (this.gameObject);
	}

	private GameObject item;

	void InsItem ()
	{
		if (!item) {
			// ran is 0 to 59: 0 gives item 0, 1–2 item 1, 3–4 item 2, 5–6 item 3, 7–8 item 4 and
			// the rest item 5, so item 5 comes 51 times in 60, or 53 on a box tagged "tnt".
			int ran = Random.Range (0, 60);
			if (ran == 0) {
				item = Instantiate (LoadItem.listOfItem [0], this.transform.position, LoadItem.listOfItem [0].transform.rotation) as GameObject;
				item.transform.parent = transform.parent;
			} else if (ran == 1 || ran == 2) {
				item = Instantiate (LoadItem.listOfItem [1], this.transform.position, LoadItem.listOfItem [1].transform.rotation) as GameObject;
				item.transform.parent = transform.parent;
			} else if (ran == 3 || ran == 4) {
				item = Instantiate (LoadItem.listOfItem [2], this.transform.position, LoadItem.listOfItem [2].transform.rotation) as GameObject;
				item.transform.parent = transform.parent;
			} else if ((ran == 5 || ran == 6) && this.gameObject.tag != "tnt") {
				item = Instantiate (LoadItem.listOfItem [3], this.transform.position, LoadItem.listOfItem [3].transform.rotation) as GameObject;
				item.transform.parent = transform.parent;	
			} else if (ran == 7 || ran == 8) {
				item = Instantiate (LoadItem.listOfItem [4], this.transform.position, LoadItem.listOfItem [4].transform.rotation) as GameObject;
				item.transform.parent = transform.parent;	
			} else {
				item = Instantiate (LoadItem.listOfItem [5], this.transform.position, LoadItem.listOfItem [5].transform.rotation) as GameObject;
				item.transform.parent = transform.parent;	
			} 
		}
	}

	void Update () 
	{
		// The guard keeps the scale from going negative after the last hit; health 60 with health2
		// 30 gives an x scale of 0.5.
		if (health2 >= 0) {
			health_bar.transform.localScale = new Vector3 (health2 / health, 1, 1);
		}
	}
}
