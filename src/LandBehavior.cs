/*
 * Handles touchdown on a platform. On state entry it makes the body kinematic, locks CanLand,
 * snaps the body onto the latch point's right axis and, except on the first landing, plays landing
 * sounds and triggers the platform's bounce animation under the player. Updates raise moveToLatch
 * after two physics steps and set landed once the body is near the latch or a second has passed;
 * exit releases the lock and moveToLatch.
 */
using UnityEngine;

public class LandBehavior : StateMachineBehaviour
{
    /// <summary>
    /// Re-read from the handler on entry and on every update, so any inspector value is
    /// overwritten.
    /// </summary>
    public Transform latchPoint;
    public float speed = 10f;
    private Transform myTransform;
    private Rigidbody2D myRB;
    private float timer = 0;


    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<Rigidbody2D>().isKinematic = true;

        animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CanLand>().landingLock = true;
        latchPoint = animator.GetComponent<Player_FSM_Handler>().latchPoint;

        myTransform = animator.GetComponent<Player_FSM_Handler>()._playerData.transform;
        myRB = animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<Rigidbody2D>();
        if (latchPoint)
        {

            // Projects the offset onto latchPoint.right, keeping the body's distance along that
            // axis and removing the perpendicular part; with the latch at (0,0), right (1,0) and
            // the body at (3,2), the body moves to (3,0).
            myRB.position = Vector2.Dot(myTransform.position - latchPoint.position, latchPoint.right) * latchPoint.right + latchPoint.position;
        }
       

        if (animator.GetBool("vine"))
        {
            animator.GetComponent<Player_FSM_Handler>().snapToLatch = true;
        }
        timer = 0;


        // Sounds and the bounce animation are skipped on the first landing, after climbing and
        // outside the Playing HUD state; bounce and tree landings skip only the sounds.
        if (!animator.GetComponent<Player_FSM_Handler>().firstTime && !animator.GetBool("climbSound") && HUDManager.Instance.GetState() == HUDManager.HUDState.Playing)
        {
            if (!animator.GetBool("bounce") && !animator.GetBool("tree"))
            {
                if (LevelManager.Instance.currentArt != LevelManager.LevelArt.Waterfall)
                {
                    SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "land_platform");
                }
                else
                {
                    SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "land_grass2");
                }
                SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "short_platform_slide");
            }
            


            if (animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CanLand>().currentTrigger &&
                    animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CanLand>().currentTrigger.parent.boompAnimator)
            {

                // The animator is moved to the player's world x, then its saved local y is
                // restored, so it follows the player only horizontally before its trigger fires.
                float yPos = animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CanLand>().currentTrigger.parent.boompAnimator.transform.localPosition.y;
                animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CanLand>().currentTrigger.parent.boompAnimator.gameObject.transform.position = new Vector3(animator.GetComponent<Player_FSM_Handler>()._playerData.transform.position.x,
                    animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CanLand>().currentTrigger.parent.boompAnimator.gameObject.transform.position.y,
                    animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CanLand>().currentTrigger.parent.boompAnimator.gameObject.transform.position.z);
                animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CanLand>().currentTrigger.parent.boompAnimator.gameObject.transform.localPosition = new Vector3(animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CanLand>().currentTrigger.parent.boompAnimator.gameObject.transform.localPosition.x,yPos,
                     animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CanLand>().currentTrigger.parent.boompAnimator.gameObject.transform.localPosition.z);
                animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CanLand>().currentTrigger.parent.boompAnimator.SetTrigger(animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CanLand>().currentTrigger.parent.animTrigger);
            }
        }
    }



    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        timer += Time.deltaTime;

        // With a fixed step of 0.02 s, this waits until more than 0.04 s, two physics steps, have
        // passed before the handler starts moving toward the latch.
        if(timer > 2*Time.fixedDeltaTime)
        {
            animator.GetComponent<Player_FSM_Handler>().moveToLatch = true;
        }

        latchPoint = animator.GetComponent<Player_FSM_Handler>().latchPoint;
        if (latchPoint)
        {
            // Reaching within 0.1 units or a one-second timeout ends the landing; without a latch
            // point, landed is never set here.
            if (Vector2.Distance(myTransform.position, latchPoint.position) < 0.1f || timer > 1)
            {
                animator.SetBool("landed", true);
            }
        }


    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Undoes the lock and the movement flag set during this state.
        animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CanLand>().landingLock = false;

        animator.GetComponent<Player_FSM_Handler>().moveToLatch = false;
    }
}
