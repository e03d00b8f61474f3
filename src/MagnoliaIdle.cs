/*
 * While this state runs, hides the handler's hip and platform sprites and mirrors the bug by
 * setting its x scale to −1.1. On exit, it shows the hip and sprites again using the handler
 * stored on entry, but leaves the bug mirrored.
 */
using UnityEngine;

public class MagnoliaIdle : StateMachineBehaviour {

    private Magnolia_Handler _handler;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _handler = animator.GetComponent<Magnolia_Handler>();
        _handler.hip.SetActive(false);
        foreach (SpriteRenderer sprite in _handler.platformSprite)
        {
            sprite.enabled = false;
        }
        _handler.bug.gameObject.transform.localScale = new Vector3(-1.1f, 1.1f, 1.1f);
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _handler.hip.SetActive(true);
        foreach(SpriteRenderer sprite in _handler.platformSprite)
        {
            sprite.enabled = true;
        }
    }
}
