/*
 * Re-enables this object's own collider after it has been turned off, once the player is grounded
 * on a trigger other than the assigned vine.
 */
using UnityEngine;

public class Enable_Snake : MonoBehaviour {

    private Collider2D myCol;
    public Landable_Trigger _vine;

    // Use this for initialization
    void Start()
    {
        myCol = GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!myCol.enabled)
        {
            if (GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Grounded
                && GameManager.Instance._playerState.GetComponent<CanLand>().currentTrigger != _vine ) {
                myCol.enabled = true;
            }
        }
    }
}
