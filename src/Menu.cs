/*
 * Runs the main menu. Awake ensures a background-music object exists and loads the saved volumes
 * into the sliders. Start routes every button to one OnClick handler, starts a looping punch-scale
 * on the logo and sends the saved best score to a remote leaderboard. OnClick dispatches on the
 * button's GameObject name: it slides panels in or out with iTween, toggles the main buttons,
 * stores the chosen mode and loads scenes through AutoFade. Volumes live only in PlayerPrefs; the
 * slider handlers write them and Update reads the effect volume every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class Menu : MonoBehaviour
{
    public tk2dButton btnPlay, btnScore, btnSetting, btnOkSetting, btnShop, btnOkShop, btnEasy, btnNormal, btnHard, btnQuit;
    public GameObject bgSetting, bgShop, logo, bgMode,music;
    public Slider sliderSound, sliderMusic;
    public AudioClip btnClickSound;
    // Use this for initialization
    void Start()
    {
        btnPlay.ButtonDownEvent += OnClick;
        btnScore.ButtonDownEvent += OnClick;
        btnSetting.ButtonDownEvent += OnClick;
        btnOkSetting.ButtonDownEvent += OnClick;
        btnShop.ButtonDownEvent += OnClick;
        btnOkShop.ButtonDownEvent += OnClick;
        btnEasy.ButtonDownEvent += OnClick;
        btnNormal.ButtonDownEvent += OnClick;
        btnHard.ButtonDownEvent += OnClick;
        btnQuit.ButtonDownEvent += OnClick;

        
        iTween.PunchScale(logo, iTween.Hash("amount", new Vector3(0.3f, 0.3f, 1), "time", 1, "easetype", "linear", "looptype", "loop"));
        UpHightScore();
    }

    void Awake()
    {
		// The music prefab is instantiated only when no object tagged bg_music_menu is already
		// present.
		if(!GameObject.FindGameObjectWithTag("bg_music_menu"))
		{
			Instantiate(music);
		}
		// GetFloat returns 0 for a key never saved, so on first launch both sliders start at zero.
		sliderMusic.value = PlayerPrefs.GetFloat ("volumemusic");
		sliderSound.value = PlayerPrefs.GetFloat ("volumeeffect");

    }

    /// <summary>
    /// The request is sent and awaited, but its response is not inspected.
    /// </summary>
    IEnumerator PostHightScore(string _url)
    {
        WWW hs_get = new WWW(_url);
        yield return hs_get;
    }

    void UpHightScore(){
		string hs_post_url="";
        string email=cls_public.getEmail();
        string name=cls_public.getName();
        // An empty or null name is sent as "Player".
        if (string.IsNullOrEmpty(name))
        {
            name = "Player";
        }
		string formatUrl = "http://leaderboard.example:8089/sc/score.jsp?partner_id=1&game_id=433&score={0}&name={1}&mark={2}&email={3}";
        // EscapeDataString percent-encodes the name and email so spaces or "&" cannot split the
        // query. The device identifier is inserted as is.
        hs_post_url = string.Format(formatUrl, PlayerPrefs.GetInt("bestscore"), System.Uri.EscapeDataString(name), SystemInfo.deviceUniqueIdentifier, System.Uri.EscapeDataString(email));
        StartCoroutine(PostHightScore(hs_post_url));
        
    }
    void OnClick(tk2dButton bt)
    {
        // Matching is on scene object names with no default branch, so a renamed button silently
        // does nothing.
        switch (bt.name)
        {
            // The four main buttons are disabled while the mode panel is shown. Every mode button
            // loads GamePlay, so this case never re-enables them.
            case "Btn_Play":
			GetComponent<AudioSource>().PlayOneShot(btnClickSound);
			btnPlay.enabled=false;
			btnScore.enabled=false;
			btnSetting.enabled = false;	
			btnShop.enabled=false;
			iTween.MoveTo(bgMode,new Vector3(0f,-0.5f,0f),0.5f);
                break;
            case "Btn_Score":
			GetComponent<AudioSource>().PlayOneShot(btnClickSound);
			AutoFade.LoadLevel("HighScore",1,1,Color.gray);
                break;
            case "Btn_Setting":
			GetComponent<AudioSource>().PlayOneShot(btnClickSound);
			iTween.MoveTo(bgSetting, new Vector3(0f, -0.5f, 0f), 0.5f);
			btnPlay.enabled=false;
			btnScore.enabled=false;
			btnSetting.enabled = false;	
			btnShop.enabled=false;

                break;
            case "Btn_Ok_Setting":
			GetComponent<AudioSource>().PlayOneShot(btnClickSound);
			// Moving to y 7 takes the settings panel back off-screen. The buttons that Btn_Setting
			// disabled are re-enabled.
			iTween.MoveTo(bgSetting, new Vector3(0f, 7, 0f), 0.5f);
		    btnPlay.enabled=true;
			btnScore.enabled=true;
			btnSetting.enabled = true;	
			btnShop.enabled=true;
                break;
            case "Btn_Shop":
			GetComponent<AudioSource>().PlayOneShot(btnClickSound);
			// The shop panel slides only along x, to 0, and keeps its current y and z. Btn_Ok_Shop
			// sends it back to x -5.
			iTween.MoveTo(bgShop, new Vector3(0f, bgShop.transform.position.y, bgShop.transform.position.z), 0.5f);
			btnPlay.enabled=false;
			btnScore.enabled=false;
			btnSetting.enabled = false;	
			btnShop.enabled=false;
                break;
            case "Btn_Quit":
                   // This is the only case that plays no click sound.
                   MyAdvertisement.ExitGame();
                break;
            case "Btn_Ok_Shop":
			GetComponent<AudioSource>().PlayOneShot(btnClickSound);
			iTween.MoveTo(bgShop, new Vector3(-5.0f, bgShop.transform.position.y, bgShop.transform.position.z), 0.5f);
			btnPlay.enabled=true;
			btnScore.enabled=true;
			btnSetting.enabled = true;	
			btnShop.enabled=true;
                break;
            case "Btn_De":
			// The three mode buttons differ only in the value stored under "mode": 1, 2 or 3.
			PlayerPrefs.SetInt("mode",1);
			GetComponent<AudioSource>().PlayOneShot(btnClickSound);
			AutoFade.LoadLevel("GamePlay",1,1,Color.gray);
                break;
            case "Btn_Bt":
			PlayerPrefs.SetInt("mode",2);
			GetComponent<AudioSource>().PlayOneShot(btnClickSound);
			AutoFade.LoadLevel("GamePlay",1,1,Color.gray);
                break;
            case "Btn_Kho":
			PlayerPrefs.SetInt("mode",3);
			GetComponent<AudioSource>().PlayOneShot(btnClickSound);
			AutoFade.LoadLevel("GamePlay",1,1,Color.gray);
                break;
        }
    }
    public void ChangeVolumeMusic()
    {
		// These handlers only persist the slider value. Nothing here applies the music volume to a
		// playing source.
		PlayerPrefs.SetFloat("volumemusic",sliderMusic.value);
    }
    public void ChangeVolumeEffect()
    {
		PlayerPrefs.SetFloat("volumeeffect",sliderSound.value);
    }
    // Update is called once per frame
    void Update()
    {  
		// Reading the setting every frame makes effect-slider changes take effect at once on this
		// AudioSource.
		GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat ("volumeeffect");
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MyAdvertisement.ExitGame();
        }
    }
}
