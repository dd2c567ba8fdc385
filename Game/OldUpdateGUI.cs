/*
 * Drives the level's text display. Each frame it copies the remaining points and pies from the
 * score manager singleton into two labels. setupLevel fills the intro screen with a random hint,
 * the level name, the level's one-based number, and the clown, pie and point figures from the
 * level data. hideIntro then hides the level labels and intro objects, turns the blur off and
 * swaps from the intro camera to the game camera, while hideEverything only turns the blur back
 * on.
 */
using UnityEngine;
using System.Collections;

public class OldUpdateGUI : MonoBehaviour {
	public GUIText guiPoints;   //A GUI Text component to show points remaining
	public GUIText guiPies;	    //A GUI Text component to store pies remaining to throw.
	public GUIText guiLevelName;
	public GUIText guiLevelDetails;
	
	public OldCameraBlur cameraBlur;
	public Camera camIntro;
	public Camera camGame;
	
	public GUIText introClowns;
	public GUIText introPies;
	public GUIText introPoints;
	public GUIText introHint;
	
	/// <summary>
	/// This list is never cleared, so each setupLevel call appends its fourteen entries again.
	/// </summary>
	public ArrayList hints = new ArrayList();
	public GameObject[] introHide;

	
	//Update is called once per frame
	void Update () { 
		// Prepending the empty string turns the integer into text.
		guiPoints.text = "" + OldScoreManager.instance.getPointsRemaining();
		guiPies.text = "" + OldScoreManager.instance.getPiesRemaining();
	}
	
	public void setupLevel(LevelData levelData){
		hints.Add("Hint:  Press R to reset\nthe level at any time."); //Pick a random hint
		hints.Add("Some political activists use\ncream pies as a weapon\nof protest.  Delicious.");
		hints.Add("Hint:  Air combos are worth\ntwo points.  Fire in volleys\nof two pies.");
		hints.Add("Hint:  Get a clown to touch\nthe back wall before the\nground for bonus points.");
		hints.Add("This game was made in two\nmaddening weeks.  Enjoy!\nWe sure did.");
		hints.Add("There are 47 levels in\nI Hate Clowns.\n(And 47 terrible puns.)");
		hints.Add("A single pie is a tragedy.\nA million pies is a statistic.");
		hints.Add("Speak softly and carry a\nbig pie; you will go far.");
		hints.Add("I know why you pie, but\nit is something I can never\ndo.");
		hints.Add("Hint:  Actually look at the\nclown and pie counts for a\nlevel.  Pies may be limited.");
		hints.Add("If at first you don't succeed,\npie, pie again.");
		hints.Add("We spent a lot of time\nthinking up puns for IHC.\nIt was time well spent.");
		hints.Add("This game was made with\nUnity, a neat 3D engine.\nCheck it out at unity3d.com");
		hints.Add("Hint:  You get two points if\nthe ball hits a clown.");
		// With int arguments the upper bound is excluded, so after one call the index runs from 0
		// to 13.
		introHint.text = hints[Random.Range(0,hints.Count)] as string;
		
		
		guiLevelName.text = levelData.name;
		// The current level index is zero-based, so index 0 displays "(Level 1)".
		guiLevelDetails.text = "(Level " + (OldLevelNormalSkeet.instance.getCurrentLevel()+1) + ")";
		introClowns.text = "" + levelData.clownsTotal;
		introPies.text = "" + levelData.pies;
		introPoints.text = "" + levelData.pointsNeeded;
		
		
		
	}
	public void hideIntro(){
		guiLevelName.gameObject.active = false;
		guiLevelDetails.gameObject.active = false;
		
		cameraBlur.TurnOff();
		camGame.enabled = true;
		camIntro.enabled = false;
		
		// Each object assigned to introHide is deactivated along with the intro.
		foreach(GameObject element in introHide) {
			element.active = false;
		}
	}
	public void hideEverything(){
		cameraBlur.TurnOn();
	}
}
