// Stand-in for NGUI (UILabel, UI2DSprite, UIButton, TweenColor, TweenAlpha, UICamera): not NGUI, only
// the fields and calls the game's screens use. There are no widget colliders, so UICamera.Raycast
// never hits and every touch reaches the world.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public int width, height;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;

	/// <summary>Sizes the widget to its sprite's texture.</summary>
	public void MakePixelPerfect()
	{
		width = sprite2D.texture.width;
		height = sprite2D.texture.height;
	}
}

public class UIButton : MonoBehaviour
{
	public Color defaultColor;
}

public class TweenColor : MonoBehaviour
{
	public Color from, to;
}

/// <summary>Moves value from "from" to "to" over duration seconds once played.</summary>
public class TweenAlpha : MonoBehaviour
{
	public float from = 1f, to = 0f, duration = 2f, value;
	float m_time;
	bool m_playing;

	public void ResetToBeginning()
	{
		m_time = 0;
		value = from;
	}

	public void PlayForward()
	{
		m_playing = true;
	}

	void Update()
	{
		if (m_playing)
		{
			m_time += Time.deltaTime;
			value = m_time >= duration ? to : from + (to - from) * m_time / duration;
			m_playing = m_time < duration;
		}
	}
}

public class UICamera : MonoBehaviour
{
	public static bool Raycast(Vector3 inPos, out RaycastHit hit)
	{
		hit = new RaycastHit();
		return false;
	}
}
