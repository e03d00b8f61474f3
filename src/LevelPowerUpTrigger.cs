/*
 * Pickup placed in the level. On Start it picks its sprite by the targetBehavior name, looks up
 * its shop title and pop-up message, and registers with a parent Platform. TriggerPowerup finds
 * the player component named by targetBehavior and calls its Enter. It then sets the powerup
 * animation, records power-up chunks in save data, and destroys the pickup one frame later.
 */
using UnityEngine;
using System;
using System.Collections;
public class LevelPowerUpTrigger : MonoBehaviour {
	public string targetBehavior;
	public Sprite bugBonus;
	public Sprite jungleLottery;
	public Sprite ointment;
	public Sprite superBounce;
	public Sprite treeHugger;
	public Sprite stickyBoots;
	public Sprite steelBoots;
	private SpriteRenderer spriteRend;
    public AnimatorOverrideController flex;
	string m_PowerName;
	string m_Message;
	[HideInInspector]
	public bool isPowerUpChunk = false;

    //Anything added to here should be added to SaveData too. just add another bool int he dictionary array initialization.
	public enum PowerUps
	{
		BugBonus = 0,
		JungleLottery,
		Ointment,
		SuperBounce,
		TreeHugger,
		StickyBoots,
		SteelBoots,
		COUNT
	}

	
	void Start() {
		spriteRend = GetComponent<SpriteRenderer>();
		InitializePowerUp(targetBehavior);
		// transform.parent is read unconditionally here, so the pickup must have a parent. It
		// registers only when that parent has a Platform.
		if(transform.parent.GetComponent<Platform>()) {transform.parent.GetComponent<Platform>().myPowerUp = this;}
	}
	
	/// <summary>
	/// A name that matches no case leaves the renderer's sprite unchanged.
	/// </summary>
	private void InitializePowerUp(string behaviour) {
		switch(behaviour) {
		case "BugBonus":
			spriteRend.sprite = bugBonus;
			break;
		case "JungleLottery":
			spriteRend.sprite = jungleLottery;
			break;
		case "Ointment":
			spriteRend.sprite = ointment;
			break;
		case "SuperBounce":
			spriteRend.sprite = superBounce;
			break;
		case "TreeHugger":
			spriteRend.sprite = treeHugger;
			break;
		case "StickyBoots":
			spriteRend.sprite = stickyBoots;
			break;
		case "SteelBoots":
			spriteRend.sprite = steelBoots;
			break;
		}
		PowerDetails();
	}
	void PowerDetails() {
		// Every listing is scanned. If several share the Literal, the last match wins; if none
		// matches, the name and message stay null.
		for(int i = 0; i < PowerUpManager.Instance.ShopListings.Count; i++) {

			if(PowerUpManager.Instance.ShopListings[i].Literal == targetBehavior)
			{
				m_PowerName = PowerUpManager.Instance.ShopListings[i].Title;
				m_Message = PowerUpManager.Instance.ShopListings[i].PopUpMessage;
			}

		}
	}
	public void TriggerPowerup ()
    {
        // Needs a player component whose type name equals targetBehavior, and a player that is not
        // dead.
        if(GameManager.Instance._playerState.GetComponent(targetBehavior) && GameManager.Instance._playerState.currentState != PlayerStateData.PlayerState.Dead)
        {
            // && binds tighter than ||, so Playing allows every power-up while Replay allows all
            // except BugBonus and JungleLottery.
            if (GameManager.Instance.GetState() == GameManager.GameState.Playing || 
                GameManager.Instance.GetState() == GameManager.GameState.Replay && targetBehavior != "BugBonus" && targetBehavior != "JungleLottery") 
            {
				SoundManager.Instance.PlaySound(SoundManager.SoundType.SFX, "powerup_collect");
				// SuperBounce needs its current platform and a launch target platform set before
				// its Enter runs.
				if(targetBehavior == "SuperBounce"){
					GameManager.Instance._playerState.GetComponent<SuperBounce>().current = transform.parent.GetComponent<Platform>();
                    GameManager.Instance._playerState.GetComponent<SuperBounce>().target = TerrainGeneration.Instance.ReadyShepLaunch(GameManager.Instance._playerState.gameObject.GetComponent<SuperBounce>().bounceHeight).GetComponent<Platform>(); 
				}
				(GameManager.Instance._playerState.GetComponent(targetBehavior) as LevelPowerUpBehavior).Enter();
				// The powerup animation is skipped while climbed is set. The flex override
				// controller is also skipped for SuperBounce.
				if(!GameManager.Instance._playerState.GetComponent<PlayerData>().animator.GetBool("climbed")) {
                    GameManager.Instance._playerState.GetComponent<PlayerData>().animator.SetBool("powerup", true); 
					if(targetBehavior != "SuperBounce") {
						GameManager.Instance._playerState.GetComponent<PlayerData>().animator.SetBool("landIdle", true); 
                        GameManager.Instance._playerState.GetComponent<PlayerData>().animator.runtimeAnimatorController = flex;
					}
				}
                if (isPowerUpChunk)
                {
                    // Enum.Parse turns the name into its PowerUps index, for example Ointment
                    // becomes 2. A name not in the enum throws here.
                    GameManager.saveData.PowerUpChunks[(int)Enum.Parse(typeof(LevelPowerUpTrigger.PowerUps), targetBehavior)] = true;
                }
				// Destroy is deferred by one frame through GoToDie.
				StartCoroutine(GoToDie());
			}
		}
	}
	
	IEnumerator GoToDie() {
		yield return null;
		Destroy(gameObject);
	}
}
