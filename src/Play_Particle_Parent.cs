/*
 * Applies the same leaf-particle logic as the per-state variant, but fires when the animator
 * enters or leaves a whole sub-state machine rather than a single state. The handler is cached on
 * entry and reused on exit.
 */
using UnityEngine;

public class Play_Particle_Parent : StateMachineBehaviour
{
    public bool playOnEnter = true;
    public bool playOnExit = false;

    private Player_FSM_Handler _handler;
    override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        _handler = animator.GetComponent<Player_FSM_Handler>();
        // A missing trigger or particle skips playback, while a trigger with no
        // Moving_Platform_Property, or with that component disabled, still plays.
        if (playOnEnter)
            if (_handler._playerData.GetComponent<CanLand>().currentTrigger)
                if (_handler._playerData.GetComponent<CanLand>().currentTrigger.leafParticle)
                    if (!_handler._playerData.GetComponent<CanLand>().currentTrigger.GetComponent<Moving_Platform_Property>() ||
                    !_handler._playerData.GetComponent<CanLand>().currentTrigger.GetComponent<Moving_Platform_Property>().enabled)
                    {
                        _handler._playerData.GetComponent<CanLand>().currentTrigger.leafParticle.Play();
                    }
    }

    override public void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        // Exit reads the handler stored during OnStateMachineEnter, so it needs an earlier entry
        // on the same behaviour.
        if (playOnExit)
            if (_handler._playerData.GetComponent<CanLand>().currentTrigger)
                if (_handler._playerData.GetComponent<CanLand>().currentTrigger.leafParticle)
                    if (!_handler._playerData.GetComponent<CanLand>().currentTrigger.GetComponent<Moving_Platform_Property>() ||
                    !_handler._playerData.GetComponent<CanLand>().currentTrigger.GetComponent<Moving_Platform_Property>().enabled)
                    {
                        _handler._playerData.GetComponent<CanLand>().currentTrigger.leafParticle.Play();
                    }

    }
}
