using Rewired;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every menu page: selects its first button when shown and routes the pad's Back button
/// to OnBackButtonPressed, which each page points where it goes back to.
/// </summary>
public class GUIMenuView : MonoBehaviour
{
	[Header("Menu")]
	public GUIMenu guiMenu;

	public Button btn_first;

	protected int _menuIndex;

	private const float SCROLL_TIME = 0.35f;

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
		if (ReInput.players.GetPlayer(0).GetButtonDown("Back"))
		{
			OnBackButtonPressed();
		}
	}

	protected virtual void OnEnable()
	{
		if (btn_first != null)
		{
			btn_first.Select();
		}
	}

	protected virtual void OnDisable()
	{
	}

	protected virtual void OnBackButtonPressed()
	{
	}

	/// <summary>
	/// Slides the page in from the left edge of the screen.
	/// </summary>
	public void ScrollIn()
	{
		LeanTween.cancel(gameObject);
		LeanTween.moveLocalX(gameObject, 0f, SCROLL_TIME).setFrom(-Screen.width).setEase(LeanTweenType.easeOutExpo).setIgnoreTimeScale(useUnScaledTime: true);
	}
}
