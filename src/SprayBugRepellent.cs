/*
 * On entering the state, starts InfectedZone's MoveRedLineBack coroutine with 1, plays the
 * magnolia SFX, turns the handler's bug and plays its spray.
 */
using UnityEngine;

public class SprayBugRepellent : StateMachineBehaviour {
	Magnolia_Handler _handler;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		InfectedZone.Instance.StartCoroutine("MoveRedLineBack", 1);
		SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "magnolia_powerup");
		_handler = animator.GetComponent<Magnolia_Handler>();
		_handler.bug.SetBool("turn", true);
		_handler.spray.Play();
    }
}
