/*
 * Handles standing on a platform.
 */
using UnityEngine;

public class GroundedIdleBehavior : StateMachineBehaviour
{
    public Transform latchPoint;

    Transform myTransform;
    Rigidbody2D myRB;

    /// <summary>
    /// Outside replay, entry caches the latch data, unlocks the controller after the first time
    /// unless the tutorial is on, and may record the landed platform. In every case it turns latch
    /// snapping on.
    /// </summary>
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!GameManager.Instance.isReplay())
        {
            latchPoint = animator.GetComponent<Player_FSM_Handler>().latchPoint;
            myTransform = animator.GetComponent<Player_FSM_Handler>()._playerData.transform;
            myRB = animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<Rigidbody2D>();

            // Single & evaluates both sides, so the tutorial state is always queried.
            if (!animator.GetComponent<Player_FSM_Handler>().firstTime & !HUDHandler.Instance.GetTutState())
            {
                animator.GetComponent<Player_FSM_Handler>()._playerData.characterController.unlock = true;
            }

            // GeorgePlatform is used as an index into instantiatedPlatforms, and the platform's
            // first child must carry both Moving_Platform_Property and Flip_Platform_Property.
            GameObject landedPlatformGO = TerrainGeneration.Instance.instantiatedPlatforms[TerrainGeneration.Instance.GeorgePlatform];
            
            // Flip fix
            GameObject graphic = TerrainGeneration.Instance.instantiatedPlatforms[TerrainGeneration.Instance.GeorgePlatform].transform.GetChild(0).gameObject;

            // landedPlatform is updated only for a platform not tagged "Vine" whose moving and
            // flip properties are both disabled; otherwise it keeps its earlier value.
            if (landedPlatformGO.tag != "Vine" && !graphic.GetComponent<Moving_Platform_Property>().enabled && !graphic.GetComponent<Flip_Platform_Property>().enabled)
            {
                animator.GetComponent<Player_FSM_Handler>().landedPlatform = TerrainGeneration.Instance.GeorgePlatform;
            }
        }

        animator.GetComponent<Player_FSM_Handler>().snapToLatch = true;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // jumpReady ends the idle: snapping stops and "jump" is raised, which BounceBehavior also
        // uses to leave its state.
        if (animator.GetBool("jumpReady"))
        {
            animator.GetComponent<Player_FSM_Handler>().snapToLatch = false;
            animator.SetBool("jump", true);
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Landing and snapping are cleared only when the exit is caused by a jump.
        if (animator.GetBool("jump"))
        {
            animator.SetBool("landed", false);
            animator.GetComponent<Player_FSM_Handler>().snapToLatch = false;
        }
    }
}
