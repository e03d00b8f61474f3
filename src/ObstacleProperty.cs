using UnityEngine;
using System.Collections;

public class ObstacleProperty : MonoBehaviour
{
	/// Public variables
	public UnityEngine.Vector3 startPoint = UnityEngine.Vector3.zero, targetPoint = UnityEngine.Vector3.zero;
	private UnityEngine.Vector2 movePos = UnityEngine.Vector2.zero, startPos = UnityEngine.Vector2.zero, endPos = UnityEngine.Vector2.zero;

	// Private Variables
	public Obstacle.Hazard topFace;
	public Obstacle.Hazard bottomFace;
	public float initialZRotation;
	public bool isMoving;
	public float speed;

	public bool isSpinning;
	public float angularSpeed;

	private float moveTimer;
	private float totalTime;
	private UnityEngine.Rigidbody2D parentRb;

	private Animator bugAnim;

    private Animator m_georgeAnimator;

	[SerializeField] private float m_checkTime;
	private float m_timer = 0;
	private bool m_georgeAlive = true;

	void Start()
	{
		// 1. Cache starting point - becomes a bench mark to lerp to 
		startPoint = transform.parent.transform.position;

		// This determines the time it needs to traverse from point A to point B at the given speed.
		totalTime = Vector3.Distance (targetPoint, startPoint) / speed;

		// We assign obstacle's rotation to any rotation given in the property sheet - should be zero in most cases	
		transform.rotation = Quaternion.Euler(0,0,initialZRotation);

		// 2. We do not want the obstacle total object to be meaningful
		// Only the top/bottom child objects should be considered obstacles - we destory any badly designed components

		// top child 
		switch (topFace) {
		case Obstacle.Hazard.Bounce:
			Destroy (transform.FindChild ("Top").GetComponent<SpriteRenderer>()); // don't destroy this - but it can be 'transparent'
			break;
		case Obstacle.Hazard.Spike:
			transform.FindChild ("Top").GetChild (0).GetComponent<BoxCollider2D> ().sharedMaterial = null; 
			// remove the bouncy sharedMaterial in order to resemble a death property when hit
			transform.FindChild ("Top").GetChild (0).GetComponent<BoxCollider2D> ().isTrigger = true;
			transform.FindChild ("Top").GetChild (0).GetComponent<ObstacleHit> ().killGeorge = true;
			break;
		default:
			break;
		}

		// bottom child
		switch (bottomFace) {
		case Obstacle.Hazard.Bounce:
			Destroy (transform.FindChild ("Bottom").GetComponent<SpriteRenderer> ()); // don't destroy this - but it can be transparent if needed
			break;
		case Obstacle.Hazard.Spike:
			transform.FindChild ("Bottom").GetChild (0).GetComponent<BoxCollider2D> ().sharedMaterial = null; 
			// remove the bouncy sharedMaterial in order to resemble a death property when hit
			transform.FindChild ("Bottom").GetChild (0).GetComponent<BoxCollider2D> ().isTrigger = true;
			transform.FindChild ("Bottom").GetChild (0).GetComponent<ObstacleHit> ().killGeorge = true;
			break;
		default:
			break;
		}

		// 3. If the obstacle is a flying drone, then give it the animations etc
		parentRb = transform.parent.GetComponent<Rigidbody2D>();
		bugAnim = transform.parent.FindChild("BugGraphic").GetComponent<Animator>();
		bugAnim.SetBool ("fly", true);
        m_georgeAnimator = GameManager.Instance._playerState.GetComponent<PlayerData>().animator;
		m_georgeAlive = !m_georgeAnimator.GetBool("dead");
		InitializeObstacle();
	}

	void OnEnable()
	{
		if (parentRb != null)
		{
			InitializeObstacle();
		}
	}

	void Update(){
		m_timer += Time.deltaTime;
		if (m_timer > m_checkTime) {
			if (m_georgeAlive) {
				if (m_georgeAnimator.GetBool ("dead")) {
					Collider[] colliders = GetComponentsInChildren<Collider> ();
					m_georgeAlive = false;
				}
			} else {
				if (!m_georgeAnimator.GetBool ("dead")) {
					m_georgeAlive = true;
				}
			}
		}

	}

