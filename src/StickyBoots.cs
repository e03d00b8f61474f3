/*
 * Sticky boot power-up that shares boot renderers with SteelBoots. Enter stops any pending removal
 * and applies its sprites. Exit hands sprite removal to a coroutine, so the graphics stay until
 * the player has landed and then left the ground again. After removal, the steel boots' sprites
 * are restored if they are still executing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StickyBoots : CollectiblePowerUps {
	
	
	public Sprite topGraphics;
	public Sprite botomGraphics;
	public SteelBoots alternateBoots;
	public List<SpriteRenderer> bootTop = new List<SpriteRenderer>();
	public List<SpriteRenderer> bootFoot = new List<SpriteRenderer>();
	public string footName = "Right";
	IEnumerator coroutine;
	
	public override void Enter () {
		// Stopping coroutines first means a new pickup cannot be stripped by a removal left over
		// from a previous Exit.
		StopAllCoroutines();
		AddBootSprites(true);
		base.Enter ();
	}
	
	protected override void Exit () {
		coroutine = RemoveBootGraphics();
		StartCoroutine(coroutine);
		base.Exit ();
	}
	
	public void AddBootSprites(bool b) {
		if(b) {
			foreach(SpriteRenderer sr in bootTop) {
				if(sr.sprite==null || sr.gameObject.name.Contains(footName)) {
					sr.sprite = topGraphics;
				}
			}
			foreach(SpriteRenderer sr in bootFoot) {
				if(sr.sprite==null || sr.gameObject.name.Contains(footName)) {
					sr.sprite = botomGraphics;
				}
			}
		} else {
			foreach(SpriteRenderer sr in bootTop) {
				sr.sprite = null;
			}
			foreach(SpriteRenderer sr in bootFoot) {
				sr.sprite = null;
			}
		}
	}
	
	/// <summary>
	/// Polls once per frame, waiting first for Grounded and then for InAir. A player who is already
	/// airborne at Exit must land and take off again before the sprites clear.
	/// </summary>
	IEnumerator RemoveBootGraphics() {
		bool landed = false;
		while(true) {
			if(!landed) {
				if(GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Grounded) {
					landed = true;
				}
			} else {
				if(GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.InAir) {
					AddBootSprites(false);
					if(alternateBoots.isExecuting) {
						alternateBoots.AddBootSprites(true);
					}
					yield break;
				}
			}
			yield return null;
		}
	}
}
