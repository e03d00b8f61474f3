/*
 * Collectible boot power-up that swaps boot sprites. Enter applies the steel sprites before the
 * base Enter runs. Exit clears every boot sprite, then reapplies the sticky boots' sprites if
 * those are still executing.
 */
using UnityEngine;
using System.Collections.Generic;

public class SteelBoots : CollectiblePowerUps {
	
	public Sprite topGraphics;
	public Sprite botomGraphics;
	public StickyBoots alternateBoots;
	public List<SpriteRenderer> bootTop = new List<SpriteRenderer>();
	public List<SpriteRenderer> bootFoot = new List<SpriteRenderer>();
	public string footName = "Left";
	
	public override void Enter () {
		AddBootSprites(true);
		
		base.Enter ();
	}
	
	protected override void Exit () {
		AddBootSprites(false);
		if(alternateBoots.isExecuting) {
			alternateBoots.AddBootSprites(true);
		}
		base.Exit ();
	}
	
	/// <summary>
	/// When adding, a renderer is filled only if it is empty or its object name contains footName.
	/// This lets both boot types show at once, for example steel on Left and sticky on Right.
	/// </summary>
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
}
