/*
 * Moves a sprite block sideways by m_speedX world units each frame and bounces it between the
 * screen edges. It stands still while the game is paused or waiting.
 */
using UnityEngine;
using PelbeLor;


public class Block1 : MonoBehaviour
{
	public float m_speedX = 0.05f;

	const float m_targetHeight = 1136f;
	const float m_targetWidth = 640f;

	void Update()
	{
		if(GameManager.Instance.GetState() == GameManager.State.kPause)
		{
			return;
		}

		if(GameManager.Instance.GetState() == GameManager.State.kWait)
		{
			return;
		}

		float screenWidth = Screen.width;

		Vector3 pos = transform.position;
		float dir = m_speedX > 0 ? 1 : -1;
		pos.x += m_speedX;

		float width = GetWidth() / 100.0f;

		// Screen x of the edge the block is heading toward: Screen.width when moving right, 0 when
		// moving left, at screen y 0 and at the camera's depth.
		Vector3 scrPos = new Vector3(Screen.width * (dir == 1 ? 1 : 0) + (Screen.width - screenWidth) * (dir == 1 ? -0.5f : 0.5f), 0);
		scrPos.z = -Camera.main.transform.position.z;

		Vector3 wPos = Camera.main.ScreenToWorldPoint(scrPos);

		// Pulls the edge back by half the block's width, so the block's side touches the screen
		// edge rather than its centre.
		wPos.x += width / 2 * -dir;

		if (dir == 1 && wPos.x < pos.x || dir == -1 && wPos.x > pos.x)
		{
			pos.x = wPos.x;
			m_speedX = -m_speedX;
		}

		transform.position = pos;
	}

	/// <summary>
	/// Width in pixels, found by multiplying the x scale by the texture width; callers divide by
	/// 100 to get world units.
	/// </summary>
	public float GetWidth()
	{
		return transform.localScale.x * GetComponent<SpriteRenderer> ().sprite.texture.width;
	}
}
