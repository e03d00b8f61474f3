/*
 * Singleton that moves its own transform along a jump path shaped by two animation curves.
 * StartJumping runs Jump as a coroutine and keeps it in jumpCoroutine, so StopJumping can halt
 * that run.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class JumpManager : MonoBehaviour {

	private static JumpManager instance = null;

	public static JumpManager Instance
	{
		get {return instance;}
	}

	void Awake()
	{
		if(instance!=null && instance!=this)   
		{
			Destroy(gameObject);
			return;
		}
		
		instance = this;
	}
	
	private PlayerData playerData;

	public AnimationCurve jumpCurveX;
	public AnimationCurve jumpCurveY;

	public float jumpScale;

	[HideInInspector]
	public IEnumerator jumpCoroutine;

	// Use this for initialization
	void Start () {
	
	}

	public IEnumerator Jump(Vector2 jumpDirection){
		float jumpMagnitude = jumpDirection.magnitude;
		float jumpTimer = 0f;
		float jumpStep = 0f;
		Vector3 oldPos = transform.position;
		while(jumpTimer < 1f){
			// Progress rises by deltaTime times the jump's magnitude, so a stronger input finishes
			// sooner: a magnitude of 2 ends in about half a second.
			jumpStep = Time.deltaTime*(jumpMagnitude/1f);
			jumpTimer+=jumpStep;

			// Dividing by the magnitude makes the direction a unit vector, so the offset is
			// jumpScale times that direction times each curve's value at the current progress, and
			// z is fixed at 0.
			transform.position = new Vector3(oldPos.x + jumpScale*(1f/jumpMagnitude)*jumpDirection.x*jumpCurveX.Evaluate(jumpTimer),
                                             oldPos.y + jumpScale*(1f/jumpMagnitude)*jumpDirection.y*jumpCurveY.Evaluate(jumpTimer),0);

			yield return null;
		}
		jumpMagnitude = 0f;
		jumpTimer = 0f;
		jumpStep = 0f;

	}

	// Update is called once per frame
	void Update () {
	
	}

	public void StartJumping(Vector2 jumpDirection){
		jumpCoroutine = Jump (jumpDirection);
		StartCoroutine (jumpCoroutine);
	}

	/// <summary>
	/// Must follow StartJumping, because jumpCoroutine is only assigned there.
	/// </summary>
	public void StopJumping(){
		StopCoroutine (jumpCoroutine);
	}
}
