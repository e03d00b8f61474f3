/*
 * Moves the main camera. In Cinematic it pans right at m_CinematicSpeed until it reaches x 0 (the
 * speed stays 0 until the intro starts). In Track it rises after George once he climbs more than
 * m_TrackMargin above the height it aims at, easing up and never coming down. In Attached it keeps
 * George's height, eased, or exactly while fullyAtatched. Only the height follows George; x and the
 * depth stay. It is a scene singleton of the Game and ReplayGame scenes, on the main camera.
 */
using UnityEngine;

public class CameraSystem : MonoBehaviour
{
	public static CameraSystem Instance;

	public enum CameraMode
	{
		Track,			// Follow George up the level
		Attached,		// Stay on George
		Cinematic,		// Intro pan
	}

	[SerializeField]
	private CameraMode m_Mode = CameraMode.Cinematic;

	// How far George may climb above the aimed height before the camera rises to him
	[SerializeField]
	private float m_TrackMargin = 2.0f;

	// Easing rates of Track and Attached (fraction of the gap closed per second)
	[SerializeField]
	private float m_TrackSpeed = 2.0f;

	[SerializeField]
	private float m_AttachedSpeed = 8.0f;

	// Pan speed of the intro; set when the intro starts
	public float m_CinematicSpeed;

	// Attached follows exactly, without easing
	public bool fullyAtatched;										   // sic

	// The height Track aims at
	private float m_TrackY;

	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		m_TrackY = transform.position.y;
	}

	// Follows after George has moved
	void LateUpdate()
	{
		HandleMode();
	}

	public void SetMode(CameraMode mode)
	{
		m_Mode = mode;
		OnModeEnter();
	}

	public CameraMode GetState()
	{
		return m_Mode;
	}

	private void OnModeEnter()
	{
		switch (m_Mode)
		{
		case CameraMode.Track:
			// Aim at where the camera is now
			m_TrackY = transform.position.y;
			break;
		}
	}

	private void HandleMode()
	{
		Vector3 position = transform.position;
		switch (m_Mode)
		{
		case CameraMode.Cinematic:
			position.x = Mathf.Min(position.x + m_CinematicSpeed * Time.deltaTime, 0.0f);
			break;

		case CameraMode.Track:
			if (George() != null && George().position.y - m_TrackY > m_TrackMargin)
			{
				m_TrackY = George().position.y;
			}
			position.y = Mathf.Lerp(position.y, m_TrackY, m_TrackSpeed * Time.deltaTime);
			break;

		case CameraMode.Attached:
			if (George() != null)
			{
				position.y = fullyAtatched ? George().position.y : Mathf.Lerp(position.y, George().position.y, m_AttachedSpeed * Time.deltaTime);
			}
			break;
		}
		transform.position = position;
	}

	private Transform George()
	{
		return GameManager.Instance._playerState != null ? GameManager.Instance._playerState.transform : null;
	}
}
