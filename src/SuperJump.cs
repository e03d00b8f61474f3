/*
 * Gives a straight vertical jump of verticalForce and shows the jet and smoke from Enter to Exit.
 * Execute disables the player's collider while rising in the air. ExitCondition ends the power-up
 * once the player falls with the collider still off, and Exit turns the collider back on.
 */
using UnityEngine;

public class SuperJump : LevelPowerUpBehavior
{
	public float verticalForce = 1000f;
    private PullAndRelease input;
    private PlayerData _data;
    private PlayerStateData _state;

    public SpriteRenderer jet;
    public ParticleSystem smoke;

	// Use this for initialization
	void Start ()
    {
        input = GetComponent<PullAndRelease>();
        _data = GetComponent<PlayerData>();
        _state = GetComponent<PlayerStateData>();
	}

    public override void Enter()
    {
        // Input stays enabled here; only its unlock and started flags are cleared.
        input.unlock = false;
        input.started = false;
        _data.flickForce = verticalForce * Vector2.up;
        _data.animator.SetBool("jumpReady", true);
        jet.gameObject.SetActive(true);
        smoke.Play();
        base.Enter();
    }

    protected override void Execute()
    {
        _data.animator.SetBool("jumpReady", true);
        if(_state.currentState == PlayerStateData.PlayerState.InAir)
        {

            if(_data.rb.velocity.y > 0)
            {
                _data.animator.GetComponent<Collider2D>().enabled = false;
            }
        }
        base.Execute();
    }

    protected override bool ExitCondition()
    {
        if(_state.currentState == PlayerStateData.PlayerState.InAir)
        {
            // Only a fall returns here; rising or grounded always gives false.
            if(_data.rb.velocity.y < 0)
            return !_data.animator.GetComponent<Collider2D>().enabled;
            
        }
        return false;
    }

    protected override void Exit()
    {
        _data.animator.SetBool("jumpReady", false);
        _data.animator.GetComponent<Collider2D>().enabled = true;
        jet.gameObject.SetActive(false);
        smoke.Stop();
        base.Exit();
    }
}
