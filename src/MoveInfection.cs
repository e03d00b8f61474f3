/*
 * Raises the swarm zone from below. Move starts the rise and Stop halts it; while moving, Update
 * lifts the zone each frame at a speed between the minimum and maximum set by the terrain's
 * difficulty scale. The rise also holds while paused and while isGeorgeInside is set (the child
 * Infect sets it once the zone has passed the camera's top marker). InfectedZone is this mover
 * with the infection's controls added, so both names reach the same object. It is a scene
 * singleton.
 */
using UnityEngine;

public class MoveInfection : MonoBehaviour
{
	private static MoveInfection instance = null;
	public static MoveInfection Instance
	{
		get { return instance; }
	}

	// Set by Infect when the zone has risen above the camera's top marker
	public bool isGeorgeInside;

	// Rise speed in world units per second, from Easy to the hardest difficulty scale
	[SerializeField]
	private float m_MinSpeed = 0.5f;
	[SerializeField]
	private float m_MaxSpeed = 1.5f;

	protected bool m_Moving;
	protected bool m_Paused;

	protected virtual void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
	}

	void Update()
	{
		if (m_Moving && !m_Paused && !isGeorgeInside)
		{
			float speed = Mathf.Lerp(m_MinSpeed, m_MaxSpeed, TerrainGeneration.Instance.difficultyScale);
			transform.position += Vector3.up * speed * Time.deltaTime;
		}
	}

	public void Move()
	{
		m_Moving = true;
	}

	public void Stop()
	{
		m_Moving = false;
	}
}
