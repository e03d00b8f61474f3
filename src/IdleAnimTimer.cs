using UnityEngine;

public class IdleAnimTimer : StateMachineBehaviour
{
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if(useFsm)
        {
            idleTime = animator.GetComponent<Player_FSM_Handler>().idleTime;
        }
        timer = 0;
	}

    private float timer = 0;
    public float idleTime = 3;
    public bool useFsm = false;

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (!InputManager.Instance.isSwipe)
        {
            if(HUDManager.Instance.GetState() == HUDManager.HUDState.Playing)
                timer += Time.deltaTime;
        }
        if (timer > idleTime)
            animator.SetBool(boolToChange, true);
        else if(GameManager.Instance.timeMode == GameManager.TimeMode.Night && (HUDManager.Instance.GetState() == HUDManager.HUDState.Loading || HUDManager.Instance.GetState() == HUDManager.HUDState.PreGame))
        {
            animator.SetBool(boolToChange, true);
        }
	}

    public string boolToChange = "playerIdle";
}