	void InitializeObstacle()
	{
		// 1a. Move positions to appropriate time
		if (isMoving) {
			float timeToPlay = 0.0f;

			// scaled to between 0 and totalTime - if true, then the platform is on its way to targetPoint, else otherwise
			if (TerrainGeneration.Instance.gameMode == TerrainGeneration.GameMode.Replay) {	
				// gives a time value between 0 and 2 * totalTime
				timeToPlay = (Time.timeSinceLevelLoad + TerrainGeneration.Instance.replayTime) % (totalTime * 2);	
			} else {
				if (Time.timeSinceLevelLoad > 0.0f) {
					// gives a time value between 0 and 2 * totalTime
					timeToPlay = Time.timeSinceLevelLoad % (totalTime * 2);	
				} else {
					timeToPlay = 0.0f;
				}
			}

			// ROUNDS THE TIME VALUE TO THE NEAREST FIXED UPDATE FRAME
			// IOT SET THE MOVETIMER VALUE TO THIS smaller value, which rounds the time to the nearest whole frame
			// TO EXACTLY REPLICATE THE FIXED UPDATE VALUES WHEN MOVEPLATFORM IS CALLED DURING FIXED UPDATE
			int roundedFrame = Mathf.FloorToInt (timeToPlay / Time.fixedDeltaTime);
			timeToPlay = roundedFrame * Time.fixedDeltaTime;

			// play the time value on the platform back
			if (timeToPlay < totalTime) {
				// currenty moving towards targetPoint
				endPos = targetPoint;
				startPos = startPoint;
				moveTimer = timeToPlay;
			} else {
				// currenty moving towards startPoint
				endPos = startPoint;
				startPos = targetPoint;
				moveTimer = timeToPlay - totalTime;
			}

			movePos = Vector2.Lerp (startPos, endPos, moveTimer / totalTime);
			transform.parent.position = new Vector3 (movePos.x, movePos.y, 0.0f);	

			// orients the bug graphic, properly at all times
			if ((Mathf.Sign(endPos.x - startPos.x) != Mathf.Sign(transform.parent.FindChild("BugGraphic").transform.localScale.x)))
			{
				RotateBug();
			}

			StartCoroutine(MoveObstacle());
		}
			
		if (isSpinning) {
			float timeToPlay = 0.0f;

			// rotation angle the obstacle should have reached by now
			if (TerrainGeneration.Instance.gameMode == TerrainGeneration.GameMode.Replay) {	
				// gives an angle between 0 and 360
				timeToPlay = (Time.timeSinceLevelLoad + TerrainGeneration.Instance.replayTime) *angularSpeed % 360;
			} else {
				if (Time.timeSinceLevelLoad > 0.0f) {
					// gives an angle between 0 and 360
					timeToPlay = Time.timeSinceLevelLoad * angularSpeed % 360;
				} else {
					timeToPlay = 0.0f;
				}
			}

			transform.rotation = Quaternion.Euler (0, 0, timeToPlay);
			StartCoroutine (RotateObstacle ());
		}

		// default bug animation at the start of level load
		bugAnim.Play("Drone_Fly");
	}

	// Coroutine for moving the obstacle node using Unity physics engine. This is mutually exclusive
	// with rotating the obstacle node using the transform. Do not do both isMoving and isSpinning 
	IEnumerator MoveObstacle()
	{
		while (true) {
		moveTimer += Time.deltaTime;

		movePos = Vector2.Lerp(startPos, endPos, moveTimer/totalTime);
		parentRb.MovePosition(movePos);

		if (parentRb.position == endPos)
		{
			Vector2 tempStart = endPos;
			endPos = startPos;
			startPos = tempStart;

			moveTimer = 0.0f;

			if (Mathf.Abs(endPos.x - startPos.x) > 0.0f) {
				bugAnim.SetBool ("turn", true);
			} 
		}	

			yield return new WaitForFixedUpdate ();
		}
	}

	// Cortoutine for rotating the obstacle node using transform, not the Unity physics engine. This is mutually exclusive
	// with moving the obstacle node using Unity physics. Do not do both isMoving and isSpinning 
	IEnumerator RotateObstacle()
	{
		while (true) {
			// rotate the node - (0,0, angularSpeed) where angularSpeed is modified by the Chunk/Level tool to how many degrees each second it turns by
			transform.Rotate (0, 0, angularSpeed * Time.deltaTime);

			// wait for a new frame to be rendered
			yield return null;
		}
	}

	public void RotateBug(){
		Vector3 tempScale = transform.parent.FindChild("BugGraphic").transform.localScale;

			tempScale.x*=-1;
			transform.parent.FindChild("BugGraphic").transform.localScale =tempScale;

	}

}
