/*
 * Polls George's dead animator bool every m_checkTime seconds and, while he is dead, counts
 * trigger entries. Once the count passes m_maxNumberOfCollisions, it accumulates time. After
 * m_layerChangeDuration seconds it moves every collider under the parent to the Default layer.
 */
using UnityEngine;

public class ChangeLayerOnDeath : MonoBehaviour
{
	private Animator m_georgeAnimator;
	private float m_timer;
	private bool m_isGeorgeDead;
	private float m_layerChangeTimer;
	private int m_currentCollisions;
	[SerializeField] private float m_checkTime = 1.0f;
	[SerializeField] private float m_layerChangeDuration = 1.0f;
	[SerializeField] private int m_maxNumberOfCollisions = 2;

	void Start()
	{
		m_georgeAnimator = GameManager.Instance._playerState.GetComponent<PlayerData>().animator;
	}

	void Update()
	{
		m_timer += Time.deltaTime;

		if (m_timer > m_checkTime)
		{
			m_timer = 0.0f;
			// Because of the polling, a death is noticed up to m_checkTime seconds late.
			m_isGeorgeDead = m_georgeAnimator.GetBool("dead");
		}

		if (m_isGeorgeDead && m_currentCollisions > m_maxNumberOfCollisions)
		{
			m_layerChangeTimer += Time.deltaTime;

			if (m_layerChangeTimer > m_layerChangeDuration)
			{
				Collider2D[] colliders = transform.parent.GetComponentsInChildren<Collider2D>();

				foreach (Collider2D c in colliders)
				{
					c.gameObject.layer = LayerMask.NameToLayer("Default");
				}

				m_maxNumberOfCollisions = 0;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (m_isGeorgeDead)
		{
			m_currentCollisions++;
		}
	}
}
