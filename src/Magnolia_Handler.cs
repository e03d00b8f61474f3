/*
 * On start, finds the player's Magnolia power-up, hands it this object's animator, and sets the
 * drone bool on the drone animator and the fly bool on the bug animator.
 */
using UnityEngine;
using System.Collections.Generic;

public class Magnolia_Handler : MonoBehaviour {

    public Magnolia magnoliaPowerup;
    public GameObject hip;
    public Animator drone;
    public Animator bug;
    public List<SpriteRenderer> platformSprite = new List<SpriteRenderer>();
    public ParticleSystem spray;

    // Use this for initialization
    void Start () {
        magnoliaPowerup = GameManager.Instance._playerState.GetComponent<Magnolia>();
        magnoliaPowerup.magnoliaAnim = GetComponent<Animator>();

        drone.SetBool("drone", true);
        bug.SetBool("fly", true);
    }
}
