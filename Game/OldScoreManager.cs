/*
 * Tracks score, goal and pie counts for one level and reacts when the round is won or the pies run
 * out. newLevel resets the counters and loads the lifetime pie total from the profile. scoreEvent
 * spawns floating text and adds points, and firePie uses up a pie. Reaching the goal shows the
 * round-clear text and the next button. Running out of pies short of the goal shows the no-pies
 * text and the reset button. A static property finds the scene's instance on first use.
 */
using UnityEngine;

public class OldScoreManager : MonoBehaviour
{
    static OldScoreManager s_Instance;
    public static OldScoreManager instance
    {
        get
        {
            // The scene search runs on first access; if no instance exists, it prints a message
            // and returns null, and the search repeats on later calls.
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(OldScoreManager)) as OldScoreManager;
                if (s_Instance == null)
                {
                    print ("couldn't find a ScoreManager");
                }
            }

            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        // Clears the cached reference on quit.
        s_Instance = null;
    }

    public OldTextScoreEvent scorePrefab;
    
    public bool cameraEffect = false;

    private int currentScore;
    private int currentGoal;
    private int piesRemaining;
    private int piesFired;
    private int totalPiesFired;
    
    private bool isWon;

    public void scoreEvent(Vector3 position, int points, string text)
    {
        // The text appears one unit along the camera's forward axis and one unit along its up axis
        // from the hit position.
        Vector3 textLocation = position + Camera.mainCamera.transform.forward + Camera.mainCamera.transform.up;
        OldTextScoreEvent newText = Instantiate(scorePrefab, textLocation, Quaternion.identity) as OldTextScoreEvent;
        
        TextMesh meshScript = newText.GetComponent(typeof(TextMesh)) as TextMesh;
        meshScript.text = text;
        
        addScore(points);
    }
    
    private void addScore(int newPoints)
    {
        currentScore += newPoints;
        checkWin();
    }
    
    private void checkWin()
    {
        // Runs on every score change. Achievements are reported only on the first crossing, but
        // the GUI steps below run again each time points are added at or above the goal.
        if(currentScore >= currentGoal)
        {
            if(!isWon)
            {
                // An achievement is reported only for levels 1, 9, 22 and 45.
                int level = OldLevelNormalSkeet.instance.getCurrentLevel();
                
                if(level == 1)
                {
                    EvvivanAchievements.instance.Did(40);
                }
                else if(level == 9)
                {
                    EvvivanAchievements.instance.Did(41);
                }
                else if(level == 22)
                {
                    EvvivanAchievements.instance.Did(42);
                }
                else if(level == 45)
                {
                    EvvivanAchievements.instance.Did(43);
                }
            }
        
            isWon = true;
            GameObject myText = GameObject.Find("GUI - Round Clear");
            
            GUITexture textureScript = myText.GetComponent(typeof(GUITexture)) as GUITexture;
            textureScript.enabled = true;
            
            OldFadeInText fadeScript = myText.GetComponent(typeof(OldFadeInText)) as OldFadeInText;
            fadeScript.enabled = true;
            
            GameObject noPieText = GameObject.Find("GUI - No Pies");
            OldFadeInText noPieScript = noPieText.GetComponent(typeof(OldFadeInText)) as OldFadeInText;
            noPieScript.speed = -0.6f;
        
            GameObject nextButton = GameObject.Find("Button - Next Level");
	        nextButton.SendMessage("Fly", true);
	        
	        GameObject resetButton = GameObject.Find("Button - Reset Level");
	        resetButton.SendMessage("Fly", false);
	        
	        
        }
    }

    public int getPointsRemaining()
    {
        // Clamped at 0 when the goal is overshot, e.g. goal 100 and score 130 give 0 rather than
        // -30.
        int points = currentGoal-currentScore;
        if(points < 0)
            points = 0;
        return points;
    }
    
    public int getPoints()
    {
        return currentScore;
    }
    
    public int getPointsGoal()
    {
        return currentGoal;
    }
    
    public int getPiesRemaining()
    {
        return piesRemaining;
    } 
    
    public int getPiesTotal()
    {
        // The level's starting pie count, since each shot moves one from remaining to fired, e.g.
        // 5 pies after 2 shots gives 2 + 3 = 5.
        return piesFired+piesRemaining;
    }
    
    public int getPiesFired()
    {
        return piesFired;
    }
    
    public int getTotalPiesFired()
    {
        return totalPiesFired;
    }
    
    public void firePie()
    {
        piesRemaining--;
        piesFired++;
        totalPiesFired++;
        
        // The fired counters still increase when remaining is already 0.
        if(piesRemaining < 0)
            piesRemaining = 0;
            
        // The lifetime count starts from the profile's totalPies value, and the achievement is
        // reported on every pie fired once it exceeds 1000.
        if(totalPiesFired > 1000)
        {
            EvvivanAchievements.instance.Did(44);
        }
            
        // Out of pies with the goal unmet: the no-pies text fades in at speed 0.3 and the reset
        // button flies in.
        if(piesRemaining == 0 && getPointsRemaining() > 0)
        {
            GameObject noPieText = GameObject.Find("GUI - No Pies");
            
            GUITexture textureScript = noPieText.GetComponent(typeof(GUITexture)) as GUITexture;
            textureScript.enabled = true;
            
            OldFadeInText fadeScript = noPieText.GetComponent(typeof(OldFadeInText)) as OldFadeInText;
            fadeScript.enabled = true;
            fadeScript.speed = 0.3f;
            
            GameObject resetButton = GameObject.Find("Button - Reset Level");
	        resetButton.SendMessage("Fly", true);
        }
    }
    
    public void newLevel(int goal, int pies)
    {
        currentScore = 0;
        currentGoal = goal;
        piesRemaining = pies;
        piesFired = 0;
        isWon = false;
        // Loads the lifetime pie count from the profile, with 0 as the default.
        totalPiesFired = Evvivan.instance.profile.GetInt("totalPies", 0);
    }
}
