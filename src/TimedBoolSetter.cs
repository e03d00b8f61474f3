/*
 * Sets boolName to value on every update once time seconds have passed since entry; the timer
 * restarts on each entry.
 */
using UnityEngine;

public class TimedBoolSetter : StateMachineBehaviour {
	public string boolName;
	public bool value;
	public float time = 3;
	float timer = 0;
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		timer = 0;
	}
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		timer += Time.deltaTime;
		if(timer >= time){
			animator.SetBool(boolName,value);
		}
	}
}
