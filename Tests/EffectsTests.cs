/*
 * Each test builds a few bare objects with Make, or starts the game level, then advances the clock
 * with Engine.Run. It then checks what an effect script did to positions, rotations, scales,
 * colours, time scale or component state. MainCamera tags a fresh camera so that scripts looking
 * for the main camera find it.
 */
using UnityEngine;
using Xunit;

/// <summary>The follow cameras, billboard, rotate, throb, fades, twitch, pipe explosion and camera blur.</summary>
public class EffectsTests : Play
{
	static T Make<T>(string name) where T : Component
	{
		return (T)new GameObject(name).AddComponent(typeof(T));
	}

	static Camera MainCamera()
	{
		Camera camera = Make<Camera>("Camera");
		camera.gameObject.tag = "MainCamera";
		return camera;
	}

	[Fact]
	public void FollowersKeepTheirOffsetOrRideAlongTheVelocity()
	{
		Rigidbody target = Make<Rigidbody>("target");
		target.useGravity = false;
		target.velocity = new Vector3(0, 0, 5);
		OldPositionFollow offset = Make<OldPositionFollow>("offset");
		offset.target = target.transform;
		offset.diff = new Vector3(0, 2, -3);
		OldPhysicsFollow rider = Make<OldPhysicsFollow>("rider");
		rider.target = target.transform;
		Engine.Run(1);
		// With gravity off, velocity 5 along z for one second puts the target at z 5; the offset
		// follower's diff (0, 2, -3) then puts it at y 0+2 = 2 and z 5-3 = 2, and the physics
		// follower sits on the target facing its direction of travel.
		Assert.Equal(5, target.transform.position.z, 3);
		Assert.Equal(2, offset.transform.position.z, 3);
		Assert.Equal(2, offset.transform.position.y, 3);
		Assert.Equal(5, rider.transform.position.z, 3);
		Assert.Equal(1, rider.transform.forward.z, 3);
	}

	[Fact]
	public void TheClownCameraSlowsTheGameClosesOnTheClownThenStops()
	{
		Start(GameLevel.Game);
		StartRound();
		Engine.Run(1);
		Camera camera = Camera.main;
		Vector3 before = camera.transform.position;
		OldScoreManager.instance.cameraEffect = true;
		OldClownCamera follow = (OldClownCamera)camera.gameObject.AddComponent(typeof(OldClownCamera));
		follow.clownToFollow = Find<OldRagdollController>();
		Engine.Run(0.04f);
		Assert.Equal(0.8f, Time.timeScale);
		Assert.NotEqual(before, camera.transform.position);
		Engine.Run(1);
		// Comparing with null goes through Unity's object equality, which is true once the
		// component is destroyed, so this checks that the effect removed itself and cleared
		// cameraEffect.
		Assert.True(follow == null);
		Assert.False(OldScoreManager.instance.cameraEffect);
	}

	[Fact]
	public void ThePieCameraStopsOnlyWhenItsOwnPieHits()
	{
		ThrowTheOnlyPie();
		OldPieCamera follow = (OldPieCamera)Camera.main.GetComponent(typeof(OldPieCamera));
		Vector3 start = Camera.main.transform.position;
		// A PieHit carrying a different pie must not stop the camera; only the thrown Pie(Clone)
		// reaching the ground does.
		Camera.main.BroadcastMessage("PieHit", Make<OldDeliciousPie>("other pie"), SendMessageOptions.DontRequireReceiver);
		Engine.Run(3);
		Assert.True(follow);
		Assert.True(Vector3.Distance(start, Camera.main.transform.position) > 1);
		Engine.Hit("Pie(Clone)", "Ground");
		Engine.Run(3);
		Assert.True(follow == null);
		Assert.False(OldScoreManager.instance.cameraEffect);
	}

	[Fact]
	public void TheBillboardTurnsWithTheCamera()
	{
		Camera camera = MainCamera();
		camera.transform.LookAt(new Vector3(1, 1, 2));
		OldCameraFacingBillboard board = Make<OldCameraFacingBillboard>("board");
		Engine.Run(0.02f);
		Assert.Equal(0, Vector3.Distance(camera.transform.forward, board.transform.forward), 3);
		Assert.Equal(0, Vector3.Distance(camera.transform.up, board.transform.up), 3);
	}

	[Fact]
	public void SimpleRotateCirclesTheOriginAtRadiusTen()
	{
		OldSimpleRotate rotate = Make<OldSimpleRotate>("rotate");
		Engine.Run(1);
		Vector3 p = rotate.transform.position;
		// Both coordinates give radius ten: x = 10·sin(t) and z = 10·cos(t) at the current engine
		// time.
		Assert.Equal(Mathf.Sin(Time.time) * 10, p.x, 3);
		Assert.Equal(Mathf.Cos(Time.time) * 10, p.z, 3);
	}

