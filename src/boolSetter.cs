// Bool Setter for the Animator

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lists are filled in the inspector for each state, and empty lists make the callbacks do
/// nothing.
/// </summary>
public class boolSetter : StateMachineBehaviour
{
    //This will change booleans after the state has been entered
    public List<string> OnEnterTrue = new List<string>();
    public List<string> OnEnterFalse = new List<string>();
    //This will change booleans after the state has been exited
    public List<string> OnExitTrue = new List<string>();
    public List<string> OnExitFalse = new List<string>();

    /// <summary>
    /// Runs the true list, then the false list, so a name present in both ends up false after
    /// entry.
    /// </summary>
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        foreach (string name in OnEnterTrue)
        {
            animator.SetBool(name, true);
        }
        foreach (string name in OnEnterFalse)
        {
            animator.SetBool(name, false);
        }
    }

    /// <summary>
    /// Mirrors entry with the exit lists, and the false list again wins on any shared name.
    /// </summary>
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        foreach (string name in OnExitTrue)
        {
            animator.SetBool(name, true);
        }
        foreach (string name in OnExitFalse)
        {
            animator.SetBool(name, false);
        }
    }
}
