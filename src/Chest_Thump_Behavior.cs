using UnityEngine;

public class Chest_Thump_Behavior : StateMachineBehaviour
{
    private float startHeight;
    public AnimatorOverrideController chestThump;
    public System.Collections.Generic.List<AnimatorOverrideController> longJump = new System.Collections.Generic.List<AnimatorOverrideController>();
    private Player_FSM_Handler _handler;
    public float height = 10;

    // OnStateMachineEnter is called when entering a state machine via its Entry Node
    override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash){
        _handler = animator.GetComponent<Player_FSM_Handler>();

        startHeight = _handler._playerData.transform.position.y;
    }

    // OnStateMachineExit is called when exiting a state machine via its Exit Node
    override public void OnStateMachineExit(Animator animator, int stateMachinePathHash){
        if(_handler._playerData.transform.position.y > startHeight + height){
            animator.SetBool("landIdle",true);
            animator.runtimeAnimatorController = longJump[Random.Range(0,longJump.Count)];
        }
    }
}
