/*
 * A landing trigger for platforms and tree walls that attaches the player's CanLand behaviour to
 * this platform. OnGeorgeEnter filters out repeat and invalid landings, records the agent and
 * latch point, applies the on-enter animator bools and notifies enabled Trigger_Properties. On the
 * first landing it also drives terrain generation. OnAnimatorExit releases the agent and charges
 * TreeHugger one use per tree.
 */
using UnityEngine;

public class Landable_Trigger : Platform_Triggers 
{
	public Vector2 forceVec;

	private PlayerData playerData;
	private Transform latchPt;
    public bool isNotBouncy;

	protected override void Start()
	{
		playerData = GameManager.Instance._playerState.gameObject.GetComponent<PlayerData>();
		latchPt = parent.latchPoint.transform;
		base.Start();

		// This is set after base.Start, so "CanLand" is the behaviour type in place once Start
		// finishes.
		behaviorType = "CanLand";
	}
    /// <summary>
    /// A public wrapper that lets other scripts run the protected enter logic.
    /// </summary>
    public void EnterCall(Collider2D col)
    {
        OnGeorgeEnter(col);
    }
	protected override void OnGeorgeEnter(Collider2D col)
	{
        // Ordinary platforms pass the first test, while a tree wall passes only while TreeHugger
        // is executing and CanLand is not already triggered. The second test accepts a new
        // trigger, or this same trigger again only after more than 0.13 seconds of air time while
        // InAir, which blocks instant re-landing.
        if ((!treeWall) || (treeWall && (col.attachedRigidbody.GetComponent<TreeHugger>().isExecuting && !col.attachedRigidbody.GetComponent<CanLand>().triggered) || !treeWall))
            if (col.attachedRigidbody.GetComponent<CanLand>().currentTrigger != this || (col.attachedRigidbody.GetComponent<CanLand>().currentTrigger == this && col.attachedRigidbody.GetComponent<PlayerData>().airTime > 0.13f && GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.InAir))
            
            {
                
                isGeorge = true;
                currentAgent = col.attachedRigidbody.GetComponent(behaviorType) as CharacterBehavior;
                currentAgent.triggered = true;
                currentGameObject = col.attachedRigidbody.gameObject;
                currentAgent.currentTrigger = this;
                currentAgent.GetComponent<PlayerData>().exitedLandableTrigger = false;
                if (parent)
                    currentGameObject.GetComponent<PlayerData>().animHandler.latchPoint = parent.latchPoint.transform;

                // The landing animator bools apply only when arriving from the air, not when the
                // player is already grounded.
                if (GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.InAir)
                {
                    foreach (AnimBool entry in onEnterAnim)
                    {
                        currentGameObject.GetComponent<PlayerData>().animator.SetBool(entry.boolName, entry.value);
                    }
                }

                foreach (Trigger_Properties item in myProperties)
                {
                    if (item.enabled == true)
                        item.OnGeorgeEnter();
                }

                // isGeorgeOn limits terrain generation to the first landing on this trigger.
                if (!isGeorgeOn)
                {
                    if (terrainGen && !treeWall)
                    {
                        terrainGen.GeorgePlatform = transform.parent.GetComponent<Platform>().platformIndex;

                        terrainGen.GenerateBranch();
                    }
                    else if (treeWall && col.attachedRigidbody.GetComponent<TreeHugger>().isExecuting)
                    {
                        // Platforms are added until the topmost one is at least three times
                        // cameraYSize above the player.
                        while (terrainGen.instantiatedPlatforms[terrainGen.instantiatedPlatforms.Count - 1].transform.position.y - currentGameObject.transform.position.y < terrainGen.cameraYSize * 3)
                        {
                            terrainGen.MaximumYFromForce(terrainGen.instantiatedPlatforms[terrainGen.instantiatedPlatforms.Count - 1]);
                        }
                    }

                    isGeorgeOn = true;
                }

                myCol.isTrigger = true;
            }
	}

	protected override void OnGeorgeExit(Collider2D col)
	{
		// Only enabled properties hear the exit, matching the enter loop, so a property that has
		// disabled itself drops out.
		foreach (Trigger_Properties item in myProperties)
        {
            if (item.enabled == true)
				item.OnColliderExit();
        }
	}

    public override void OnAnimatorExit(Collider2D col)
    {
        if (treeWall && col.attachedRigidbody.GetComponent<TreeHugger>().isExecuting)
            if(col.attachedRigidbody.GetComponent<PlayerData>().animator.GetComponent<Player_FSM_Handler>().latchPoint == parent.latchPoint.transform)
                if (col.attachedRigidbody.GetComponent<TreeHugger>().lastTree != this)
                {
                    col.attachedRigidbody.GetComponent<TreeHugger>().DecreaseCount();
                    col.attachedRigidbody.GetComponent<TreeHugger>().lastTree = this;
                }

        currentAgent.triggered = false;

        // This calls the base class's exit handling rather than this class's override.
        base.OnGeorgeExit(col);
        base.OnAnimatorExit(col);
    }

}
