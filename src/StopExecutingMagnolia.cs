/*
 * Does nothing on entry; on leaving the state, stops the Magnolia power-up executing, deactivates
 * it on the player and removes it from the temp loadout.
 */
using UnityEngine;

public class StopExecutingMagnolia : StateMachineBehaviour {
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		animator.GetComponent<Magnolia_Handler>().magnoliaPowerup.executing = false;
		GameManager.Instance._playerState.GetComponent<Magnolia>().active = false;
		PowerUpManager.Instance.RemoveTempPower("Magnolia");
    }
}
