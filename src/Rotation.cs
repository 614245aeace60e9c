/*
 * Turns an object about Z by RotationZ degrees per frame until RotationAngle degrees are covered.
 * When Delay is positive, it then rests Delay seconds before the next turn. IsReverse flips the
 * direction after each turn, and nothing moves outside kGame.
 */
using UnityEngine;

public class Rotation : MonoBehaviour 
{
	float m_updateTime;
	float m_delayTime;
	bool m_isDelay;
	int m_updateRotate;
	bool m_isReverse;

	public float Delay;
	public bool IsReverse;

	public int RotationZ = 3;
	public int RotationAngle = 180;

	// Use this for initialization
	void Start()
	{
		m_isDelay = false;

		SetRotation();
		m_isReverse = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (GameManager.Instance.GetState() != GameManager.State.kGame )
		{
			return;
		}
		if (m_isDelay == true)
		{
			if (m_updateTime < m_delayTime)
			{
				m_updateTime += Time.deltaTime;
			}
			else
			{
				SetRotation();
			}
		}
		else
		{
			// With the defaults, 3 degrees per frame over 180 degrees takes 60 frames per turn.
			if (m_updateRotate < Mathf.Abs(RotationAngle))
			{
				this.transform.Rotate(new Vector3(0, 0, RotationZ * (m_isReverse == true ? -1 : 1)));
				m_updateRotate += Mathf.Abs(RotationZ);
			}
			else
			{
				SetRotation();
				if (IsReverse == true)
				{
					m_isReverse = !m_isReverse;
				}
			}

			
		}
	}

	void SetRotation()
	{
		m_updateTime = 0;
		m_updateRotate = 0;

		// SetRotation toggles between turning and resting; with Delay at zero, the rest phase is
		// never entered and turns follow back to back.
		if (0 < Delay)
		{
			if (m_isDelay == false)
			{
				m_delayTime = Delay;
			}
			m_isDelay = !m_isDelay;
		}
	}
}
