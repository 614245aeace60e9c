/*
 * Fits the main and UI cameras to the screen's aspect ratio at start-up, then creates the user,
 * UI, game and sound managers in that order.
 */
using UnityEngine;

public class GameMain : MonoBehaviour 
{
	Vector2 defaultResolution = new Vector2(750f, 1334f);
	public Camera m_uiCamera;

	float defaultSize = 1.25f;

	// Use this for initialization
	void Awake()
	{
		Camera.main.orthographicSize = Camera.main.orthographicSize / (Screen.width / (Screen.height * 0.5622189f));

		autoSetResolution ();




		UserManager.Create ();
		UIManager.Create();
		GameManager.Create();
		SoundManager.Create();


	}

	void autoSetResolution()
	{
		float height = Screen.height;
		float width = Screen.width;
		float scrRatio = height / width;
		float defaultRatio = defaultResolution.y / defaultResolution.x;

		// Only screens taller than 1334:750 enlarge the UI camera; at a height/width of 2.0 the
		// size is 1.25 / 1.7787 * 2.0 ≈ 1.406.
		if (scrRatio > defaultRatio)
		{
			m_uiCamera.orthographicSize = defaultSize / defaultRatio * scrRatio;
		}
		else
		{
			m_uiCamera.orthographicSize = defaultSize;
		}

	}
}
