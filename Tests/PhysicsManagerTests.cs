/*
 * Checks PhysicsManager's collision groups inside a started game level. Each test body gets a
 * collider, an optional group and a CollisionCount that records every collision reaching it, so a
 * count that stays at zero means the pair was ignored.
 */
using UnityEngine;
using Xunit;

/// <summary>Counts the collisions that reach its object.</summary>
public class CollisionCount : MonoBehaviour
{
	public int count;

	void OnCollisionEnter(Collision collision)
	{
		count++;
	}
}

public class PhysicsManagerTests : Play
{
	PhysicsManager manager;

	CollisionCount Body(string name, string group)
	{
		GameObject go = new GameObject(name);
		go.AddComponent(typeof(Collider));
		// A null group leaves the body outside every group.
		if (group != null) manager.Register(group, go, false);
		return (CollisionCount)go.AddComponent(typeof(CollisionCount));
	}

	void Start()
	{
		Start(GameLevel.Game);
		manager = Find<PhysicsManager>();
	}

	[Fact]
	public void GroupsIgnoreEachOtherIncludingLaterMembersUntilToldOtherwise()
	{
		Start();
		CollisionCount pie = Body("pie", "pies"), clown = Body("clown", "clowns");
		manager.IgnoreCollision("pies", "clowns", true);
		CollisionCount late = Body("late", "pies");
		Engine.Hit("pie", "clown");
		Engine.Hit("late", "clown");
		Engine.Hit("pie", "late");
		Assert.Equal(0, clown.count);
		// pie and late share the pies group, so only their own hit counts on pie; the ignore also
		// covers late, registered after it.
		Assert.Equal(1, pie.count);

		manager.IgnoreCollision("pies", "clowns", false);
		Engine.Hit("pie", "clown");
		Engine.Hit("late", "clown");
		Assert.Equal(2, clown.count);
	}

	[Fact]
	public void AGroupCanIgnoreItselfAndUnregisteringRestoresCollisions()
	{
		Start();
		CollisionCount a = Body("a", "debris"), b = Body("b", "debris"), wall = Body("wall", "walls");
		manager.IgnoreCollision("debris", "debris", true);
		manager.IgnoreCollision("debris", "walls", true);
		Engine.Hit("a", "b");
		Engine.Hit("a", "wall");
		Assert.Equal(0, a.count);

		manager.Unregister(a.gameObject, false);
		Engine.Hit("a", "b");
		Engine.Hit("a", "wall");
		Assert.Equal(2, a.count);
		// Once a leaves its group both its hits count; b still ignores walls, so wall's count
		// stays at the 1 from a.
		Engine.Hit("b", "wall");
		Assert.Equal(1, wall.count);
	}

	[Fact]
	public void RepeatedOrMissingRequestsAreWarnedAboutInDebug()
	{
		Start();
		CollisionCount a = Body("a", "debris");
		manager.Register("walls", a.gameObject, false);
		manager.Unregister(Body("loose", null).gameObject, false);
		manager.Register("debris", new GameObject("empty"), true);
		manager.IgnoreCollision("debris", "walls", true);
		// The reversed pair is reported as already ignored, so order within a pair does not
		// matter; the second false is reported as not ignoring.
		manager.IgnoreCollision("walls", "debris", true);
		manager.IgnoreCollision("debris", "walls", false);
		manager.IgnoreCollision("debris", "walls", false);
		Assert.Contains("Trying to register and already registered collider: a", Output);
		Assert.Contains("Trying to unregister a collider that isn't registered: loose", Output);
		Assert.Contains("No colliders found to register!", Output);
		Assert.Contains("walls is already ignoring debris", Output);
		Assert.Contains("debris wasn't ignoring walls", Output);
	}

	[Fact]
	public void FTogglesTheDebugOverlayOfGroupsPairsAndUnregisteredColliders()
	{
		Start();
		Body("a", "debris");
		manager.IgnoreCollision("debris", "debris", true);
		Engine.Key("f");
		string overlay = string.Join("\n", Engine.drawn);
		// The overlay lists each group's members and the scene's colliders outside any group, such
		// as Ground, and marks triggers such as the pipe.
		Assert.Contains("debris: [a, ]", overlay);
		Assert.Contains("Unregistered Colliders:\\nGround", overlay);
		Assert.Contains("Pipe (Trigger)", overlay);
		Engine.Key("f");
		Assert.Empty(Engine.drawn);
	}
}
