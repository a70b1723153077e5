/*
 * Zombie enemy that moves every frame by its two speeds and loses health to the same collision
 * tags as the wood box. Bullets subtract 10 and call Die once health2 reaches zero or less, other
 * listed tags call Die at once, and a missile hit destroys it directly.
 */
using UnityEngine;

public class Zombie : MonoBehaviour 
{
	public float health;// máu
	public float speed_up_down;// tốc độ di chuyển lên hoặc xuống
	public float speed_left_right;// tốc độ di chuyển trái phải
	public GameObject health_bar;//thanh bar máu
	public GameObject bg_health;//nên thanh bar
	public GameObject bang;
	public GameObject coin;
	public AudioClip dieSound;
	private float health2;
	private bool isDead;

	void Start () 
	{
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
		if (coll.gameObject.tag == "dan1") // đạn
		{
			bg_health.SetActive (true);
			health2 -= 10;
			// Here zero counts as dead, so 30 health takes exactly three hits.
			if (health2 <= 0) {
				Die ();
			}
		}

		if (coll.gameObject.tag == "danlua") // đạn lửa
		{
			bg_health.SetActive (true);
			this.gameObject.GetComponent <SpriteRenderer> ().color = new Color32(255,170,170,255);
			health2 -= 10;
			if (health2 <= 0) {
				Die ();
			}
		}

		if(coll.gameObject.tag == "tenlua") // item tên lửa
		{
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent <AudioSource> ().PlayOneShot (dieSound);
			// random lên xem có rơi ra đồ không
			int ran = Random.Range (0, 2);
			if (ran == 0) 
			{
				GameObject item = Instantiate (LoadItem.listOfItem [5], this.transform.position, LoadItem.listOfItem [5].transform.rotation) as GameObject;
				item.transform.parent = transform.parent;
			}
			Destroy (this.gameObject);
			Range.listOfEnemy.Remove (this.gameObject);
		}
		if(coll.gameObject.tag == "maybay" || coll.gameObject.tag == "khien" || coll.gameObject.tag == "range_tenlua")
		{
			Die ();
		}
		if (coll.gameObject.tag == "player")
		{	
			Die ();
		}
	}

	void Die ()
	{
		// Two hits in one frame both reach here before the deferred Destroy.
		if (isDead) return;
		isDead = true;
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent <AudioSource> ().PlayOneShot (dieSound);
		Range.listOfEnemy.Remove (this.gameObject);
		// Only one value in six drops item 5.
		int ran = Random.Range (0, 6);
		if (ran == 0) 
		{
			GameObject item = Instantiate (LoadItem.listOfItem [5], this.transform.position, LoadItem.listOfItem [5].transform.rotation) as GameObject;
			item.transform.parent = transform.parent;
		}
		// The explosion is parented to the zombie's parent so it survives the Destroy below for
		// its 0.7 s.
		GameObject b = Instantiate (bang, transform.position, bang.transform.rotation) as GameObject;
		b.transform.parent = this.gameObject.transform.parent;
		Destroy (b, 0.7f);
		Destroy (this.gameObject);
	}

	void Update () 
	{
		if (health2 >= 0) {
			health_bar.transform.localScale = new Vector3(health2/health,1,1);
		} // cập nhật thanh máu

		// Movement is scaled by Time.deltaTime to stay frame-rate independent and uses local axes;
		// a negative speed moves up or left instead.
		transform.Translate (Vector3.down * speed_up_down * Time.deltaTime);
		transform.Translate (Vector3.right * speed_left_right * Time.deltaTime);
	}
}
