using UnityEngine;

public class RandomSetter : StateMachineBehaviour {

	// OnStateMachineEnter is called when entering a state machine via its Entry Node
	override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash) {
		animator.SetFloat("randomFloat",Random.Range(0f,3f));
	}
}
