/*
 * Fades and shrinks a sprite linearly over 0.75 seconds while moving it down by the game speed
 * each frame, then destroys it.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {

    private float m_liveTime = 0.75f;
    private float m_updateTime = 0;

    private Color m_startColor;
    private Vector3 m_startScale;

    void Awake()
    {
       
        m_startColor = this.GetComponent<SpriteRenderer>().color;
        m_startScale = this.transform.localScale;
    }

    void Update()
    {
        m_updateTime += Time.deltaTime;

        // Fraction of life left: at 0.3 s it is (0.75 − 0.3) / 0.75 = 0.6, so alpha and scale are
        // 60% of their starting values.
        float startRatio = (m_liveTime - m_updateTime) / m_liveTime;

        this.GetComponent<SpriteRenderer>().color = new Color(m_startColor.r, m_startColor.g, m_startColor.b, m_startColor.a * startRatio);
        this.transform.localScale = new Vector3(m_startScale.x * startRatio, m_startScale.y * startRatio);


        Vector3 pos = this.transform.position;
        pos.y -= GameManager.Instance.GetSpeed();
        this.transform.position = pos;

        if (m_updateTime > m_liveTime)
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
