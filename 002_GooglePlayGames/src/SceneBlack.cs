using UnityEngine;

/// <summary>
/// The black screen over a scene change: FadeEnable shows it and fades it in, FadeDisable fades it
/// out and hides it once clear. The fade runs on the alpha of the frame's widget.
/// </summary>
public class SceneBlack : MonoBehaviour
{
	/// <summary>
	/// Seconds of a full fade.
	/// </summary>
	public float m_fFadeTime = 0.3f;

	private float m_fAlpha = 0f;
	private float m_fTargetAlpha = 0f;

	public void FadeEnable()
	{
		m_fTargetAlpha = 1f;
		gameObject.SetActive(true);
		SetAlpha(m_fAlpha);
	}

	public void FadeDisable()
	{
		m_fTargetAlpha = 0f;
	}

	void Update()
	{
		if (m_fAlpha < m_fTargetAlpha)
			m_fAlpha = System.Math.Min(m_fTargetAlpha, m_fAlpha + Time.deltaTime / m_fFadeTime);
		else if (m_fAlpha > m_fTargetAlpha)
			m_fAlpha = System.Math.Max(m_fTargetAlpha, m_fAlpha - Time.deltaTime / m_fFadeTime);
		SetAlpha(m_fAlpha);

		if (m_fAlpha <= 0f && m_fTargetAlpha <= 0f)
			gameObject.SetActive(false);
	}

	void SetAlpha(float fAlpha)
	{
		UIWidget Widget = GetComponent<UIWidget>();
		if (Widget != null)
			Widget.color = new Color(Widget.color.r, Widget.color.g, Widget.color.b, fAlpha);
	}
}
