/*
 * Plays one voice line when the hero enters this state machine after a bonk, drawing from later
 * sound sets as he climbs. t starts at the chosen clip's length. Once t runs out during updates,
 * the CollisionDetector is marked as having played its first sound, and that blocks further lines.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bonk_First_Sound : StateMachineBehaviour {
    private float t = 1f;

    public List<DeathSoundData> _deathSounds = new List<DeathSoundData>();
    public float minHeightCutOff = 100f;

    //Called Once per frame while that SMB is executing
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        t -= Time.deltaTime;
        if (t <= 0f) {
            animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CollisionDetector>().firstSoundPlayed = true;
        }
    }

    //Called when the Animator enters any state within the Layer's StateMachine.
    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash) {
        if (animator.GetBool("bonked") && !animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<CollisionDetector>().firstSoundPlayed) {
            float DISTANCE_OF_NEW_SCREEN_SPACE = 30f * minHeightCutOff / GameManager.Instance.heightPerWorldUnit;//This many platforms away from a new screen space.

            // Example: minHeightCutOff 100 and heightPerWorldUnit 10 give a 300-unit step. At y
            // 650 the index range is 0..1, because the int upper bound is excluded, and it is
            // capped by the list size. Below y 300 the range is 0..0, so index 0 is returned.
            int deathNo = Random.Range(0, Mathf.Min((int)(animator.GetComponent<Player_FSM_Handler>()._playerData.transform.position.y / DISTANCE_OF_NEW_SCREEN_SPACE), _deathSounds.Count));
            int soundNo = Random.Range(0, _deathSounds[deathNo].sound.Count);
            t = _deathSounds[deathNo].soundLength;
            SoundManager.Instance.PlaySound(SoundManager.SoundType.Voice, _deathSounds[deathNo].sound[soundNo]);
        } else {
            // No line is played here, so zero lets the next update set firstSoundPlayed at once.
            t = 0f;
        }
    }

    //Called when the Animator exits the state machine.
    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash) {
        t = 1f;
    }
}
