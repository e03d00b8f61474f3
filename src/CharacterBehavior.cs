/*
 * Tracks which platform trigger the character is touching. lastTrigger keeps the most recent
 * non-null trigger, while lastframeTrigger copies currentTrigger as it stood at the end of the
 * previous Update, null included.
 */
using UnityEngine;

public class CharacterBehavior : MonoBehaviour
{
    [HideInInspector]
    public PlayerStateData _state;
    [HideInInspector]
    public Animator anim;

    public Platform_Triggers currentTrigger;
    [HideInInspector]
    public Platform_Triggers lastTrigger;
    public Platform_Triggers lastframeTrigger;

    [HideInInspector]
    public bool triggered = false;
    // Use this for initialization
    void Start()
    {
        _state = GetComponent<PlayerStateData>();
        anim = GetComponent<PlayerData>().animator;
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        // A null currentTrigger leaves lastTrigger untouched, so it still names the last platform
        // touched.
        if (currentTrigger)
        {
            lastTrigger = currentTrigger;
        }

        lastframeTrigger = currentTrigger;
    }


}
