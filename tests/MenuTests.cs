/*
 * Drives the Menu scene through Play and checks what the player sees and what gets saved. Each
 * test starts a fresh menu with chosen saved values, then issues clicks, slides, keys and waits.
 * It then checks slider values, panel positions, saved preferences, the scene the host switched to
 * and the quit flag. The first test also reads the request lines that Play's loopback listener
 * collected from the menu's leaderboard post. All tests share one static world, so each begins
 * with Play.Start.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// The expected query has the machine name put in at {0} and ends in a space. An empty name is
	/// sent as "Player", and name and email are percent-encoded, so "Tom &amp; Jerry" becomes
	/// "Tom%20%26%20Jerry".
	/// </summary>
	[Theory]
	[InlineData("", "", "name=Player&mark={0}&email= ")]
	[InlineData("Tom & Jerry", "t+j=1@mail.example", "name=Tom%20%26%20Jerry&mark={0}&email=t%2Bj%3D1%40mail.example ")]
	public void OpeningPlaysMusicOnceSetsSlidersPulsesLogoAndPostsBestScore(string name, string email, string query)
	{
		Play.Start("Menu", ("volumemusic", 0.3f), ("volumeeffect", 0.6f), ("bestscore", 42), ("name", name), ("email", email));
		Play.Do("wait 0.5");
		Assert.Single(Play.Tagged("bg_music_menu"));
		Assert.Equal(0.3f, GameObject.Find("Slider_Music").GetComponent<Slider>().value);
		Assert.Equal(0.6f, GameObject.Find("Slider_Effect").GetComponent<Slider>().value);
		// The logo must already have grown past 1.2 within half a second.
		Assert.True(GameObject.Find("logo").transform.localScale.x > 1.2f);
		// Earlier tests' menus post too, with a best score of 0.
		string request = null;
		// This tries at most 100 times and sleeps 50 ms only when the queue is empty, so it gives
		// up after about 5 s. It skips lines from earlier tests until one carries score=42.
		for (int i = 0; i < 100 && (request == null || !request.Contains("score=42")); i++) {
			Thread.Sleep(Play.Requests.TryDequeue(out request) ? 0 : 50);
		}
		// If the loop ran out, request is null or a different line and this fails.
		Assert.Contains("/sc/score.jsp?partner_id=1&game_id=433&score=42&" + string.Format(query, Environment.MachineName), request);
	}

	[Theory]
	[InlineData("Btn_De", 1)]
	[InlineData("Btn_Bt", 2)]
	[InlineData("Btn_Kho", 3)]
	public void PlayShowsModesAndEachSavesItsModeThenFadesToGamePlay(string button, int mode)
	{
		Play.Start("Menu");
		// The mode panel is open here, so the Shop click must be ignored and bgShop stays at x -5.
		Play.Do("click Btn_Play", "click Btn_Shop", "wait 0.6");
		Assert.Equal(-0.5f, Play.At("bgMode").y, 3);
		Assert.Equal(-5f, Play.At("bgShop").x, 3);
		// The mode is saved within 0.9 s but the scene is still Menu. The switch to GamePlay comes
		// between 0.9 and 1.1 s after the click.
		Play.Do("click " + button, "wait 0.9");
		Assert.Equal(mode, Play.Pref("mode"));
		Assert.Equal("Menu", Host.scene);
		Play.Do("wait 0.2");
		Assert.Equal("GamePlay", Host.scene);
	}

	[Fact]
	public void SettingsPanelSavesVolumesAppliesEffectVolumeAndGoesBack()
	{
		Play.Start("Menu");
		Play.Do("click Btn_Setting", "wait 0.6");
		Assert.Equal(-0.5f, Play.At("bgSetting").y, 3);
		Play.Do("slide music 0.4", "slide sound 0.7", "wait 0.1");
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("volumemusic"));
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("volumeeffect"));
		// The effect volume is applied at once to the AudioSource on the Menu object, as well as
		// saved.
		Assert.Equal(0.7f, GameObject.Find("Menu").GetComponent<AudioSource>().volume);
		Play.Do("click Btn_Ok_Setting", "wait 0.6");
		Assert.Equal(7f, Play.At("bgSetting").y, 3);
		// The Shop click is accepted once Ok has closed the settings panel, which shows the main
		// buttons are usable again.
		Play.Do("click Btn_Shop", "wait 0.6");
		Assert.Equal(0f, Play.At("bgShop").x, 3);
	}

	[Fact]
	public void ShopPanelSlidesInLocksMainButtonsAndSlidesOut()
	{
		Play.Start("Menu");
		// While the shop is open, the Settings click is ignored and bgSetting stays at its hidden
		// y of 7.
		Play.Do("click Btn_Shop", "click Btn_Setting", "wait 0.6");
		Assert.Equal(0f, Play.At("bgShop").x, 3);
		Assert.Equal(7f, Play.At("bgSetting").y, 3);
		Play.Do("click Btn_Ok_Shop", "wait 0.6");
		Assert.Equal(-5f, Play.At("bgShop").x, 3);
	}

	[Fact]
	public void HighScoreButtonFadesToHighScore()
	{
		Play.Start("Menu");
		Play.Do("click Btn_Score", "wait 1.1");
		Assert.Equal("HighScore", Host.scene);
	}

	[Theory]
	[InlineData("click Btn_Quit")]
	[InlineData("key Escape")]
	public void QuitButtonAndEscapeQuit(string command)
	{
		Play.Start("Menu");
		// Play.Do fails unless the command's result is an empty string.
		Play.Do(command);
		Assert.True(Host.quit);
	}
}
