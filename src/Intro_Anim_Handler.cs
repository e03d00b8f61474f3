/*
 * Holds a link from one animator back to the intro handler, plus the graphic that handler shows or
 * hides.
 */
using UnityEngine;

public class Intro_Anim_Handler : MonoBehaviour {

    public Intro_Run_Handler parentHandler;
    public GameObject graphic;
    public bool register;

    // Use this for initialization
    void Start ()
    {
        if(register)
        {
        }
    }

}
