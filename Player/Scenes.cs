/*
 * Registers one builder per game level with the engine; each builder creates the GameObjects,
 * components, names, tags and field links that the game scripts and the tests look up. The helpers
 * stack on one another: Make places an object, Picture and Text put a GUI element on it,
 * MakeButton turns a Picture into a Button, Body adds a tagged component, and Flying attaches
 * OldFly. Later code finds many of these objects by exact name, such as "Button - Continue" or
 * "Pie(Clone)", so renaming one here breaks every lookup that uses it.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds the five levels in code, as the engine's scene files would: the objects, names, tags
/// and fields that the game's scripts look up. Missing art is a blank, named placeholder.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Each GameLevel value is cast to the int index that Application.LoadLevel takes, so
		// Program's first load, of GameLevel.Loading, maps to the Loading builder.
		Engine.Register((int)GameLevel.Loading, Loading);
		Engine.Register((int)GameLevel.Login, Login);
		Engine.Register((int)GameLevel.Credits, Credits);
		Engine.Register((int)GameLevel.Title, Title);
		Engine.Register((int)GameLevel.Game, Game);
	}

	static T Add<T>(GameObject go) where T : Component
	{
		return (T)go.AddComponent(typeof(T));
	}

	static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the position, so the given position is in world space, not
		// relative to the parent; a null parent leaves the object at the root.
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	/// <summary>A GUITexture at a viewport position, its rectangle centred there.</summary>
	static GUITexture Picture(string name, float x, float y, float width, float height, Transform parent = null)
	{
		GUITexture picture = Add<GUITexture>(Make(name, new Vector3(x, y, 0), parent));
		picture.texture = new Texture { name = name };
		// The texture is named after the object, so code can tell which picture shows by reading
		// texture.name. The inset centres the rectangle on the object's position: a 200 by 50
		// button gets Rect(-100, -25, 200, 50).
		picture.pixelInset = new Rect(-width / 2, -height / 2, width, height);
		return picture;
	}

	static GUIText Text(string name, float x, float y, Transform parent = null)
	{
		return Add<GUIText>(Make(name, new Vector3(x, y, 0), parent));
	}

	/// <summary>
	/// One set of textures shared by every button, each named after its ButtonState. Button.Update
	/// sets the texture from the current state, so the state can be read as
	/// guiTexture.texture.name, as the title tests do with "disabled" and "normal".
	/// </summary>
	static readonly ButtonTextures buttonTextures = new ButtonTextures
	{
		normal = new Texture { name = "normal" },
		hover = new Texture { name = "hover" },
		armed = new Texture { name = "armed" },
		disabled = new Texture { name = "disabled" }
	};

	static Button MakeButton(string name, string message, GameObject receiver, float x, float y, Transform parent = null)
	{
		Button button = Add<Button>(Picture(name, x, y, 200, 50, parent).gameObject);
		button.textures = buttonTextures;
		button.message = message;
		button.receiver = receiver;
		return button;
	}

	static OldFly Flying(Component thing, Vector3 shown)
	{
		// OldFly's Awake records the current position as its hidden spot, so each caller places
		// the object first (y -0.2 in the game level), and Fly(false) returns it there.
		OldFly fly = Add<OldFly>(thing.gameObject);
		fly.shown = shown;
		return fly;
	}

	static T Body<T>(string name, Vector3 position, string tag, Transform parent = null) where T : Component
	{
		GameObject go = Make(name, position, parent);
		go.tag = tag;
		return Add<T>(go);
	}

	static void Loading()
	{
		// Global is built only in the Loading level; its Awake keeps it across level loads, which
		// is how later levels still reach Global.instance.
		Add<Global>(new GameObject("Global")).debug = true;

		SceneLogos logos = Add<SceneLogos>(new GameObject("Logos"));
		logos.logoFlashbang = Picture("Logo - Flashbang", 0.5f, 0.5f, 256, 256);
		logos.logoPartner = Picture("Logo - Partner", 0.5f, 0.5f, 256, 256);
		// The partner logo shares the first logo's spot and size but sits at depth 1 instead of 0.
		logos.logoPartner.transform.position = new Vector3(0.5f, 0.5f, 1);
		logos.fadeFlashbangLogo = true;
		logos.validUrls = new string[0];

		GameObject music = new GameObject("Music");
		Add<AudioSource>(music);
		OldMusicPlayer player = Add<OldMusicPlayer>(music);
		player.songs = new string[] { "song1.ogg", "song2.ogg", "song3.ogg" };
		player.loaderBackground = Picture("Music Loader", 0.5f, 0.05f, 300, 30);
		player.loaderText = Text("Music Loader Text", 0.5f, 0.05f);
	}

	static void Login()
	{
		GameObject login = new GameObject("Login");
		Add<EvvivanLogin>(login);
		Add<OldSceneLoading>(login);
	}

	static void Credits()
	{
		GameObject credits = new GameObject("Credits");
		Add<OldSceneCredits>(credits);
		MakeButton("Button - Back", "ButtonBack", credits, 0.5f, 0.1f);
	}

	static void Title()
	{
		GameObject title = new GameObject("Title");
		OldSceneTitle scene = Add<OldSceneTitle>(title);
		// The title buttons are children of a separate Buttons object handed over as hideButtons,
		// yet all three send their messages to the Title object.
		scene.hideButtons = new GameObject("Buttons").transform;
		scene.buttonPlay = MakeButton("Button - Play", "ButtonPlay", title, 0.5f, 0.4f, scene.hideButtons);
		scene.buttonContinue = MakeButton("Button - Continue", "ButtonContinue", title, 0.5f, 0.3f, scene.hideButtons);
		MakeButton("Button - Credits", "ButtonCredits", title, 0.5f, 0.2f, scene.hideButtons);
		GUIText name = Text("Title Text", 0.5f, 0.8f);
		name.text = "Throw Pies at Clowns";
		Add<OldTextThrob>(name.gameObject);
	}

	static void Game()
	{
		// Both cameras carry the MainCamera tag and the game camera starts disabled, so
		// Camera.main, which picks an enabled camera with that tag, is the intro camera until the
		// round starts.
		Camera intro = Body<Camera>("Intro Camera", new Vector3(0, 4, -14), "MainCamera");
		Add<GUILayer>(intro.gameObject);
		Camera game = Body<Camera>("Game Camera", new Vector3(0, 1.5f, -8), "MainCamera");
		game.enabled = false;
		Add<GUILayer>(game.gameObject);
		Add<BlurEffect>(game.gameObject);

		Add<OldLevelNormalSkeet>(new GameObject("Level"));
		GameObject managers = new GameObject("Managers");
		Add<OldLevelManager>(managers);
		Add<OldSceneGame>(managers);
		Add<PhysicsManager>(managers);
		OldSoundManager sound = Add<OldSoundManager>(managers);
		sound.soundsLaunch = new AudioClip[] { new AudioClip { name = "launch.wav" } };
		sound.soundsHit = new AudioClip[] { new AudioClip { name = "hit1.wav" }, new AudioClip { name = "hit2.wav" } };
		OldScoreManager score = Add<OldScoreManager>(managers);
		GameObject scoreText = new GameObject("Score Text");
		Add<TextMesh>(scoreText);
		Add<OldCameraFacingBillboard>(scoreText);
		score.scorePrefab = Add<OldTextScoreEvent>(scoreText);
		Engine.Prefab(scoreText);

		foreach (string name in new string[] { "GUI - Round Clear", "GUI - No Pies" })
		{
			GUITexture message = Picture(name, 0.5f, 0.6f, 400, 100);
			message.enabled = false;
			Add<OldFadeInText>(message.gameObject).enabled = false;
		}
		// Next and Reset both start below the screen at viewport height -0.2 and fly up to 0.4 and
		// 0.3; a click at pixel height 307 lands on Next, since 0.4 × 768 ≈ 307.
		Button next = MakeButton("Button - Next Level", "ButtonNext", managers, 0.5f, -0.2f);
		Flying(next, new Vector3(0.5f, 0.4f, 1));
		Button reset = MakeButton("Button - Reset Level", "ButtonReset", managers, 0.5f, -0.2f);
		Flying(reset, new Vector3(0.5f, 0.3f, 1));
		GameObject bottom = Make("GUI - Bottom Parent", new Vector3(0, -0.2f, 0));
		Flying(bottom.transform, Vector3.zero);

		OldUpdateGUI gui = Add<OldUpdateGUI>(new GameObject("GUI"));
		gui.guiPoints = Text("GUI - Points", 0.1f, 0.05f, bottom.transform);
		gui.guiPies = Text("GUI - Pies", 0.9f, 0.05f, bottom.transform);
		gui.guiLevelName = Text("GUI - Level Name", 0.5f, 0.9f);
		gui.guiLevelDetails = Text("GUI - Level Details", 0.5f, 0.85f);
		gui.introClowns = Text("Intro - Clowns", 0.4f, 0.6f);
		gui.introPies = Text("Intro - Pies", 0.5f, 0.6f);
		gui.introPoints = Text("Intro - Points", 0.6f, 0.6f);
		gui.introHint = Text("Intro - Hint", 0.5f, 0.45f);
		Button start = MakeButton("Button - Start", "ButtonStart", managers, 0.5f, 0.3f);
		// The Start button is listed with the intro texts, so starting a round hides it along with
		// them.
		gui.introHide = new GameObject[] { gui.introClowns.gameObject, gui.introPies.gameObject, gui.introPoints.gameObject, gui.introHint.gameObject, start.gameObject };
		gui.cameraBlur = Add<OldCameraBlur>(game.gameObject);
		gui.camIntro = intro;
		gui.camGame = game;

		Body<Collider>("Ground", new Vector3(0, -1, 0), "Ground");
		Body<Collider>("Backdrop", new Vector3(0, 4, 20), "Backdrop");
		Rigidbody ball = Body<Rigidbody>("Ball", new Vector3(4, 0, 10), "Ball");
		ball.isKinematic = true;
		Add<Collider>(ball.gameObject);
		Collider pipe = Body<Collider>("Pipe", new Vector3(0, 0, 10), "Untagged");
		pipe.isTrigger = true;
		Add<OldPipeTest>(pipe.gameObject);

		OldRagdollSpawn spawner = Add<OldRagdollSpawn>(new GameObject("Spawner"));
		spawner.spawnPosition = Make("Clown Spawn", new Vector3(0, 0, 10)).transform;
		spawner.clownInitialIgnore = new Collider[] { Body<Collider>("Launcher", new Vector3(0, 0, 10), "Untagged") };
		spawner.pieInitialIgnore = new Collider[] { Body<Collider>("Thrower", new Vector3(0, 1, -8), "Untagged") };
		// Clicks landing on the Next or Reset picture throw no pie.
		spawner.pieClickIgnore = new GUIElement[] { next.guiTexture, reset.guiTexture };
		spawner.newObject = Clown();

		// The pie template is tagged Pie and registered as a prefab; thrown copies take the name
		// Pie(Clone), which the tests find them by.
		Rigidbody pie = Body<Rigidbody>("Pie", Vector3.zero, "Pie");
		Add<Collider>(pie.gameObject);
		Add<OldDeliciousPie>(pie.gameObject);
		Engine.Prefab(pie.gameObject);
		spawner.pie = pie.transform;
	}

	/// <summary>The clown prefab: a root with the controller and its voice, and a rigid piece per limb.</summary>
	static Transform Clown()
	{
		GameObject clown = new GameObject("Clown");
		Add<AudioSource>(clown);
		OldRagdollController controller = Add<OldRagdollController>(clown);
		// Starts null only so the variable is definitely assigned; after the loop it holds the
		// last piece, surface_hat, so the hat joint goes on the hat.
		GameObject piece = null;
		foreach (string name in new string[] { "clown_body", "clown_head", "clown_arm_left", "clown_arm_right", "clown_leg_left", "clown_leg_right", "surface_hat" })
		{
			piece = Body<Rigidbody>(name, Vector3.zero, "Untagged", clown.transform).gameObject;
			Add<Collider>(piece);
		}
		controller.hatJoint = Add<Joint>(piece);

		GameObject particles = new GameObject("Pie Particles");
		controller.particlesPie = Add<ParticleEmitter>(particles);
		Engine.Prefab(particles);
		Engine.Prefab(clown);
		return clown.transform;
	}
}