	[Fact]
	public void TheTitleThrobsSmoothlyBetweenNinetyFiveAndAHundredPercent()
	{
		GUIText text = Make<GUIText>("title");
		text.transform.localScale = new Vector3(2, 2, 2);
		text.gameObject.AddComponent(typeof(OldTextThrob));
		Engine.Run(0.1f);
		// Scale is relative to the starting 2: at 0.1 s it is 0.9514 of that, and by 1 s it is
		// exactly 2 again.
		Assert.Equal(2 * 0.9514f, text.transform.localScale.x, 3);
		Engine.Run(0.9f);
		Assert.Equal(2, text.transform.localScale.x, 3);
	}

	[Fact]
	public void TextFadesInToHalfAndFadeOutEasesTowardsNothing()
	{
		GUITexture picture = Make<GUITexture>("message");
		OldFadeInText fadeIn = (OldFadeInText)picture.gameObject.AddComponent(typeof(OldFadeInText));
		Renderer renderer = Make<Renderer>("particles");
		renderer.gameObject.AddComponent(typeof(OldFadeOut));
		Engine.Run(0.2f);
		// After 0.2 s the fade-in alpha is 0.2, one unit a second, and another second later it is
		// held at 0.5; the fade-out has eased only part way by 0.2 s and then falls at least 0.1
		// further.
		Assert.Equal(0.2f, picture.color.a, 3);
		float faded = renderer.material.color.a;
		Assert.InRange(faded, 0.5f, 0.99f);
		Engine.Run(1);
		Assert.Equal(0.5f, fadeIn.currentFade);
		Assert.InRange(renderer.material.color.a, 0, faded - 0.1f);
	}

	[Fact]
	public void AClownTwitchesBetweenTheMinimumAndMaximumTime()
	{
		Rigidbody body = Make<Rigidbody>("clown");
		body.useGravity = false;
		body.gameObject.AddComponent(typeof(OldRandomTwitch));
		Engine.Run(0.9f);
		// No spin within the first 0.9 s, and some spin by 3.1 s.
		Assert.Equal(Vector3.zero, body.angularVelocity);
		Engine.Run(2.2f);
		Assert.NotEqual(Vector3.zero, body.angularVelocity);
	}

	[Fact]
	public void TheExplosionPushesNearbyBodiesOutOnceARagdollEntersAndAgainOnB()
	{
		OldPipeTest pipe = Make<OldPipeTest>("pipe");
		pipe.gameObject.AddComponent(typeof(Collider));
		pipe.collider.isTrigger = true;
		Rigidbody near = Make<Rigidbody>("near"), far = Make<Rigidbody>("far");
		foreach (Rigidbody body in new Rigidbody[] { near, far })
		{
			body.useGravity = false;
			body.gameObject.AddComponent(typeof(Collider));
		}
		near.gameObject.AddComponent(typeof(OldRagdollPiece));
		near.transform.position = new Vector3(1, 0, 0);
		far.transform.position = new Vector3(5, 0, 0);
		Engine.Hit("pipe", "near");
		// Near, at distance 1, is pushed outward and upward while far, at distance 5, stays still;
		// a second entry pushes nothing, and the b key sets the push off again.
		Assert.Contains("ragdoll entered!", Output);
		Assert.True(near.velocity.x > 0 && near.velocity.y > 0);
		Assert.Equal(Vector3.zero, far.velocity);

		near.velocity = Vector3.zero;
		near.transform.position = new Vector3(1, 0, 0);
		Engine.Hit("pipe", "near");
		Assert.Equal(Vector3.zero, near.velocity);
		Engine.Key("b");
		Assert.True(near.velocity.x > 0);
	}

	[Fact]
	public void TheBlurRampsToTenWhenTurnedOnAndSwitchesOffWhenTurnedOff()
	{
		BlurEffect blur = Make<BlurEffect>("camera");
		OldCameraBlur cameraBlur = (OldCameraBlur)blur.gameObject.AddComponent(typeof(OldCameraBlur));
		blur.enabled = false;
		Engine.Run(0.02f);
		cameraBlur.TurnOn();
		Engine.Run(1);
		// One second after TurnOn the spread is about halfway to 10; TurnOff disables the effect
		// and freezes the spread, and a later TurnOn reaches exactly 10 and stops there.
		Assert.True(blur.enabled);
		Assert.InRange(blur.blurSpread, 4.5f, 5.5f);
		cameraBlur.TurnOff();
		float stopped = blur.blurSpread;
		Engine.Run(1);
		Assert.False(blur.enabled);
		Assert.Equal(stopped, blur.blurSpread);
		cameraBlur.TurnOn();
		Engine.Run(2.1f);
		Assert.Equal(10, blur.blurSpread);
	}
}
