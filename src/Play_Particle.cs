/*
 * Plays the leaf particle of the landing trigger the player currently stands on when an animator
 * state is entered, exited, or both, depending on the two flags. The handler is fetched from the
 * animator's object on enter and reused on exit, so the exit hook depends on the enter hook having
 * run first on this behaviour.
 */
using UnityEngine;

public class Play_Particle : StateMachineBehaviour
{
    public bool playOnEnter = true;
    public bool playOnExit = false;

    private Player_FSM_Handler _handler;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _handler = animator.GetComponent<Player_FSM_Handler>();
        // Each nested check guards the next: a trigger must exist and own a leaf particle, and
        // playback is skipped while the trigger carries an enabled Moving_Platform_Property.
        if (playOnEnter)
            if (_handler._playerData.GetComponent<CanLand>().currentTrigger)
                if (_handler._playerData.GetComponent<CanLand>().currentTrigger.leafParticle)
                    if (!_handler._playerData.GetComponent<CanLand>().currentTrigger.GetComponent<Moving_Platform_Property>() ||
                    !_handler._playerData.GetComponent<CanLand>().currentTrigger.GetComponent<Moving_Platform_Property>().enabled)
                    {
                        _handler._playerData.GetComponent<CanLand>().currentTrigger.leafParticle.Play();
                    }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Reads the handler that OnStateEnter stored.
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
