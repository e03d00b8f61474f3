/*
 * Handles rescuing a friend when the player enters its platform. It switches the player's animator
 * to the victory controller, starts the friend animation, reports the save, grants the buddy's
 * temporary power and plays the matching sound. OnUpdate later restores the normal controller.
 * OnGeorgeExit restores it at once and disables the component, so the rescue runs only once.
 */
using UnityEngine;

public class Friend_Platform_Property : Trigger_Properties 
{
    public Animator friendAnim;
	public GameObject test;
    public AnimatorOverrideController georgeVictoryAnim;
    public AnimatorOverrideController georgeNormalAnim;

    public enum Buddy
    {
        Ape,
        Shep,
        Tookie,
        Magnolia,
		COUNT	// Total Count
    };

    public Buddy currentBuddy;
    bool inHere;
    float timer = 0.0f;
	public override void OnGeorgeEnter()
	{
		GameManager.Instance._playerState.GetComponent<PlayerData>().animator.runtimeAnimatorController = georgeVictoryAnim;
		friendAnim.SetTrigger("start");

        GameManager.Instance.FriendSaved(currentBuddy);

        // Shep is the one buddy for which no friend is spawned beside the player.
        if (currentBuddy != Buddy.Shep)
            GameManager.Instance._playerState.GetComponent<PlayerData>().SpawnFriend(currentBuddy);

        // The power is passed as the enum's name string, such as "Ape".
        PowerUpManager.Instance.AddTempPower(currentBuddy.ToString());

        switch (currentBuddy)
        {
            case Buddy.Ape:HUDHandler.Instance.SetApeUsed(true);
                           SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "ape_save");
                break;
            case Buddy.Shep: SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "shep_save");
                break;
            case Buddy.Tookie: SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "tookie_save");
                break;
            case Buddy.Magnolia:HUDHandler.Instance.SetMagUsed(true);
                SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "magnolia_save");
                break;
        }

        inHere = true;
		base.OnGeorgeEnter();
	}

    public override void OnUpdate()
    {
        // After the player stops climbing, 1.2 seconds of accumulated time restore the normal
        // controller. The assignment then repeats every frame while the player is inside.
        if (inHere)
            if (!GameManager.Instance._playerState.GetComponent<PlayerData>().animator.GetBool("climb"))
            {
                timer += Time.deltaTime;
                if (timer > 1.2f)
                    GameManager.Instance._playerState.GetComponent<PlayerData>().animator.runtimeAnimatorController = georgeNormalAnim;
            }
        base.OnUpdate();
    }

    public override void OnGeorgeExit()
    {
        GameManager.Instance._playerState.GetComponent<PlayerData>().animator.runtimeAnimatorController = georgeNormalAnim;
        timer = 0.0f;
        base.OnGeorgeExit();
        inHere = false;
        enabled = false;
    }

}
