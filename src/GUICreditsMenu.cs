/*
 * Scrolls the credit text upward on a loop while the menu is enabled. ScrollUp starts a 25 s
 * linear move to y 2420 after a 3 s delay, and 2 s after it ends Reset puts the text back at its
 * start.
 */
using UnityEngine;

public class GUICreditsMenu : GUIMenuView
{
	public GameObject creditText;

	private const float SCROLL_DURATION = 25f;

	private Vector3 startPos;

	private void Awake()
	{
		// The start position is captured once, before any scroll has moved the text.
		startPos = creditText.transform.localPosition;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		creditText.transform.localPosition = startPos;
		// The 30 s repeat equals the 3 s delay plus the 25 s scroll plus the 2 s reset wait, so
		// each pass ends just as the next one starts.
		InvokeRepeating("ScrollUp", 0f, SCROLL_DURATION + 5f);
	}

	protected override void OnDisable()
	{
		CancelInvoke("ScrollUp");
		// The running scroll and its pending reset stop too; OnEnable starts a new pass.
		LeanTween.cancel(creditText);
		CancelInvoke("Reset");
		base.OnDisable();
	}

	protected override void Update()
	{
		base.Update();
	}

	private void ScrollUp()
	{
		LeanTween.moveY(creditText.GetComponent<RectTransform>(), 2420f, 25f).setDelay(3f).setEase(LeanTweenType.linear)
			.setOnComplete(DoReset);
	}

	private void DoReset()
	{
		Invoke("Reset", 2f);
	}

	private void Reset()
	{
		creditText.transform.localPosition = startPos;
	}

	protected override void OnBackButtonPressed()
	{
		guiMenu.ShowSettingsMenu();
	}
}
