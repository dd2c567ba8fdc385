/*
 * Runs the title screen. It keeps the buttons off screen and shows a loading percentage until the
 * game level can be loaded from the stream. It then offers play, continue, credits and a user
 * change. Play resets the saved level to 0 before loading the game, while continue keeps it.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

[AddComponentMenu("Scenes/Title")]
public class OldSceneTitle : MonoBehaviour
{
    public Button buttonPlay;
    public Button buttonContinue;
    public GUISkin skin;
    
    public Transform hideButtons;

    private bool loaded;

    IEnumerator Start ()
    {
        // Buttons are moved off screen until the game level has streamed in, so no one can start
        // the game early.
        hideButtons.position = new Vector3(0, -100, 0);
        // Polls every 0.1 seconds; loaded stays false meanwhile, so OnGUI keeps drawing the
        // percentage.
        while(!Application.CanStreamedLevelBeLoaded((int)GameLevel.Game))
            yield return new WaitForSeconds(0.1f);
        
        loaded = true;
        hideButtons.position = Vector3.zero;
        
        int myLevel = Evvivan.instance.profile.GetInt("savedLevel", 0);
        // 0 is also the default when nothing is saved, so continue is disabled whenever there is
        // no stored progress.
        if(myLevel == 0)
        {
            buttonContinue.Disable();
        }
    }

    void ButtonPlay()
    {
        Evvivan.instance.profile.SetInt("savedLevel", 0);
        OldGame.LoadLevel(GameLevel.Game);
        Evvivan.instance.NewGameWithoutYield();
    }
	void ButtonContinue()
	{
        OldGame.LoadLevel(GameLevel.Game);
        Evvivan.instance.NewGameWithoutYield();
	}
	void ButtonCredits()
	{
        OldGame.LoadLevel(GameLevel.Credits);
	}

    void OnGUI()
    {
        // Sets the shared GUI matrix, so the fixed rects below are in that matrix's coordinate
        // space rather than raw pixels.
        GUI.matrix = Global.instance.guiMatrix;
        GUI.skin = skin;

        if(!loaded)
        {
            var rect = new Rect(450, 725, 200, 25);
            // Stream progress is a 0 to 1 fraction, scaled to a percentage, e.g. 0.4567 shows as
            // "45.67%".
            GUI.Label(rect, string.Format("Loading... {0:0.00}%", Application.GetStreamProgressForLevel((int)GameLevel.Game) * 100f));
        }

        var name = new Rect(0, 700, 200, 25);
        GUI.Label(name, "Logged in as " + Evvivan.instance.profile.name);

        var change = new Rect(0, 725, 200, 25);
        if(GUI.Button(change, "Change User"))
        {
            EvvivanLogin.forceLogout = true;
            OldGame.LoadLevel(GameLevel.Login);
        }
    }
}
