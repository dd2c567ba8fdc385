/*
 * Shows the loading scene for two seconds, then loads the title level.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[AddComponentMenu("Scenes/Loading")]
public class OldSceneLoading : MonoBehaviour
{
    void Start ()
    {
        Invoke("Continue", 2.0f);
    }

    void Continue()
    {
        OldGame.LoadLevel(GameLevel.Title);    
    }
}
