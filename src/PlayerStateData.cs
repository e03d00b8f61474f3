/*
 * Holds the player's movement state and orientation, registers itself with GameManager on Awake,
 * and switches global 2D gravity off and back to its starting value. Invincibility is an animator
 * flag armed by Invincibility and released by Update once ResetInvincibility has run and the
 * player is grounded.
 */
using UnityEngine;

/// <summary>
///  Holds the state of the player in the game. Can be expanded to store a lot more data pertaining to the player
/// </summary>

public class PlayerStateData : MonoBehaviour
{
    // -- FIELDS
    // States
    public PlayerState      currentState = PlayerState.Grounded;
    public PlayerOrientationState currentOrientation = PlayerOrientationState.Right;

    // -- MONOBEHAVIOUR CALLS
    void Awake()
    {
        // Gravity is saved here so ResetGravity can restore it after LowerGravity.
        GameManager.Instance._playerState = this;
        unaffectedGravity = Physics2D.gravity;
    }
    
    public void LowerGravity()
    {
        Physics2D.gravity = Vector2.zero;
    }

    public void ResetGravity()
    {
        Physics2D.gravity = unaffectedGravity;
    }

    public bool RIPD;
    public bool invinsible = false;
    public bool isBeingSaved;
    private Vector2 unaffectedGravity;

    /// <summary>
    /// Sets notInvincible to the opposite of _on and disarms the automatic release.
    /// </summary>
    public void Invincibility(bool _on)
    {
        GetComponent<PlayerData>().animator.SetBool("notInvincible", !_on);
        inviUnlock = false;
    }

    public bool resetting = false;

    private bool inviUnlock = false;

    public void ResetInvincibility()
    {
        inviUnlock = true;
    }

    void Update()
    {
        // After ResetInvincibility, grounding ends invincibility.
        if(inviUnlock && currentState == PlayerStateData.PlayerState.Grounded 
        && !GetComponent<PlayerData>().animator.GetBool("notInvincible"))
        {
            GetComponent<PlayerData>().animator.SetBool("notInvincible",true);
        }

        // While invincible, dead is forced false every frame.
        if(!GetComponent<PlayerData>().animator.GetBool("notInvincible"))
        {
            GetComponent<PlayerData>().animator.SetBool("dead", false); 
        }
    }

    public enum PlayerOrientationState
    {
        Left,
        Right
    }

    public enum PlayerState
    {
        Grounded,
        InAir,
        Swinging,
        Dead
    }
}
