/*
 * The swarm zone under George: the rising mover (MoveInfection) with the infection's controls.
 * The infection itself is the child Infect, which sits on the zone's top band with the bugs of the
 * swarm as its children: it counts George's infection down and kills him at zero, and it takes
 * bugs in or sends them away. The infection values are Infect's, read and written here under the
 * same names. StopInfection, ResumeInfection, RemoveCountdown and ToPause switch Infect on and off
 * to hold the countdown; ToPause also holds the rise. InfectBug hands a bug found below the bug
 * line to Infect as if it had entered the zone. MoveRedLineBack is Magnolia's spray: it freezes
 * the swarm, shows the blue line and her material, turns the swarm's bugs back to idle and pushes
 * the zone down; Magnolia undoes it once George is out. Reset puts the zone back at its start for
 * a new run and Initialize clears the infection. It is a scene singleton.
 */
using System.Collections;
using UnityEngine;

public class InfectedZone : MoveInfection
{
	private static InfectedZone instance = null;
	public static new InfectedZone Instance
	{
		get { return instance; }
	}

	// How fast MoveRedLineBack pushes the zone down, in world units per second
	[SerializeField]
	private float m_PushBackSpeed = 2.0f;

	private Infect m_Infect;
	private RedZoneGenerator m_RedZone;
	private Vector3 m_StartPosition;
	private bool m_Infecting = true;

	public int infectedDuration
	{
		get { return m_Infect.infectedDuration; }
		set { m_Infect.infectedDuration = value; }
	}

	public float infectedTimer
	{
		get { return m_Infect.infectedTimer; }
		set { m_Infect.infectedTimer = value; }
	}

	public bool isGeorgeInfected
	{
		get { return m_Infect.isGeorgeInfected; }
		set { m_Infect.isGeorgeInfected = value; }
	}

	public GameObject blueLine
	{
		get { return m_Infect.blueLine; }
	}

	protected override void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		base.Awake();

		m_Infect = GetComponentInChildren<Infect>();
		m_RedZone = GetComponentInChildren<RedZoneGenerator>();
		m_StartPosition = transform.position;
		infectedTimer = infectedDuration;
	}

	// The countdown runs only while infecting and not paused
	void SetCountdown()
	{
		m_Infect.enabled = m_Infecting && !m_Paused;
	}

	public void ToPause(bool pause)
	{
		m_Paused = pause;
		SetCountdown();
	}

	public void StopInfection()
	{
		m_Infecting = false;
		SetCountdown();
	}

	// George is back in play: the swarm may kill him again
	public void ResumeInfection()
	{
		m_Infecting = true;
		m_Infect.isGeorgeDead = false;
		SetCountdown();
	}

	// George is dead: no countdown may act on him until the infection resumes
	public void RemoveCountdown()
	{
		StopInfection();
		isGeorgeInfected = false;
		infectedTimer = infectedDuration;
	}

	public void InfectBug(BugBehaviour bug)
	{
		m_Infect.OnTriggerEnter2D(bug.GetComponent<Collider2D>());
	}

	public void SetBugsToFollow()
	{
		foreach (Transform bug in m_Infect.transform)
		{
			bug.GetComponent<BugBehaviour>().SetState(BugBehaviour.EnemyState.Follow);
		}
	}

	public void SetInfectionMaterial(Material material)
	{
		foreach (SpriteRenderer tile in m_RedZone.GetComponentsInChildren<SpriteRenderer>())
		{
			tile.material = material;
		}
	}

	// Magnolia's spray: freeze the swarm, show the blue line, calm its bugs and push it down by amount
	IEnumerator MoveRedLineBack(int amount)
	{
		Magnolia magnolia = GameManager.Instance._playerState.GetComponent<Magnolia>();
		Stop();
		StopInfection();
		blueLine.SetActive(true);
		SetInfectionMaterial(magnolia.magnoliaMat);
		magnolia.redBugs.Clear();
		foreach (Transform bug in m_Infect.transform)
		{
			magnolia.redBugs.Add(bug.GetComponent<BugBehaviour>());
		}
		foreach (BugBehaviour bug in magnolia.redBugs)
		{
			bug.isMagonliaActive = true;
			bug.SetState(BugBehaviour.EnemyState.Idle);
		}

		float targetY = transform.position.y - amount;
		while (transform.position.y > targetY)
		{
			Vector3 pos = transform.position;
			pos.y = Mathf.Max(pos.y - m_PushBackSpeed * Time.deltaTime, targetY);
			transform.position = pos;
			yield return null;
		}
	}

	// Back to the start of a run: still, unparented, at its first place, with no bugs and one tile
	public void Reset()
	{
		StopAllCoroutines();
		Stop();
		transform.parent = null;
		transform.position = m_StartPosition;
		isGeorgeInside = false;
		blueLine.SetActive(false);
		SetInfectionMaterial(GameManager.Instance._playerState.GetComponent<Magnolia>().normalMat);
		foreach (Transform bug in m_Infect.transform)
		{
			Destroy(bug.gameObject);
		}
		for (int ii = 1; ii < m_RedZone.redZoneSprites.Count; ii++)
		{
			Destroy(m_RedZone.redZoneSprites[ii]);
		}
		m_RedZone.Reset();
	}

	// Defusing the infection for a new run
	public void Initialize()
	{
		m_Infecting = true;
		m_Paused = false;
		SetCountdown();
		isGeorgeInfected = false;
		m_Infect.isGeorgeDead = false;
		infectedTimer = infectedDuration;
	}
}
