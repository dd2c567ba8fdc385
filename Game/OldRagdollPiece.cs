/*
 * Routes each collision of one ragdoll piece to its controller by the other object's tag, and
 * ignores tags other than Clown, Pie, Ground, Backdrop and Ball.
 */
using UnityEngine;

public class OldRagdollPiece : MonoBehaviour {

    public OldRagdollController rc;

    void OnCollisionEnter( Collision collision ){

        switch (collision.gameObject.tag)
        {
            case "Clown":

                OldRagdollPiece rp = collision.gameObject.GetComponent(typeof(OldRagdollPiece)) as OldRagdollPiece;
                // Contacts between pieces of the same ragdoll are dropped, so only another clown's
                // pieces reach CollideClown.
                if(rp.rc != this.rc)
                    rc.CollideClown(collision);
                break;
            case "Pie":
                rc.CollidePie(collision);
                break;
            case "Ground":
                rc.CollideStatic(collision);
                break;
            case "Backdrop":
                rc.CollideBackdrop(collision);
                break;
            case "Ball":
                rc.CollideBall(collision);
                break;
            default:
                return;
        }

    }
}
