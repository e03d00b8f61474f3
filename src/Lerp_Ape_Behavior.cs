/*
 * Moves the ape toward a target platform's latch point while this state runs. On entry it hides
 * the ape's roots and the player's hip; on exit it shows the roots again. With no target set, it
 * uses the platform the player is on. Arrival or three seconds snaps the ape into place, fires
 * place and restarts the analytics coroutine.
 */
using UnityEngine;

public class Lerp_Ape_Behavior : StateMachineBehaviour {

    private Ape_FSM_Handler _handler;
    public float lerpRate = 30;
    private float timer = 0;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _handler = animator.GetComponent<Ape_FSM_Handler>();

        foreach(GameObject apeRoot in _handler.Ape_Root)
            apeRoot.SetActive(false);
        _handler.george.hip.SetActive(false);

        timer = 0;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        timer += Time.deltaTime;

        if (!_handler.targetPlatform)
        {
            _handler.targetPlatform = TerrainGeneration.Instance.instantiatedPlatforms[TerrainGeneration.Instance.GeorgePlatform].transform;
        }
        _handler.ApeParent.position = Vector3.Lerp(_handler.ApeParent.position, _handler.targetPlatform.GetComponent<Platform>().latchPoint.transform.position, lerpRate * Time.deltaTime);

        // The three-second cap ends the move even if the slowing lerp has not yet come within 0.1
        // units of the target.
        if (Vector3.Distance(_handler.ApeParent.position, _handler.targetPlatform.GetComponent<Platform>().latchPoint.transform.position) < .1f || timer > 3)
        {
            _handler.ApeParent.position = _handler.targetPlatform.GetComponent<Platform>().latchPoint.transform.position;
            animator.SetTrigger("place");
            // Stopping it first keeps repeated arrivals from stacking several copies of the
            // coroutine.
            _handler.StopCoroutine("ApeSaveErrorAnalytics");
            _handler.StartCoroutine("ApeSaveErrorAnalytics");
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        foreach (GameObject apeRoot in _handler.Ape_Root)
            apeRoot.SetActive(true);
    }
}
