/*
 * A friend power-up that, while active and the player is alive, starts the Magnolia animation once
 * the infection timer has run out. Until then, it keeps Magnolia's parent on the side opposite the
 * player. When georgeInside turns false, or the player climbs more than one unit above the bug
 * line while the blue line shows, it resumes the infection with the normal material and a full
 * timer, and sets each listed red bug back to following.
 */
using UnityEngine;
using System.Collections.Generic;

public class Magnolia : FriendPowerUp {

    public bool executing = false;

    public Animator magnoliaAnim;
    public GameObject MagnoliaParent;

    public bool georgeInside = false;
    private bool lastGeorgeInside = false;

    public Material magnoliaMat, normalMat;
    public float xOffset = 5;

	// Update is called once per frame
	void Update ()
    {
        if (MagnoliaParent)
        {
            // executing blocks repeats, so start is triggered once until something else clears the
            // flag.
            if (active && InfectedZone.Instance.infectedTimer <=0 && !executing && GameManager.Instance._playerState.currentState != PlayerStateData.PlayerState.Dead)
            {
                magnoliaAnim.SetTrigger("start");
                executing = true;
                georgeInside = true;
            }
            if (!executing)
            {
                // Uses the sign of the player's x: a player at x = 3 puts the parent at −xOffset,
                // turned 180° about y; Mathf.Sign gives 1 for 0.
                float positionScale = Mathf.Sign(GameManager.Instance._playerState.transform.position.x);
                MagnoliaParent.transform.position = new Vector3(-positionScale * xOffset, transform.position.y, MagnoliaParent.transform.position.z);
                if (positionScale > 0)
                    MagnoliaParent.transform.rotation = Quaternion.Euler(0, 180, 0);
                else
                    MagnoliaParent.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            // Comparing with lastGeorgeInside reacts only on the frame georgeInside goes from true
            // to false.
            if ((!georgeInside && lastGeorgeInside) || (george.transform.position.y > GameManager.Instance.bugLineIndicator.position.y + 1 && InfectedZone.Instance.blueLine.gameObject.activeSelf))
            {
                InfectedZone.Instance.ResumeInfection();
                InfectedZone.Instance.blueLine.gameObject.SetActive(false);
                InfectedZone.Instance.SetInfectionMaterial(normalMat);
                InfectedZone.Instance.Move();
                InfectedZone.Instance.infectedTimer = InfectedZone.Instance.infectedDuration;
                foreach (BugBehaviour red in redBugs)
                {
                    if (red != null)
                    {
                        red.isMagonliaActive = false;
                        red.SetState(BugBehaviour.EnemyState.Follow);
                    }
                }
            }
            lastGeorgeInside = georgeInside;
        }
    }

    public List<BugBehaviour> redBugs = new List<BugBehaviour>();


}
