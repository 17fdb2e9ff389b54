/*
 * Runs a beam attack as three per-frame states swapped through m_Update. Stand shows the range tip
 * while the attack is ready. Shooting moves the beam end left from startEnd to lastEnd. Booming
 * then spawns explosions stepping left every m_BoomDelay seconds and reports each one to the game
 * manager until it passes the range tip. Initialize must run before SpecialAttackUpdate, and Shoot
 * is ignored while a shot is in progress.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(LineRenderer))]
public class SpecialAttack : MonoBehaviour
{
	LineRenderer m_LineRenderer;
	public Transform m_GroundAnimation;
	public Transform m_BoomAnimation;
	public Animator m_BeamLight;
	public Transform m_RangeTip;
	public Vector2 startHead;
	public Vector2 startEnd;
	public Vector2 lastEnd;
	Vector2 currentEnd;
	Vector3 m_worldPos;
	Vector3 m_BoomEndWorldPos;
	bool m_IsEndBoomed = false;
	public float m_BoomDelayCurrent = 0;
	public Vector2 currentBoom;
	GameManager m_GameManager;
	public float speed = 0.2f;
	public float m_BoomDelay = 0.1f;
	public float m_BoomDistance = 0.5f;

	UnityAction m_Update;
	bool m_IsShooting = false;

	void StandUpdate()
	{
		m_RangeTip.gameObject.SetActive(m_GameManager.GetSpecialAttackReady());
	}

	void ShootingUpdate()
	{
		if (currentEnd.x > lastEnd.x)
		{
			// The beam end moves left at speed units per second. At 0.2, going from 0 to -3 takes
			// 15 seconds.
			currentEnd.x -= speed * Time.deltaTime;

			m_LineRenderer.SetPosition(0, startHead);
			m_LineRenderer.SetPosition(1, currentEnd);

			m_GroundAnimation.localPosition = currentEnd;
		}
		else
		{
			m_LineRenderer.enabled = false;
			m_GroundAnimation.gameObject.SetActive(false);

			// Turns the local start x into world x using the position captured in Initialize.
			currentBoom = startEnd;
			currentBoom.x += m_worldPos.x;
			m_Update = BoomingUpdate;
			m_BeamLight.SetBool("IsShooting", false);
		}
	}

	void BoomingUpdate()
	{
		if(m_BoomDelayCurrent < m_BoomDelay)
		{
			m_BoomDelayCurrent += Time.deltaTime;
			return;
		}
		else
		{
			// If the first boom is already at or past the end point, it snaps to the range tip so
			// that one explosion lands there.
			if (currentBoom.x <= m_BoomEndWorldPos.x && !m_IsEndBoomed)
			{
				currentBoom.x = m_RangeTip.position.x;
			}

			if (currentBoom.x >= m_RangeTip.position.x)
			{
				// Landing within 0.01 of the tip counts as the final boom and stops any further
				// snapping.
				if (Mathf.Abs(currentBoom.x - m_RangeTip.position.x) < 0.01)
					m_IsEndBoomed = true;

				var obj = Instantiate(m_BoomAnimation, currentBoom, Quaternion.identity).gameObject;

				// Each explosion object is destroyed one second after it spawns.
				Destroy(obj, 1);

				m_GameManager.SpecialAttackPosition(currentBoom, m_BoomDistance);
				m_BoomDelayCurrent = 0;
				// For example, starting at -1 with a tip at -3 and a distance of 0.5, booms land
				// at -1, -1.5, -2, -2.5 and -3.
				currentBoom.x -= m_BoomDistance;
			}
			else
			{
				// Once the boom position is past the tip, the attack resets and returns to Stand.
				m_GameManager.ResetSpecialAttack();
				m_LineRenderer.enabled = false;
				m_GroundAnimation.gameObject.SetActive(false);
				m_IsEndBoomed = false;
				m_IsShooting = false;
				m_Update = StandUpdate;
			}
		}
	}

	public void Initialize(GameManager gameManager)
	{
		m_GameManager = gameManager;

		m_worldPos = transform.position;
		m_LineRenderer = GetComponent<LineRenderer>();
		m_LineRenderer.enabled = false;
		m_GroundAnimation.gameObject.SetActive(false);

		// The range is negated so the beam runs toward negative local x.
		lastEnd.x = -m_GameManager.GetSpecialAttackRange();

		m_RangeTip.localPosition = new Vector3(lastEnd.x, 0, 0);
		// The tip's world x becomes the threshold for snapping the first boom.
		m_BoomEndWorldPos.x = m_RangeTip.position.x;

		m_Update = StandUpdate;
	}

	public void Shoot()
	{
		if(m_IsShooting)
		{
			return;
		}

		m_IsShooting = true;
		m_BeamLight.SetBool("IsShooting", true);

		m_LineRenderer.enabled = true;
		m_GroundAnimation.gameObject.SetActive(true);

		currentEnd = startEnd;

		m_LineRenderer.SetPosition(1, currentEnd);
		m_GroundAnimation.localPosition = currentEnd;

		m_RangeTip.gameObject.SetActive(false);

		m_Update = ShootingUpdate;
	}

	public void SpecialAttackUpdate()
	{
		m_Update();
	}
}
