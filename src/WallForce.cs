/*
 * Pushes the player off a side wall when they stall there while an animator state machine runs.
 * Each update, a timer grows while the body is nearly still, above y 1 and beyond x ±3.63; after
 * 0.3 s, an impulse of 400 toward the centre fires, and death colliders switch off for 0.5 s.
 * Entering the state machine fetches the handler and body and resets every counter, so it must run
 * before any update.
 */
using UnityEngine;
public class WallForce : StateMachineBehaviour
{
    Player_FSM_Handler _handler;
    Rigidbody2D playerRb;
    float timer = 0;
    bool addForce = false;
    float colTimer = 0;
    bool colTimerStart = false;

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        //Stop the player sticking to the wall
        if (playerRb.velocity.magnitude < 0.1f)
        {
            if (_handler._playerData.transform.position.y > 1)
            {
                if (Mathf.Abs(_handler._playerData.transform.position.x) > 3.63f)
                {
                    timer += Time.deltaTime;
                }
                else
                {
                    timer = 0;
                }
            }
            else
            {
                timer = 0;
            }
        }
        else
        {
            timer = 0;
        }

        if (timer > 0.3f)
        {
            addForce = true;
            timer = 0;
        }

        if (addForce)
        {
            //Temporarily disable deathCol
            foreach (Collider2D c in _handler._playerData.deathCol)
            {
                c.enabled = false;
            }
            //Enable extra force to stop sticking to the wall
            playerRb.AddForce(-1 * Mathf.Sign(_handler._playerData.transform.position.x) * 400 * Vector2.right, ForceMode2D.Impulse);
            colTimerStart = true;
            addForce = false;
        }

        if (colTimerStart)
        {
            colTimer += Time.deltaTime;
            if (colTimer > 0.5f)
            {
                //Re-enable deathCol
                foreach (Collider2D c in _handler._playerData.deathCol)
                {
                    c.enabled = true;
                }
                colTimerStart = false;
                colTimer = 0;
            }
        }
    }

    override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        _handler = animator.GetComponent<Player_FSM_Handler>();
        playerRb = _handler._playerData.rb;
        timer = 0;
        addForce = false;
        colTimer = 0;
        colTimerStart = false;
    }
}
