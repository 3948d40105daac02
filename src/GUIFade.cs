using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen cover that fades away to reveal what is behind it.
/// </summary>
public class GUIFade : MonoBehaviour
{
	public Image img_fade;

	private const float FADE_TIME = 0.5f;

	public void FadeIn()
	{
		LeanTween.cancel(gameObject);
		LeanTween.value(gameObject, 1f, 0f, FADE_TIME).setOnUpdate(SetAlpha).setIgnoreTimeScale(useUnScaledTime: true);
	}

	private void SetAlpha(float _alpha)
	{
		img_fade.color = new Color(img_fade.color.r, img_fade.color.g, img_fade.color.b, _alpha);
	}
}
