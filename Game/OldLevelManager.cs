/*
 * Defines per-level settings and a scene singleton that builds an ordered table of them in Awake
 * and hands out rows by zero-based index. The first OldLevelManager found becomes the instance,
 * and any other copy skips building the table. Rows are read only by position, so their order is
 * the level order.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One row of the level table. OldLevelNormalSkeet passes pointsNeeded and pies to the score
/// manager, and clownsTotal and clownsLaunchDelay to the ragdoll spawner. The name is handed to the
/// GUI's setupLevel.
/// </summary>
public class LevelData {
	
	public string name;
	public int pointsNeeded;
	public int pies;
	public int clownsTotal;
	public float clownsLaunchDelay;
	
	
	public LevelData(string name, int pointsNeeded, int pies, int clownsTotal, float clownsLaunchDelay) {
		this.name = name;
		this.pointsNeeded = pointsNeeded;
		this.pies = pies;
		this.clownsTotal = clownsTotal;
		this.clownsLaunchDelay = clownsLaunchDelay;
	}
	
}

public class OldLevelManager : MonoBehaviour {
	private static OldLevelManager s_Instance = null;
	/// <summary>
	/// Finds the scene's manager on first access and caches it; if none exists, it logs and returns
	/// null.
	/// </summary>
	public static OldLevelManager instance 
	{
		get{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(OldLevelManager)) as OldLevelManager;
				if(s_Instance == null)
				{
					Debug.Log("couldn't find a LevelManager");
				}
			}
			return s_Instance;
		}
	}
	
	/// <summary>
	/// Clears the cached reference on quit so that a later access searches again instead of reusing
	/// the old object.
	/// </summary>
	void OnApplicationQuit() 
	{
		s_Instance = null;
	}
	
	/// <summary>
	/// Ordered level table built in Awake; it stays null on any manager other than the instance.
	/// </summary>
	private ArrayList levelInfo;
	void Awake () {
		// Only the cached instance builds the table. Another manager returns here without being
		// destroyed.
		if (instance != this)
		{
			return;
		}
		levelInfo = new ArrayList();
		// Arguments are title, pointsNeeded, pies, clownsTotal and clownsLaunchDelay. This first
		// row, index 0, needs 10 points with 45 pies and launches 5 clowns with a 1.25 delay.
		levelInfo.Add(new LevelData("Click to Throw Metal\nPies at Clowns", 		10	,45	,5	,1.25f));
		levelInfo.Add(new LevelData("One Clown to Rule Them All.", 					22	,50	,3	,2.5f));
		levelInfo.Add(new LevelData("Never Look a Gift Clown\nin the Pie.", 		30	,45	,3	,1.875f));
		levelInfo.Add(new LevelData("Single Shot Pie", 								1	,1	,1	,.5f));
		levelInfo.Add(new LevelData("Make Him a Pie\nHe Can't Refuse.", 			30	,40	,3	,2.5f));
		
		levelInfo.Add(new LevelData("They may take our pies,\nbut they will never\ntake our clowns.", 45	,40	,4	,2.5f));
		levelInfo.Add(new LevelData("I Know Pie Fu", 								30	,40	,4	,1.5f));
		levelInfo.Add(new LevelData("Pie the Tail on the Clowney", 					50	,40	,5	,.625f));
		levelInfo.Add(new LevelData("Where Do You Want to\nClown Today?", 			50	,40	,4	,2.5f));
		levelInfo.Add(new LevelData("Here Today,\nClown Tommorrow", 				50	,30	,5	,1.25f));
		
		levelInfo.Add(new LevelData("Mile Pie Club", 								40	,30	,2	,.375f));
		levelInfo.Add(new LevelData("Don't Do Clown", 								10	,40	,3	,.5f));
		levelInfo.Add(new LevelData("The Way of Justice is Pie-ety", 				60	,40	,5	,1.25f));
		// A delay of 0 appears only in rows with a single clown.
		levelInfo.Add(new LevelData("The Saddest Clown", 							20	,50	,1	,0f));
		levelInfo.Add(new LevelData("A Clown a Day\nKeeps the Clown Away", 			30	,40	,2	,1.25f));
		
		levelInfo.Add(new LevelData("Clown on Rye", 								50	,10	,5	,2.5f));
		levelInfo.Add(new LevelData("There is No Pie", 								50	,40	,4	,1.5f));
		levelInfo.Add(new LevelData("Sex Can Wait.\nClowns.", 						33	,10	,3	,1.25f));
		levelInfo.Add(new LevelData("Attack of the Clowns", 						40	,30	,5	,.5f));
		levelInfo.Add(new LevelData("Hold the Clown, Please", 						50	,20	,4	,5f));
		
		levelInfo.Add(new LevelData("One Good Clown\nDeserves Another", 			35	,40	,2	,1.25f));
		levelInfo.Add(new LevelData("Terminal Clownocity", 							30	,30	,3	,1f));
		levelInfo.Add(new LevelData("Follow the Yellow Brick Clown", 				44	,20	,4	,1.25f));
		levelInfo.Add(new LevelData("Mommy, Why is \nThat Clown Crying?", 			20	,50	,1	,0));
		levelInfo.Add(new LevelData("Luke, I Am Your Clown", 						60	,20	,5	,.625f));
		
		levelInfo.Add(new LevelData("On the 8th day,\nGod made clown.\nAnd it was good.", 30	,30	,2	,2.5f));
		levelInfo.Add(new LevelData("Clown Me Up Scotty",							44	,40	,4	,1.25f));
		levelInfo.Add(new LevelData("See No Clown, Fear No Clown",					50	,7	,5	,2.5f));
		levelInfo.Add(new LevelData("Dial C for Clown",								15	,20	,1	,0f));
		levelInfo.Add(new LevelData("How Now Brown Clown", 							50	,30	,4	,1.25f));
		
		levelInfo.Add(new LevelData("I Can't Believe It's Not Pie", 				40	,20	,3	,.625f));
		levelInfo.Add(new LevelData("See No Clown, Fear No Clown",					30	,4	,4	,1.25f));
		levelInfo.Add(new LevelData("These Clowns\nBelong in Congress",				15	,10	,1	,0f));
		levelInfo.Add(new LevelData("Clown Happens", 								50	,5	,5	,.9375f));
		levelInfo.Add(new LevelData("Take and eat.\nThis is my pie, broken for you.", 30	,30	,1	,0f));
		
		levelInfo.Add(new LevelData("I Have a Cream!", 								40	,30	,3	,1.25f));
		levelInfo.Add(new LevelData("Floating on Clown Nine", 						40	,5	,5	,1.5f));
		levelInfo.Add(new LevelData("Clown the Hatch!", 							30	,40	,1	,0f));
		levelInfo.Add(new LevelData("What Goes Around,\nClowns Around", 			34	,20	,3	,2.5f));
		levelInfo.Add(new LevelData("A Pie for a Pie", 								40	,40	,2	,1.25f));
		
		// Titles can repeat; this one matches index 24, so rows are told apart only by their
		// position.
		levelInfo.Add(new LevelData("Luke, I Am Your Clown", 						22	,3	,2	,3.75f));
		levelInfo.Add(new LevelData("Pies the Limit",								40	,20	,4	,.35f));
		levelInfo.Add(new LevelData("Carnie on the Cob",							24	,5	,2	,1.25f));
		levelInfo.Add(new LevelData("Full Metal Pastery",							12	,2	,1	,0f));
		levelInfo.Add(new LevelData("Don't Step on My\nRed Floppy Shoes", 			60	,20	,5	,.625f));
		
		levelInfo.Add(new LevelData("One Good Clown\nDeserves Another", 			30	,10	,2	,1.25f));
		levelInfo.Add(new LevelData("This Clowns for You", 							1	,40	,1	,0f));
		// Final row, index 47 of the 48 entries.
		levelInfo.Add(new LevelData("We Ran Out of Puns.\nGame Over!",				999	,40	,5	,.25f));
	}
	
	/// <summary>
	/// The index is zero-based. Anything outside 0 to 47 makes ArrayList throw
	/// ArgumentOutOfRangeException, and this includes a saved level that has moved past the last
	/// row.
	/// </summary>
	public LevelData getLevelInfo(int index) {
		return levelInfo[index] as LevelData;
	}
}
