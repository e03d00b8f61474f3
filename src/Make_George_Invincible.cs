/*
 * Turns on the player's invincibility when this animator state is entered.
 */
using UnityEngine;

public class Make_George_Invincible : StateMachineBehaviour {

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameManager.Instance._playerState.Invincibility(true);
    }

}
