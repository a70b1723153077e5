// Stand-ins for two outside services: AutoFade (a community scene-fade script; draws nothing, loads the
// level after the fade-out time) and MyAdvertisement (the advert service: shows no advert).
using System.Collections;
using UnityEngine;

public class AutoFade : MonoBehaviour
{
	public static void LoadLevel(string level, float fadeOutTime, float fadeInTime, Color color)
	{
		new GameObject("AutoFade").AddComponent<AutoFade>().StartCoroutine(Fade(level, fadeOutTime));
	}

	static IEnumerator Fade(string level, float fadeOutTime)
	{
		yield return new WaitForSeconds(fadeOutTime);
		Application.LoadLevel(level);
	}
}

public class MyAdvertisement
{
	public static void ExitGame()
	{
		Application.Quit();
	}
}
