using UnityEngine;

public class Bounce_Platform_Property : Trigger_Properties
{
	public PhysicsMaterial2D bouncyMaterial;			// Reference to physics material on collider
	private Collider2D parentCol;						// Reference to the collider of who instantiated the trigger
	public Platform_Bounce _platformGraphic;			// Reference to the platform graphic script
	public Vector2 direction = new Vector2(1.0f, 1.0f);	// direction the platform should launch George
	public float impulseForce = 50.0f;					// force george should get when launched
	public int bounceDestinationLane;					// which lane george should bounce towards
	
	// Use this for initialization
	void Start ()
	{
		parentCol = myTrigger.parent.GetComponent<Collider2D> ();
	}
	
	public override void OnGeorgeEnter()
	{
		if (_platformGraphic)
		{
			_platformGraphic.execute = true;
		}

		PlayerData data = myTrigger.currentGameObject.GetComponent<PlayerData> ();

		// Activate George's get bounced animation
		data.animator.SetBool ("bounce", true);

		// Set george's launch force
		data.flickForce = 1.015f * direction.normalized * impulseForce;

		data.GetComponent<PullAndRelease>().TurnOffDots();
	}
	
	public override void OnUpdate ()
	{
		if (GameManager.Instance._playerState.currentState == PlayerStateData.PlayerState.Dead && bouncyMaterial)
		{
			parentCol.sharedMaterial = bouncyMaterial;
		}
		else
		{
			parentCol.sharedMaterial = null;
		}
	}
}
