/*
 * When the bat's turn animation state exits, flips the bat sprite and clears the "turn" flag that
 * BatCircle set.
 */
using UnityEngine;

public class BatTurnBehaviour : StateMachineBehaviour
{

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.GetComponent<BatCircle>().FlipSprite();
        animator.SetBool("turn", false);
    }
}
