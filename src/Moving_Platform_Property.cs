using UnityEngine;

public class Moving_Platform_Property : Trigger_Properties 
{
	public float speed = 3.0f, minSpeed = 0.1f, maxSpeed = 1.0f;
	public Vector3 startPoint = Vector3.zero, targetPoint = Vector3.zero;
	public Vector3 targetPointVector;
	private Vector2 movePos = Vector2.zero, startPos = Vector2.zero, endPos = Vector2.zero;
	public Animator propelAnim;
	private Animator bugAnim;

	private Rigidbody2D parentRb;
	private float moveTimer;
	private float totalTime;

    public bool isGeorgeOn = false;

    // Use this for initialization
    void Start()
    {
		// start at the 'last' position (bench mark)
		startPoint = transform.parent.transform.position;
		targetPoint = targetPointVector;

		// This determines the time it needs to traverse from point A to point B
		totalTime = Vector3.Distance (targetPoint, startPoint) / speed;
		parentRb = myTrigger.parent.GetComponent<Rigidbody2D>();
		bugAnim = transform.parent.FindChild("BugGraphic").GetComponent<Animator>();
		propelAnim.SetBool ("drone", true);
		bugAnim.SetBool("fly", true);
		
		InitializePlatform();
		
    }

	void OnEnable()
	{
		if (bugAnim != null)
		{
			InitializePlatform();
		}
	}

	public void InitializePlatform()
	{	
		// time where it should be
		float timeToPlay = 0.0f;

		if (TerrainGeneration.Instance.gameMode == TerrainGeneration.GameMode.Replay)
		{	
			// gives a time value between 0 and 2 * totalTime
			timeToPlay = (Time.timeSinceLevelLoad + TerrainGeneration.Instance.replayTime) % (totalTime * 2);	
		}
		else
		{
			if (Time.timeSinceLevelLoad > 0.0f)
			{
				// gives a time value between 0 and 2 * totalTime
				timeToPlay = Time.timeSinceLevelLoad % (totalTime * 2);	
			}
			else{
				timeToPlay = 0.0f;
			}
		}


		// ROUNDS THE TIME VALUE TO THE NEAREST FIXED UPDATE FRAME
		// IOT SET THE MOVETIMER VALUE TO THIS smaller value, which rounds the time to the nearest whole frame
		// TO EXACTLY REPLICATE THE FIXED UPDATE VALUES WHEN MOVEPLATFORM IS CALLED DURING FIXED UPDATE
		int roundedFrame = Mathf.FloorToInt(timeToPlay/Time.fixedDeltaTime);
		timeToPlay = roundedFrame * Time.fixedDeltaTime;

		// play the time value on the platform back
		if (timeToPlay < totalTime)
		{
			// currenty moving towards targetPoint
			endPos = targetPoint;
			startPos = startPoint;
			moveTimer = timeToPlay;
		}
		else 
		{
			// currenty moving towards startPoint
			endPos = startPoint;
			startPos = targetPoint;
			moveTimer = timeToPlay - totalTime;
		}

		movePos = Vector2.Lerp (startPos, endPos, moveTimer/totalTime);
		transform.parent.position = new Vector3 (movePos.x, movePos.y, 0.0f);	

		// orients the bug graphic, properly at all times
		if ((Mathf.Sign(endPos.x - startPos.x) != Mathf.Sign(transform.parent.FindChild("BugGraphic").transform.localScale.x)))
		{
			RotateBug();
		}

		// Play appropriate animations based on position
		propelAnim.Play("Drone");
		bugAnim.Play("Drone_Fly");
	}
		
	// Fixed update is what the Controller object uses to update the sprites / positions !!
	// all positions updated by Time.deltaTime, which is the fixedDeltaTime i.e. 0.02 by default
	public override void OnFixedUpdate()
	{
        if (isGeorgeOn)
        {
            isGeorgeOn = false;
            Debug.Log("Move Timer: " + moveTimer);
        }

		moveTimer += Time.deltaTime;

		movePos = Vector2.Lerp(startPos, endPos, moveTimer/totalTime);
		parentRb.MovePosition(movePos);

		if (parentRb.position == endPos)
		{
			Vector2 tmp = endPos;
			endPos = startPos;
			startPos = tmp;

			moveTimer = 0.0f;
			bugAnim.SetBool ("turn", true);
		}	
	}

	public void RotateBug(){
		Vector3 tempScale = transform.parent.FindChild("BugGraphic").transform.localScale;

		tempScale.x*=-1;
		transform.parent.FindChild("BugGraphic").transform.localScale =tempScale;

	}
}
