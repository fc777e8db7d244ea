/*
 * Speeds up player and auto-player cars while they stay inside this trigger. The push goes along
 * the board's right axis or against it, depending on speeddir, and only once the car already moves
 * that way at 5 units per second or faster. The push grows with body mass, and mGmlist makes the
 * boost sound play once per stay, with each car cleared again when it leaves.
 */
using System.Collections.Generic;
using UnityEngine;

public class AddSpeeed : MonoBehaviour {

    public enum SpeedDir
    {
        LeftToRight,
        RightToLeft
    }

    public SpeedDir speeddir;
    public float Force = 10;

    /// <summary>
    /// Cars that have already played the boost sound during their current stay; OnTriggerExit2D
    /// removes them.
    /// </summary>
    List<GameObject> mGmlist = new List<GameObject>();
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Player")||other.CompareTag("AutoPlayer"))
        {
            Rigidbody2D body = other.GetComponent<Rigidbody2D>();
            //车辆质量越大 加速力度越大 最多为原力度
            float mass;
            // Mass factor: a body of mass 7.5 gets 0.5 of Force, and any body of mass 15 or more
            // is capped at the full Force.
            mass = body.mass / 15f;
            if (mass >= 1)
            {
                mass = 1;
            }

            // A stopped car gets no force: velocity.x must be at least 5 for LeftToRight, or at
            // most -5 for RightToLeft.
            if (body.velocity.x >= 5 && speeddir == SpeedDir.LeftToRight)
            {
                // The sound plays only while the car's Renderer is seen by some camera and the car
                // is not already listed.
                if (other.GetComponent<Renderer>().isVisible && !mGmlist.Contains(other.gameObject))
                {
                    //播放提速音效
                    App.MgrAudio.MultPlay("engine_rev", 1f, 1f);
                    mGmlist.Add(other.gameObject);
                }

                body.AddForce(transform.right * Force * mass);
            }

            if (body.velocity.x <= -5 && speeddir == SpeedDir.RightToLeft)
            {
                if (other.GetComponent<Renderer>().isVisible && !mGmlist.Contains(other.gameObject))
                {
                    //播放提速音效
                    App.MgrAudio.MultPlay("engine_rev", 1f, 1f);
                    mGmlist.Add(other.gameObject);
                }
                body.AddForce(-transform.right * Force * mass);
            }
        }

    }

    private void OnTriggerExit2D(Collider2D other)
    {
        // Removing a collider that is not in the list does nothing, so any collider leaving is
        // harmless.
        mGmlist.Remove(other.gameObject);
    }
}
