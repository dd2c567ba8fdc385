using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[AddComponentMenu("Scenes/Pregame Logos")]
public class SceneLogos : MonoBehaviour
{
	public GUITexture logoPartner;
	public GUITexture logoFlashbang;
	/// <summary>
	/// Runs the logo sequence once: fade the partner logo, optionally fade and hide the Flashbang
	/// logo, then hand off to login.
	/// </summary>
	public IEnumerator Start()
	{
		yield return new WaitForSeconds(1.5f);

		{
			// Alpha starts at 0.5 and falls 0.8 per second, so each fade takes about 0.625 s.
			float i = 0.5f;
			while ( i > 0 )
			{
				i -= Time.deltaTime * 0.8f;
				Color partnerColor = logoPartner.color;
				partnerColor.a = i;
				logoPartner.color = partnerColor;
				yield return null;
			}
		}

		if ( fadeFlashbangLogo )
		{
			yield return new WaitForSeconds(1.5f);

			{
				float j = 0.5f;
				while ( j > 0 )
				{
					j -= Time.deltaTime * 0.8f;
					Color flashbangColor = logoFlashbang.color;
					flashbangColor.a = j;
					logoFlashbang.color = flashbangColor;
					yield return null;
				}
			}

			logoFlashbang.enabled = false;
		}
		yield return new WaitForSeconds(1);
		// On Shutoku web builds, login only proceeds if the page URL contains an entry of
		// validUrls; otherwise the coroutine ends here.
		if ( Evvivan.instance.isWebPlayer && Global.use.build == EnumBuildTarget.Shutoku )
		{
			bool foundcorrecturl = false;
			foreach ( string url in validUrls )
			{
				if ( Application.absoluteURL.Contains(url) )
				{
					foundcorrecturl = true;
				}
			}
			if ( !foundcorrecturl )
			{
				yield break;
			}
		}
		Global.instance.FlowLogin(false);
	}

	public bool fadeFlashbangLogo = false;
	public void OnGUI()
	{
		// Only show == 1 draws anything; the default 0 draws nothing.
		switch ( show )
		{
			case 1:
				GUIHardware();
				break;
		}
	}

	public void GUIHardware()
	{
		GUILayout.BeginArea(Helpers.RectCentered(250, 150), "System Requirements Not Met", "window");
		GUILayout.Label("Unfortunately, your computer isn't fast enough to play Jetpack Brontosaurus.  Why not try one of our other games?");
		GUILayout.Label("Specifically, your video card does not support pixel/fragment shaders.");
		GUILayout.EndArea();
	}

	public int show = 0;
	/// <summary>
	/// Substrings matched against Application.absoluteURL; an empty array blocks login on Shutoku
	/// web builds.
	/// </summary>
	public string[] validUrls;
}
