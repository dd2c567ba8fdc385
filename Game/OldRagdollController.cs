/*
 * Launches a ragdoll clown and scores the pie and scene hits on it. Start walks the whole
 * transform hierarchy and collects each rigidbody. It gives every piece except the hat a
 * back-reference component, the Clown tag and a random upward impulse, then plays a launch sound.
 * The pieces report collisions back through the Collide methods, which award points, count hits
 * for achievements and share the pieFirstHit, groundHit, backdropHit and ballHit flags, so each
 * score depends on what has already happened to this clown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OldRagdollController : MonoBehaviour {

    ArrayList rigidPieces = new ArrayList();
    public Joint hatJoint;
    public int throwForce = 1400;

    public ParticleEmitter particlesPie;

    bool pieFirstHit = false;
    bool groundHit = false;
    bool backdropHit = false;
    bool ballHit = false;

    int hitsAny = 0;
    int hitsAir = 0;
    int hitsGround = 0;
    int hitsBackdrop = 0;
    int hitsBall = 0;

    AudioSource audioPlay;
    Collider[] initialIgnore;

    // Use this for initialization
    void Start()
    {
        //get all game objects!
        InitializePiece(transform);

        audioPlay = GetComponentInChildren(typeof(AudioSource)) as AudioSource;
        audioPlay.PlayOneShot(OldSoundManager.instance.getLaunchSound());

    }

    void InitializePiece(Transform start)
    {
        if (start.rigidbody != null)
        {
            rigidPieces.Add(start.rigidbody);
        }

        // The hat's rigidbody is collected above but gets no piece component, tag or launch force.
        if (start.rigidbody != null && start.name != "surface_hat")
        {
            OldRagdollPiece clownPiece = start.gameObject.AddComponent("OldRagdollPiece") as OldRagdollPiece;
            clownPiece.rc = this;
            start.gameObject.tag = "Clown";


            // Y is fixed at 2 and the vector is normalized, so the push always has size throwForce
            // and points mostly upward. For example, (1, 2, 0.2) has a length of about 2.245,
            // which gives an upward share of about 0.89.
            float randomX = Random.Range(-1.0f, 1.0f);
            float randomY = 2.0f;
            float randomZ = Random.Range(-0.1f, 0.2f);
            Vector3 randomDir = new Vector3(randomX, randomY, randomZ);
            randomDir = randomDir.normalized;
            start.rigidbody.AddForce(randomDir * throwForce);
        }

        foreach(Transform child in start)
        {
            InitializePiece(child);
        }
    }

    void DeleteRagdoll()
    {
        GameObject.Destroy(this.gameObject);
    }

    public void setIgnoreList(Collider[] initialIgnore)
    {
        this.initialIgnore = initialIgnore;
        // Invoke counts scaled game time, so collisions with these colliders return two game
        // seconds later.
        Invoke("ClearIgnore", 2.0f);
    }

    void ClearIgnore()
    {
        foreach (Rigidbody rigidBody in rigidPieces)
        {
            foreach (Collider initial in initialIgnore)
            {
                // Passing false turns collisions between each stored collider and each piece back
                // on.
                Physics.IgnoreCollision(initial, rigidBody.collider, false);
            }
        }
    }

    public void CollidePie(Collision collision)
    {

        OldDeliciousPie dp = collision.gameObject.GetComponent(typeof(OldDeliciousPie)) as OldDeliciousPie;

        if (dp == null)
            return;

        if (!dp.scoringActive)
            return;

        // lastRC remembers the clown this pie last touched, so repeated contacts between one pie
        // and one clown score only once until the pie touches another clown.
        if (dp.lastRC != this)
        {
            int oldRemaining = OldScoreManager.instance.getPointsRemaining();

            // The first scoring pie while the clown is airborne gives 10, later ones while it is
            // still airborne give 2, and any after it has touched the ground give 1. Pies landing
            // in the air, in the air again and then after landing score 10, 2 and 1.
            if (!pieFirstHit && !groundHit)
            {
                OldScoreManager.instance.scoreEvent(collision.contacts[0].point, 10, "+10 Air Hit");
                hitsAir++;
                hitsAny++;


            }
            else if (pieFirstHit && !groundHit)
            {
                OldScoreManager.instance.scoreEvent(collision.contacts[0].point, 2, "+2 Air Combo");
                hitsAir++;
                hitsAny++;

                if (hitsAir >= 5)
                    EvvivanAchievements.instance.Did(46);
            }
            else if (true)
            {
                OldScoreManager.instance.scoreEvent(collision.contacts[0].point, 1, "+1 Ground Hit");
                hitsGround++;
                hitsAny++;

                if (hitsGround >= 20)
                    EvvivanAchievements.instance.Did(47);

            }


            // From the second scoring hit on, the hat is unparented and its joint destroyed so it
            // falls free.
            if (pieFirstHit && hatJoint != null)
            {
                hatJoint.transform.parent = null;
                Destroy(hatJoint);
            }

            // The profile count grows once per clown, on its first scoring hit.
            if (!pieFirstHit)
            {
                int clownsHit = Evvivan.instance.profile.AddToInt("clownsHit", 1);

                if (clownsHit >= 1000)
                    EvvivanAchievements.instance.Did(45);
            }

            if (OldScoreManager.instance.getPointsRemaining() < 1 && oldRemaining > 0)
            {


            }

            pieFirstHit = true;
            audioPlay.PlayOneShot(OldSoundManager.instance.getHitSound());
            StartCoroutine("spawnParticles", collision.contacts[0].point);
        }
        dp.lastRC = this;

    }
    IEnumerator spawnParticles(Vector3 position)
    {
        ParticleEmitter particles = (Instantiate(particlesPie, position, Quaternion.identity)) as ParticleEmitter;
        yield return new WaitForSeconds(0.1f);
        particles.emit = false;
    }

    public void CollideStatic(Collision collision)
    {
        // From here on, pie hits score as ground hits and the backdrop no longer scores.
        groundHit = true;
    }

    public void CollideBackdrop(Collision collision)
    {
        // The backdrop and the ball each score at most once per clown, and the backdrop only
        // before the ground is touched.
        if (!backdropHit && !groundHit)
        {
            OldScoreManager.instance.scoreEvent(collision.contacts[0].point, 5, "+5 Back Slam");
            hitsBackdrop++;
            hitsAny++;

            if (hitsBackdrop > 0)
                EvvivanAchievements.instance.Did(48);
            
            audioPlay.PlayOneShot(OldSoundManager.instance.getHitSound());
        }

        backdropHit = true;
    }

    public void CollideBall(Collision collision)
    {
        if (!ballHit)
        {
            OldScoreManager.instance.scoreEvent(collision.contacts[0].point, 2, "+2 Ball Hit");
            hitsBall++;
            hitsAny++;

            if (hitsBall > 0)
                EvvivanAchievements.instance.Did(49);
            
            audioPlay.PlayOneShot(OldSoundManager.instance.getHitSound());
        }
        
        ballHit = true;
    }

    public void CollideClown(Collision collision)
    {
    }
}
