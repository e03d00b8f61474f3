/*
 * Runs the bounce-pad state. On entry it tells the handler to pull the player onto the latch point
 * and counts the bounce. Each frame it requests a jump only once both the prep time has passed and
 * the snap has finished. On exit it clears the landing flag, stops snapping and plays the bouncer
 * landing sound.
 */
using UnityEngine;
public class BounceBehavior : StateMachineBehaviour
{
    public Transform latchPoint;
    public float bouncePrepTime = 1;
    float timer = 0;
    Vector3 locScale;
    Vector3 pos;
    Rigidbody2D myRB;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The latch point is read from the handler on every entry, so any value set on this field
        // in the Inspector is replaced.
        latchPoint = animator.GetComponent<Player_FSM_Handler>().latchPoint;
        timer = 0;
        myRB = animator.GetComponent<Player_FSM_Handler>()._playerData.GetComponent<Rigidbody2D>();
        animator.GetComponent<Player_FSM_Handler>().snapToLatch = true;
        // The handler's bounce counter grows by one on every entry and is never reset here.
        animator.GetComponent<Player_FSM_Handler>().noOfBouncy++;
		animator.SetBool ("bounceSound", true);
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Transform myTransform = animator.GetComponent<Player_FSM_Handler>()._playerData.transform;

        timer += Time.deltaTime;
        // Both conditions must hold. With bouncePrepTime 1, a player still 0.1 units from the
        // latch after 1.5 s keeps waiting until it is within 0.05.
        if (timer >= bouncePrepTime && Vector3.Distance(myTransform.position, animator.GetComponent<Player_FSM_Handler>().latchPoint.position) < 0.05f)
        {
            animator.GetComponent<Player_FSM_Handler>().snapToLatch = false;
            animator.SetBool("jump", true);
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("landed", false);
        timer = 0;
        animator.GetComponent<Player_FSM_Handler>().snapToLatch = false;
        SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "land_bouncer");
    }
}
