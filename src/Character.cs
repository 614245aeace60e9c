/*
 * Drives the player character. After the stop flag has been held for a second, it plays a stop
 * animation and rescales the collider to follow the animated size. While the character moves, it
 * spawns a shadow trail every 0.1 s. On trigger contact during play, it reports Failed for a Block
 * or Clear for the FinishLine to GameManager.
 */
using UnityEngine;
using PelbeLor;

public class Character : MonoBehaviour 
{
	float m_updateTime;
	GameObject m_lastShadow;

	float m_shadowTime = 0.1f;

	Animator m_ani;
	CircleCollider2D m_circleCollider;

	string m_strStop;
	string m_strEnd;
	float radSize;
	float m_waitTime;
	bool isAni;

	void Awake()
	{
		m_circleCollider = GetComponent<CircleCollider2D> ();
		m_ani = GetComponent<Animator>();
		m_ani.enabled = false;
		// Stages above 20 use a 0.75 radius factor and the plain animation names; stages up to 20
		// use 0.7 and the names ending in 7.
		radSize = GameManager.Instance.GetCurrentStage () > 20 ? 0.75f : 0.7f;
		m_strStop = GameManager.Instance.GetCurrentStage () > 20 ? "Character_Stop" : "Character_Stop7";
		m_strEnd = GameManager.Instance.GetCurrentStage () > 20 ? "Character_End" : "Character_End7";
	}

	void Update()
	{
		if (isAni) {
			// Divides by the current scale, so the world radius stays 0.23 * radSize while the
			// animation scales the object; at scale 0.5 with radSize 0.7, the local radius is
			// 0.322.
			m_circleCollider.radius = 0.23f * (radSize / gameObject.transform.localScale.x);
		}

		if (GameManager.Instance.IsStop () && !isAni) {
			m_waitTime += Time.deltaTime;

			if (m_waitTime >= 1f) {
				isAni = true;
				if (!m_ani.enabled) {
					m_ani.enabled = true;
				}
				m_ani.Play (m_strStop);
			}
		} else if (!GameManager.Instance.IsStop () && isAni) {
			if (isAni) {
				m_ani.Play (m_strEnd);
				m_waitTime = 0;
				isAni = false;
			}
		}



		m_updateTime += Time.deltaTime;

		if( null != m_lastShadow )
		{
			// No new shadow is spawned while the character sits on the last shadow's position, so
			// shadows do not pile up in one spot.
			if( transform.position == m_lastShadow.transform.position )
			{
				return;
			}
		}

		if ( m_updateTime > m_shadowTime)
		{
			m_updateTime = 0;
			m_lastShadow = Instantiate(Resources.Load<GameObject>("Character/Shadow"), transform.position, new Quaternion());
		}

		if (GameManager.Instance.GetState() == GameManager.State.kDie)
		{
			Destroy(gameObject);
		}

		if(GameManager.Instance.GetState() == GameManager.State.kResult)
		{
			Vector3 pos = transform.position;
			pos.y += 0.05f;
			transform.position = pos;

		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(GameManager.Instance.GetState() != GameManager.State.kGame)
		{
			return;
		}

		UIManager.Instance.ShakeCameraAction();

		if(OptionManager.Instance.VibeEnable)
		{
			Handheld.Vibrate();
		}

		if (col.tag == "Block")
		{
			GameManager.Instance.Failed();
		}
		else if( col.tag == "FinishLine")
		{
			GameManager.Instance.Clear();
		}
	}
}
