/*
 * Handles the game scene's keys and buttons. Escape returns to the title, and start sets the level
 * script's startFlag. Reset hides the end-of-round GUI and reloads the game level after a pause,
 * while next advances the level counter and then reloads. Md5Sum turns a string's UTF-8 bytes into
 * a lowercase hex MD5 digest.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Security.Cryptography;

[AddComponentMenu("Scenes/Game")]
public class OldSceneGame : MonoBehaviour
{
    void Update()
    {
        if(Input.GetKeyDown("escape"))
        {
            OldGame.LoadLevel(GameLevel.Title);
        }
    }
    
    
    void ButtonStart()
    {
        OldLevelNormalSkeet.instance.startFlag = true;
    }
    
    void ButtonReset()
    {
        WebRecord();
    
        StartCoroutine("ClearBoard");
    }
    
    void ButtonNext()
    {
        WebRecord();
        
        OldLevelNormalSkeet.instance.IncrementLevel();
        OldGame.LoadLevel(GameLevel.Game);
    }
    
    void WebRecord()
    {
        
    }
    
    
    /// <summary>
    /// Sends Fly(false) to both round-end buttons and the bottom GUI, gives both status texts a
    /// negative fade speed and hides the GUI, then waits 1.2 seconds before reloading.
    /// </summary>
    IEnumerator ClearBoard()
    {

        GameObject buttonClear = GameObject.Find("Button - Reset Level");
	    buttonClear.SendMessage("Fly", false);
	    
	    GameObject buttonNext = GameObject.Find("Button - Next Level");
	    buttonNext.SendMessage("Fly", false);
	    
	    GameObject bottomParent = GameObject.Find("GUI - Bottom Parent");
	    bottomParent.SendMessage("Fly", false);
	    
	    GameObject myText = GameObject.Find("GUI - Round Clear");
	    OldFadeInText fadeScript = myText.GetComponent(typeof(OldFadeInText)) as OldFadeInText;
        fadeScript.speed = -0.6f;
	    
	    GameObject noPieText = GameObject.Find("GUI - No Pies");
	    OldFadeInText noPieScript = noPieText.GetComponent(typeof(OldFadeInText)) as OldFadeInText;
        noPieScript.speed = -0.6f;
	    
	    
	    OldUpdateGUI guiObject = FindObjectOfType(typeof(OldUpdateGUI)) as OldUpdateGUI;
        guiObject.hideEverything();
        
        yield return new WaitForSeconds(1.2f);
        
        OldGame.LoadLevel(GameLevel.Game);
    }

    public string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte [] bytes = ue.GetBytes(strToEncrypt);
  
        // encrypt bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte [] hashBytes = md5.ComputeHash(bytes);
  
        // Convert the encrypted bytes back to a string (base 16)
        string hashString = "";
  
        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes two lowercase hex digits, e.g. 0x0a gives "0a"; 16 bytes give 32
            // characters, so the final PadLeft leaves the length unchanged.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }
  
        return hashString.PadLeft(32, '0');
    }

}
