/*
 * A singleton kept across scene loads that runs one round. startLevel loads the row for the saved
 * level into the score manager and the GUI. The next Update after startFlag is set hides the
 * intro, starts the clown spawner and flies in the bottom GUI. The saved level and the running pie
 * total are kept in Evvivan's profile.
 */
using UnityEngine;

public class OldLevelNormalSkeet : MonoBehaviour {

	private static OldLevelNormalSkeet s_Instance = null;
	public static bool loaded = false;
	
	private int currentLevel = 0;
	private bool showingIntro = false;
	public bool startFlag = false;
	private LevelData newLevel;
	
	public static OldLevelNormalSkeet instance 
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(OldLevelNormalSkeet)) as OldLevelNormalSkeet;
				if (s_Instance == null)
				{
					Debug.Log("couldn't find a GameManager");
				}
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit() 
	{
		s_Instance = null;
	}
	
	void Awake() {
		// The first instance found is kept across scene loads; other copies destroy their
		// GameObject.
		if(instance != this) {
			Destroy(gameObject);
		}
		DontDestroyOnLoad(this);
	}
	
	void Start () {
		Time.timeScale = 1.0f;
		
	}

	/// <summary>
	/// Picks the table row by the saved level, as the level number shown and Continue do.
	/// </summary>
	public void startLevel() {
		newLevel = OldLevelManager.instance.getLevelInfo(getCurrentLevel());
		OldScoreManager.instance.newLevel(newLevel.pointsNeeded, newLevel.pies);
		OldUpdateGUI updateGui = FindObjectOfType(typeof(OldUpdateGUI)) as OldUpdateGUI;
		updateGui.setupLevel(newLevel);
		showingIntro = true;
	}
	
	void Update() {
		// startFlag is acted on only while the intro is showing. If it is set earlier, it waits
		// until startLevel has run.
		if(showingIntro && startFlag) {
			startFlag = false;
			OldUpdateGUI updateGui = FindObjectOfType(typeof(OldUpdateGUI)) as OldUpdateGUI;
			updateGui.hideIntro();
			showingIntro = false;
			OldRagdollSpawn spawner = FindObjectOfType(typeof(OldRagdollSpawn)) as OldRagdollSpawn;
			spawner.StartRagdolls(newLevel.clownsTotal, newLevel.clownsLaunchDelay);
			GameObject bottomParent = GameObject.Find("GUI - Bottom Parent");
			bottomParent.SendMessage("Fly", true);
		}
		
		// Space advances only once no points remain, saving the step as Next does.
		if(Input.GetKeyDown ("space") && OldScoreManager.instance.getPointsRemaining() == 0) {
			IncrementLevel();
			OldGame.LoadLevel(GameLevel.Game);
		}
	}
	
	public int getCurrentLevel() {
		return Evvivan.instance.profile.GetInt("savedLevel", 0); 
	}
	
	public void IncrementLevel()
	{
	    // The stored level is read rather than this field, so the field only echoes the last value
	    // written.
	    currentLevel = getCurrentLevel();
		currentLevel++;

		Evvivan.instance.profile.SetInt("savedLevel", currentLevel);
		
		// This round's pies are added to the profile's running total before both values are saved
		// together.
		int totalPiesThrown = Evvivan.instance.profile.GetInt("totalPies", 0);
		totalPiesThrown += OldScoreManager.instance.getPiesFired();
		Evvivan.instance.profile.SetInt("totalPies", totalPiesThrown);
		Evvivan.instance.SaveProfile();
	}
	
	void OnLevelWasLoaded() {
	}
}
