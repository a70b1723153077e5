/*
 * Controls the player object. Update steers it left and right toward the pointer while Fire1 is
 * held, keeps x within ±1.7 and sizes the health bar from the static health. Three timers started
 * in Start fire whichever weapon the static LoaiDan selects, spending stocks kept in PlayerPrefs
 * and dropping back to 1 when the danlua or tenlua stock runs out. Trigger contacts either add to
 * those stocks or take health away: a survivable hit runs scale, which pauses firing and
 * collisions while the sprite flashes, and a lethal one runs Die, which stops Road.speed, plays
 * the effects and starts GameOver. GameOver shows the result panel, stores the best score and
 * hooks OnClick to the two buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Character : MonoBehaviour {


	public GameObject dan1;
	public GameObject health_bar;
	public GameObject dan_lua;
	public GameObject ten_lua1;
	public GameObject ten_lua2;
	public GameObject ten_lua;
	public GameObject bang;
	public GameObject die_eff;
	public GameObject bgOver;
	public GameObject bgChonDan;
	public GameObject musicBg;
	public tk2dTextMesh txtScore;
	public tk2dTextMesh txtBestScore;
	public tk2dButton btnHome;
	public tk2dButton btnReplay;
	/// <summary>
	/// Weapon selector: 1 fires dan1 volleys, 2 fires dan_lua and 3 fires ten_lua pairs. It is
	/// static, so it keeps its value between scenes until Start resets it to 1.
	/// </summary>
	public static int LoaiDan;
	/// <summary>
	/// Static hit points from 0 to 100. Start sets 100, hazards subtract from it, item_mau restores
	/// 100, and Update scales health_bar by health / 100.
	/// </summary>
	public static float health;
	public AudioClip dan1Sound;
	public AudioClip tenLuaSound;
	public AudioClip dieSound;
	public AudioClip colectCoin;
	public AudioClip colectItem;
	public AudioClip btnClick;

	
	/// <summary>
	/// Unit vector from the player toward the pointer on the xy-plane, recomputed each frame while
	/// Fire1 is held.
	/// </summary>
	Vector3 movementDirection;
	/// <summary>
	/// Main camera, found by tag. Every projectile is parented to it, and Die plays the death sound
	/// from its AudioSource.
	/// </summary>
	GameObject cam;
	Ray ray;
	/// <summary>
	/// Filled by Physics.Raycast in Update, where only the bool result is used.
	/// </summary>
	RaycastHit hit;
	static Dictionary <string, int> bk;
	/// <summary>
	/// Firing gate: all three weapon methods spawn only while this is true. scale clears it for the
	/// first 0.8 s of a flash, and Die clears it for good.
	/// </summary>
	bool isCollision = true;
	/// <summary>
	/// Set by the first Die call so that later calls exit at once.
	/// </summary>
	bool isDead;
	

	
	
	/// <summary>
	/// All three timers start 4 s in and run for the whole scene: dan1 every 0.2 s, dan_lua every
	/// 0.01 s and ten_lua every 1 s. Each method checks LoaiDan itself, so only the selected weapon
	/// spawns anything.
	/// </summary>
	void Start () {
		LoaiDan = 1;
		health = 100f;

		InvokeRepeating ("InsDan1", 4f, 0.2f);
		InvokeRepeating ("InsDanLua", 4f, 0.01f);
		InvokeRepeating ("InsTenLua", 4f, 1f);
		movementDirection = Vector3.right;
		cam = GameObject.FindGameObjectWithTag ("MainCamera");

	}

	/// <summary>
	/// Fires one volley when LoaiDan is 1 and isCollision holds. The dan1 preference picks the
	/// count: 2 gives one bullet, 3 two, 4 three, 5 four and 6 five, all 0.5 above the player with
	/// x offsets from -0.25 to +0.15. Any other value, including an unset key that reads 0, plays
	/// the sound but spawns nothing. Example: with 6 and the player at x 0, bullets start at -0.25,
	/// -0.15, -0.05, 0.05 and 0.15.
	/// </summary>
	void InsDan1(){
		if (LoaiDan == 1) {

			if(isCollision){

			GetComponent<AudioSource>().PlayOneShot(dan1Sound);
			
			if(PlayerPrefs.GetInt("dan1") == 2){
				GameObject b  = Instantiate(dan1, new Vector3 (transform.position.x - 0.05f, transform.position.y + 0.5f, 1f), dan1.transform.rotation) as GameObject;
				// Parenting to the camera makes the bullet move with the camera as well as by its
				// own Update.
				b.transform.parent = cam.transform;

			}else if(PlayerPrefs.GetInt("dan1") == 3){
				GameObject b  = Instantiate(dan1, new Vector3 (transform.position.x - 0.15f, transform.position.y +0.5f, transform.position.z), dan1.transform.rotation) as GameObject;
				b.transform.parent = cam.transform;
				GameObject c  = Instantiate(dan1, new Vector3 (transform.position.x + 0.05f, transform.position.y+0.5f, transform.position.z), dan1.transform.rotation) as GameObject;
				c.transform.parent = cam.transform;
			}else if(PlayerPrefs.GetInt("dan1") == 4){
				GameObject b  = Instantiate(dan1, new Vector3 (transform.position.x - 0.15f, transform.position.y +0.5f, transform.position.z), dan1.transform.rotation) as GameObject;
				b.transform.parent = cam.transform;
				GameObject c  = Instantiate(dan1, new Vector3 (transform.position.x - 0.05f, transform.position.y+0.5f, transform.position.z), dan1.transform.rotation) as GameObject;
				c.transform.parent = cam.transform;
				GameObject d  = Instantiate(dan1, new Vector3 (transform.position.x + 0.05f, transform.position.y+0.5f, transform.position.z), dan1.transform.rotation) as GameObject;
				d.transform.parent = cam.transform;
			}else if(PlayerPrefs.GetInt("dan1") == 5){
				GameObject b  = Instantiate(dan1, new Vector3 (transform.position.x - 0.15f, transform.position.y + 0.5f, transform.position.z), dan1.transform.rotation) as GameObject;
				b.transform.parent = cam.transform;
				GameObject c  = Instantiate(dan1, new Vector3 (transform.position.x - 0.25f, transform.position.y +0.5f, transform.position.z), dan1.transform.rotation) as GameObject;
				c.transform.parent = cam.transform;
				GameObject d  = Instantiate(dan1, new Vector3 (transform.position.x + 0.05f, transform.position.y+0.5f, transform.position.z), dan1.transform.rotation) as GameObject;
				d.transform.parent = cam.transform;
				GameObject e  = Instantiate(dan1, new Vector3 (transform.position.x + 0.15f, transform.position.y+0.5f, transform.position.z), dan1.transform.rotation) as GameObject;
				e.transform.parent = cam.transform;
			}else if(PlayerPrefs.GetInt("dan1") == 6){
				GameObject b  = Instantiate(dan1, new Vector3 (transform.position.x - 0.15f, transform.position.y + 0.5f, transform.position.z), dan1.transform.rotation) as GameObject;
				b.transform.parent = cam.transform;
				GameObject c  = Instantiate(dan1, new Vector3 (transform.position.x - 0.25f, transform.position.y +0.5f, transform.position.z), dan1.transform.rotation) as GameObject;
				c.transform.parent = cam.transform;
				GameObject d  = Instantiate(dan1, new Vector3 (transform.position.x + 0.05f, transform.position.y+0.5f, transform.position.z), dan1.transform.rotation) as GameObject;
				d.transform.parent = cam.transform;
				GameObject e  = Instantiate(dan1, new Vector3 (transform.position.x + 0.15f, transform.position.y+0.5f, transform.position.z), dan1.transform.rotation) as GameObject;
				e.transform.parent = cam.transform;
				GameObject f  = Instantiate(dan1, new Vector3 (transform.position.x - 0.05f, transform.position.y+0.5f, transform.position.z), dan1.transform.rotation) as GameObject;
				f.transform.parent = cam.transform;
			}
		}
		}
	}

	/// <summary>
	/// With LoaiDan 2, a positive danlua stock and isCollision true, each tick spawns one dan_lua
	/// 0.7 above the player and spends one unit, so an item_danlua pickup of 100 covers 100 ticks.
	/// While isCollision is false the stock is left as it is. LoaiDan returns to 1 right after the
	/// stock reaches zero, or on the next tick that finds it at zero.
	/// </summary>
	void InsDanLua(){
		if (LoaiDan == 2) {

			if(PlayerPrefs.GetInt("danlua") > 0){
				if(isCollision){
					GameObject b  = Instantiate(dan_lua, new Vector3 (transform.position.x -0.05f , transform.position.y + 0.7f, 1f), dan_lua.transform.rotation) as GameObject;
					b.transform.parent = cam.transform;
					PlayerPrefs.SetInt("danlua",PlayerPrefs.GetInt("danlua") -1);
					if(PlayerPrefs.GetInt("danlua") ==0){
						LoaiDan = 1;
					}
				}
			}

			else if(PlayerPrefs.GetInt("danlua") == 0){

				LoaiDan = 1;

				
			}
		
		}
		
	}

	/// <summary>
	/// Once a second, fires a pair of ten_lua from the ten_lua1 and ten_lua2 anchor positions. This
	/// needs Range.listOfEnemy to have an entry, LoaiDan to be 3, a positive tenlua stock and
	/// isCollision. When the list is empty, nothing fires, but an empty stock still switches
	/// LoaiDan back to 1 through the outer else.
	/// </summary>
	void InsTenLua(){
		if (Range.listOfEnemy.Count > 0) {
			if (LoaiDan == 3) {
			
			 if (PlayerPrefs.GetInt("tenlua") > 0) {
				if(isCollision){
						GameObject b  = Instantiate(ten_lua, ten_lua1.transform.position, ten_lua.transform.rotation) as GameObject;
						b.transform.parent = cam.transform;
						GameObject c  = Instantiate(ten_lua, ten_lua2.transform.position, ten_lua.transform.rotation) as GameObject;
						c.transform.parent = cam.transform;

						// Spreads the pair 0.3 left and 0.3 right over 0.5 s, matching the delay
						// before the launch sound.
						iTween.MoveTo(b,iTween.Hash("position", new Vector3(b.transform.position.x - 0.3f, b.transform.position.y, b.transform.position.z),"time", 0.5f, "easetype", "linear")); 
						iTween.MoveTo(c,iTween.Hash("position", new Vector3(c.transform.position.x + 0.3f, c.transform.position.y, c.transform.position.z),"time", 0.5f, "easetype", "linear")); 


						// Each pickup adds 10, so the stock goes 10, 8, 6, 4, 2, 0 over five
						// launches, and the check below then restores LoaiDan 1.
						PlayerPrefs.SetInt("tenlua",PlayerPrefs.GetInt("tenlua") -2);
						if(PlayerPrefs.GetInt("tenlua") ==0){
							LoaiDan = 1;
						}
							StartCoroutine(TenLuaSound());
					}
				}else if(PlayerPrefs.GetInt("tenlua") == 0){
				LoaiDan = 1;
			}
			
		}
				
	}
		else if (LoaiDan == 3 && PlayerPrefs.GetInt("tenlua") == 0) {
			LoaiDan = 1;
		}
	
				
			
			
		
		
		}
		
				/// <summary>
				/// Waits 0.5 s, the length of the spread tween, before playing the launch sound.
				/// </summary>
				IEnumerator TenLuaSound(){
		yield return new WaitForSeconds(0.5f);
		GetComponent<AudioSource>().PlayOneShot(tenLuaSound);
	}
	

	/// <summary>
	/// Reaction to a survivable hit. The collider and isCollision are turned off first, so further
	/// contacts are ignored and firing stops. The body then pulses in scale (×1.7 then back, ×1.4
	/// then back, ×1.1 then back) while child 0's sprite switches between alpha 100 and 255 every
	/// 0.05 to 0.1 s. Each scale target is computed from localScale at the time of the call.
	/// isCollision comes back after 0.8 s and the collider after 1.8 s.
	/// </summary>
	IEnumerator scale(){

		GameObject pl = transform.GetChild(0).gameObject;
		
		GetComponent<BoxCollider2D>().enabled = false;
		isCollision = false;
		
		iTween.ScaleTo (gameObject,iTween.Hash("scale", new Vector3(transform.localScale.x  * 1.7f, transform.localScale.y * 1.7f, transform.localScale.z),"time", 0.2f, "easetype", "linear"));
		
		// Alpha 100 out of 255 is the faded half of the blink. Child 0 holds the SpriteRenderer
		// and is also the part Update tilts.
		pl.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 100);
		yield return new WaitForSeconds(0.1f);
		pl.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
		yield return new WaitForSeconds(0.1f);
		pl.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 100);
		
		iTween.ScaleTo (gameObject,iTween.Hash("scale", new Vector3(transform.localScale.x  / 1.7f, transform.localScale.y / 1.7f, transform.localScale.z),"time", 0.2f, "easetype", "linear"));
		yield return new WaitForSeconds(0.1f);
		pl.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
		yield return new WaitForSeconds(0.1f);
		pl.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 100);
		
		iTween.ScaleTo (gameObject,iTween.Hash("scale", new Vector3(transform.localScale.x  * 1.4f, transform.localScale.y * 1.4f, transform.localScale.z),"time", 0.15f, "easetype", "linear"));
		yield return new WaitForSeconds(0.1f);
		pl.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
		yield return new WaitForSeconds(0.05f);
		
		iTween.ScaleTo (gameObject,iTween.Hash("scale", new Vector3(transform.localScale.x  / 1.4f, transform.localScale.y / 1.4f, transform.localScale.z),"time", 0.15f, "easetype", "linear"));
		yield return new WaitForSeconds(0.05f);
		pl.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 100);
		yield return new WaitForSeconds(0.1f);
		pl.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
		
		
		
		iTween.ScaleTo (gameObject,iTween.Hash("scale", new Vector3(transform.localScale.x  * 1.1f, transform.localScale.y * 1.1f, transform.localScale.z),"time", 0.1f, "easetype", "linear"));
		yield return new WaitForSeconds(0.1f);
		pl.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 100);
		
		iTween.ScaleTo (gameObject,iTween.Hash("scale", new Vector3(transform.localScale.x  / 1.1f, transform.localScale.y / 1.1f, transform.localScale.z),"time", 0.1f, "easetype", "linear"));
		// Firing resumes here, 0.8 s in, while the collider stays off until the final line.
		isCollision = true;
		yield return new WaitForSeconds(0.1f);
		pl.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
		yield return new WaitForSeconds(0.1f);
		pl.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 100);
		
		
		yield return new WaitForSeconds(0.1f);
		pl.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
		yield return new WaitForSeconds(0.1f);
		pl.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 100);
		
		
		yield return new WaitForSeconds(0.1f);
		pl.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
		yield return new WaitForSeconds(0.1f);
		pl.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 100);
		
		
		yield return new WaitForSeconds(0.1f);
		pl.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
		yield return new WaitForSeconds(0.1f);
		pl.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 100);
		
		
		yield return new WaitForSeconds(0.1f);
		pl.transform.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
		yield return new WaitForSeconds(0.1f);
		
		GetComponent<BoxCollider2D>().enabled = true;
		
	}	
	

	IEnumerator Die(){
		// A hazard touched while dying, with the collider still on, must not start a second death.
		if (isDead) yield break;
		isDead = true;
		// Stops the road before the death effects so the scene freezes under them.
		Road.speed = 0;
		// The player grows ×1.8 over 0.3 s, and the wait below lets that finish before the bang
		// appears.
		iTween.ScaleTo (gameObject,iTween.Hash("scale", new Vector3(transform.localScale.x   * 1.8f, transform.localScale.y * 1.8f, transform.localScale.z),"time", 0.3f, "easetype", "linear"));
		yield return new WaitForSeconds(0.3f);
		GameObject bg  = Instantiate(bang, transform.position, bang.transform.rotation) as GameObject;
		bg.transform.parent = transform.parent;
		// The bang is drawn at twice its size and removed after 0.5 s.
		bg.transform.localScale = new Vector3(2f,2f,1f);
		Destroy(bg,0.5f);
		cam.GetComponent<AudioSource>().PlayOneShot(dieSound);
		GameObject dieEff  = Instantiate(die_eff, transform.position, die_eff.transform.rotation) as GameObject;
		dieEff.transform.parent = transform.parent;
		
		
		
		// With int arguments, Random.Range returns a whole number from 7 to 19, so each piece
		// travels that far. Children 0 to 3 fly off diagonally; children 4 and 5 move vertically
		// with a 1-unit x shift. Example: rand 10 sends child 0 by (+10, +10) and child 4 by (-1,
		// -10), with z set to 1 for all.
		float rand = Random.Range(7, 20);
		iTween.MoveTo(dieEff.transform.GetChild(0).gameObject,iTween.Hash("position", new Vector3( dieEff.transform.GetChild(0).position.x + rand, dieEff.transform.GetChild(0).position.y + rand, 1),"time", 1, "easetype", "linear")); 
		iTween.MoveTo(dieEff.transform.GetChild(1).gameObject,iTween.Hash("position", new Vector3( dieEff.transform.GetChild(1).position.x - rand, dieEff.transform.GetChild(1).position.y - rand, 1),"time", 1, "easetype", "linear")); 
		iTween.MoveTo(dieEff.transform.GetChild(2).gameObject,iTween.Hash("position", new Vector3( dieEff.transform.GetChild(2).position.x - rand, dieEff.transform.GetChild(2).position.y + rand , 1),"time", 1, "easetype", "linear")); 
		iTween.MoveTo(dieEff.transform.GetChild(3).gameObject,iTween.Hash("position", new Vector3( dieEff.transform.GetChild(3).position.x + rand, dieEff.transform.GetChild(3).position.y - rand, 1),"time", 1, "easetype", "linear"));
		iTween.MoveTo(dieEff.transform.GetChild(4).gameObject,iTween.Hash("position", new Vector3( dieEff.transform.GetChild(4).position.x - 1f, dieEff.transform.GetChild(4).position.y - rand, 1),"time", 1, "easetype", "linear")); 
		iTween.MoveTo(dieEff.transform.GetChild(5).gameObject,iTween.Hash("position", new Vector3( dieEff.transform.GetChild(5).position.x + 1f, dieEff.transform.GetChild(5).position.y + rand, 1),"time", 1, "easetype", "linear")); 
		
		// From here on nothing fires, the collider is off and children 0 to 2 are hidden, leaving
		// only the effects on screen. The music is muted while GameOver counts down its 2 s.
		isCollision = false;
		StartCoroutine(GameOver());
		GetComponent<BoxCollider2D>().enabled = false;
		transform.GetChild(0).gameObject.SetActive(false);
		transform.GetChild(1).gameObject.SetActive(false);
		transform.GetChild(2).gameObject.SetActive(false);
		bgChonDan.SetActive(false);
		musicBg.GetComponent<AudioSource>().volume = 0f;



	}

	/// <summary>
	/// Two seconds after Die, shows bgOver and stores GamePlay.score as bestscore when it is
	/// higher, then writes both numbers to the labels. The best score is read back from
	/// PlayerPrefs, so a new record shows in both labels. Example: score 35 with a stored best of
	/// 20 sets bestscore to 35, and both labels read 35.
	/// </summary>
	IEnumerator GameOver(){

		yield return new WaitForSeconds(2f);
		bgOver.SetActive (true);

		// Die runs once per scene, so the handlers are added once.
		btnHome.ButtonDownEvent += OnClick;
		btnReplay.ButtonDownEvent += OnClick;
		if (GamePlay.score > PlayerPrefs.GetInt ("bestscore")) {
			PlayerPrefs.SetInt("bestscore", GamePlay.score);
		}

		txtScore.text = GamePlay.score.ToString();
		txtBestScore.text = PlayerPrefs.GetInt ("bestscore").ToString();

		
	}

	/// <summary>
	/// Both buttons share this handler and are told apart by their GameObject name; any other name
	/// does nothing. Each case plays the click sound and passes a scene name, 1, 1 and gray to
	/// AutoFade.LoadLevel.
	/// </summary>
	void OnClick(tk2dButton bt){

		switch(bt.name){
		case "BtnHome":
			GetComponent<AudioSource>().PlayOneShot(btnClick);
			AutoFade.LoadLevel("Menu",1,1, Color.gray);
			break;
			
		case "BtnReplay":
			GetComponent<AudioSource>().PlayOneShot(btnClick);
			AutoFade.LoadLevel("GamePlay",1,1, Color.gray);
			break;
			
		}
	}
	
	/// <summary>
	/// Each tag test is a separate if, so one contact is checked against every case. Pickups
	/// destroy the item and either add to a PlayerPrefs stock (bom +1, danlua +100, khien +1,
	/// tenlua +10) or reset health to 100. A coin only plays a sound here; Coin's own trigger does
	/// the counting and removal.
	/// </summary>
	void OnTriggerEnter2D( Collider2D coll){
		if (coll.gameObject.tag == "item_bom") {
			GetComponent<AudioSource>().PlayOneShot(colectItem);
			Destroy(coll.gameObject);
			PlayerPrefs.SetInt("bom", PlayerPrefs.GetInt ("bom") + 1);
		}

		if (coll.gameObject.tag == "item_danlua") {
			GetComponent<AudioSource>().PlayOneShot(colectItem);
			Destroy(coll.gameObject);
			PlayerPrefs.SetInt("danlua", PlayerPrefs.GetInt ("danlua") + 100);
		}
		
		if (coll.gameObject.tag == "item_khien") {
			GetComponent<AudioSource>().PlayOneShot(colectItem);
			Destroy(coll.gameObject);
			PlayerPrefs.SetInt("khien", PlayerPrefs.GetInt ("khien") + 1);
		}
		
		if (coll.gameObject.tag == "item_mau") {
			GetComponent<AudioSource>().PlayOneShot(colectItem);
			Destroy(coll.gameObject);
			health = 100;
		}
		
		if (coll.gameObject.tag == "item_tenlua") {
				GetComponent<AudioSource>().PlayOneShot(colectItem);
				Destroy(coll.gameObject);
			PlayerPrefs.SetInt("tenlua", PlayerPrefs.GetInt ("tenlua") + 10);

		}
		
		if (coll.gameObject.tag == "coin") {
			GetComponent<AudioSource>().PlayOneShot(colectCoin);
		}
		
		// Hazards subtract fixed damage while health is strictly above it and kill otherwise: car
		// 90, zombie 40, woodbox 20, and tnt always kills. Example: from 100, a zombie leaves 60
		// and a second one leaves 20; a third finds 20 ≤ 40 and starts Die, and health is set to
		// 0. Health of exactly 40 against a zombie also dies.
		if (coll.gameObject.tag == "car") {
			Handheld.Vibrate();
			if(health > 90){
			health -= 90;
			StartCoroutine(scale());
			}else{
				StartCoroutine(Die());
				health = 0;
			}
			
		}
		
		if (coll.gameObject.tag == "zombie") {
			Handheld.Vibrate();
			if(health > 40){
				health -= 40;
				StartCoroutine(scale());
			}else{
				StartCoroutine(Die());
				health = 0;
			}
			
		}
		
		if (coll.gameObject.tag == "tnt") {
			Handheld.Vibrate();
			StartCoroutine(Die());
			health = 0;
		}
		if(coll.gameObject.tag == "woodbox"){
			Handheld.Vibrate();
			if(health > 20){
				StartCoroutine(scale());
				health -= 20;
			}else{
				StartCoroutine(Die());
				health = 0;
			}
		}

		
	}
	/// <summary>
	/// The effect volume follows the volumeeffect preference every frame.
	/// </summary>
	void Update () {
		GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("volumeeffect");
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		// Steering happens only when the pointer ray hits no 3D collider, so pressing over such
		// objects leaves the player still.
		if (!Physics.Raycast (ray, out hit)) {
			Vector3 pos = transform.position;
			
			
			if (Input.GetButton("Fire1")) {
				
				//Tinh huong di chuyen cua nhan vat					
				Vector3 huongDi = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				
				// A ±0.1 dead zone around the player x: a pointer more than 0.1 to the left tilts
				// child 0 by +10°, more than 0.1 to the right by -10°, otherwise it stays level.
				// While Time.timeScale is 0 it always stays level.
				if (huongDi.x + 0.1f < pos.x && Time.timeScale != 0) {
					transform.GetChild(0).transform.rotation = Quaternion.Euler(new Vector3(0, 0, 10));
				} else if (huongDi.x - 0.1f > pos.x && Time.timeScale != 0) {
					transform.GetChild(0).transform.rotation = Quaternion.Euler(new Vector3(0, 0, -10));
				}else{
					transform.GetChild(0).transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
				}


				movementDirection = huongDi - pos;
				// z is zeroed before Normalize so a difference in depth does not shrink the xy
				// direction.
				movementDirection.z = 0;
				movementDirection.Normalize ();			
				
				
				// Tinh vi tri moi cua nhan vat 
				
				
				Vector3 posMoi = movementDirection * 3f + pos;								
				// Only x changes. Lerp with t = deltaTime moves 3 × dir.x × deltaTime per frame,
				// for example at most 0.05 units at 60 fps when the pointer is level with the
				// player, however far away it is. A zero deltaTime means no movement.
				transform.position = Vector3.Lerp (pos, new Vector3 (posMoi.x,pos.y,pos.z), Time.deltaTime);
				
				
			}
			else{
				transform.GetChild(0).transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
			}
		}

		//xu ly vach gioi han nhan vat di chuyen

		if (transform.position.x < -1.7f) {
			transform.position = new Vector3(-1.7f, -2, 1);

		} 
		if (transform.position.x > 1.7) {
			transform.position = new Vector3(1.7f, -2, 1);
		}


		//xu ly health_bar
		

		if (health >= 0) {
			// Health stays between 0 and 100, so the bar's x scale stays between 0 and 1.
			health_bar.transform.localScale = new Vector3 (health / 100, 1f, 1f);
		}

	}

}
