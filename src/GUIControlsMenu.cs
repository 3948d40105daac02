/*
 * Paged controls screen that shows one desktop control layout at a time. OnEnable resets the page
 * to 0 and takes the page count from controlSchemes_Desktop. Update steps the page with player 0's
 * horizontal axis, punches the matching arrow and calls UpdateLabels. UpdateLabels hides every
 * layout object, shows only the one for the current page and writes that page's name in upper
 * case. In this code the Switch, Xbox and Playstation layout objects are only ever hidden.
 */
using System.Collections.Generic;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

public class GUIControlsMenu : GUIMenuView
{
	[Header("General")]
	public List<string> controlSchemes_Switch;

	public List<string> controlSchemes_Xbox;

	public List<string> controlSchemes_Desktop;

	public List<string> controlSchemes_Playstation;

	[Header("Transforms")]
	public GameObject[] controls_Switch;

	public GameObject[] controls_Xbox;

	public GameObject[] controls_Desktop;

	public GameObject[] controls_Playstation;

	public Text lbl_levelname;

	public GameObject rightArrow;

	public GameObject leftArrow;

	public GameObject controllerInfoPanel;

	private static float MIN_AXIS_DISTANCE = 0.8f;

	private static float HOR_INPUT_DELAY = 0.25f;

	private static Vector3 SCALE = Vector3.one * 0.9f;

	private static float TIME = 0.5f;

	/// <summary>
	/// _lock starts at the delay value, so the axis must read exactly 0 once before the first page
	/// step is allowed.
	/// </summary>
	private float _lock = HOR_INPUT_DELAY;

	public int _maxPageCount;

	protected override void Start()
	{
		base.Start();
	}

	protected override void OnEnable()
	{
		_menuIndex = 0;
		guiMenu.RotateLeftKnob(_menuIndex = 0);
		base.OnEnable();
		_maxPageCount = controlSchemes_Desktop.Count;
		if (controlSchemes_Switch != null && gameObject.activeSelf)
		{
			UpdateLabels();
		}
	}

	protected override void Update()
	{
		base.Update();
		// A step needs the axis past 0.8, _lock at 0 and a page left on that side; with 3 pages,
		// _menuIndex goes 0, 1, 2 and stops there.
		if (ReInput.players.GetPlayer(0).GetAxisRaw("Horizontal") > MIN_AXIS_DISTANCE && _lock == 0f && _menuIndex < _maxPageCount - 1)
		{
			guiMenu.RotateRightKnob(++_menuIndex);
			_menuIndex = Mathf.Clamp(_menuIndex, 0, _maxPageCount - 1);
			// _lock is cleared only when the raw axis reads exactly 0, so holding the stick gives
			// one step per push, not a repeating scroll.
			_lock = HOR_INPUT_DELAY;
			LeanTween.cancel(rightArrow);
			rightArrow.GetComponent<RectTransform>().localScale = Vector3.one;
			LeanTween.scale(rightArrow.GetComponent<RectTransform>(), SCALE, TIME).setEase(LeanTweenType.punch).setIgnoreTimeScale(useUnScaledTime: true);
			UpdateLabels();
		}
		if (ReInput.players.GetPlayer(0).GetAxisRaw("Horizontal") < -MIN_AXIS_DISTANCE && _lock == 0f && _menuIndex > 0)
		{
			guiMenu.RotateRightKnob(--_menuIndex);
			_menuIndex = Mathf.Clamp(_menuIndex, 0, _maxPageCount - 1);
			_lock = HOR_INPUT_DELAY;
			LeanTween.cancel(leftArrow);
			leftArrow.GetComponent<RectTransform>().localScale = Vector3.one;
			LeanTween.scale(leftArrow.GetComponent<RectTransform>(), SCALE, TIME).setEase(LeanTweenType.punch).setIgnoreTimeScale(useUnScaledTime: true);
			UpdateLabels();
		}
		if (ReInput.players.GetPlayer(0).GetAxisRaw("Horizontal") == 0f)
		{
			_lock = 0f;
		}
		if (ReInput.players.GetPlayer(0).GetButtonDown("Back"))
		{
			OnBackButtonPressed();
		}
	}

	protected override void OnBackButtonPressed()
	{
		guiMenu.ShowSettingsMenu();
	}

	private void UpdateLabels()
	{
		// The left arrow hides on the first page and the right arrow on the last; with no pages,
		// both hide.
		if (_menuIndex == 0)
		{
			leftArrow.gameObject.SetActive(value: false);
		}
		else if (_menuIndex >= 0)
		{
			leftArrow.gameObject.SetActive(value: true);
		}
		if (_menuIndex == controlSchemes_Desktop.Count - 1)
		{
			rightArrow.gameObject.SetActive(value: false);
		}
		else if (_menuIndex >= 0)
		{
			rightArrow.gameObject.SetActive(value: true);
		}
		if (_maxPageCount == 0)
		{
			rightArrow.gameObject.SetActive(value: false);
			leftArrow.gameObject.SetActive(value: false);
		}
		for (int i = 0; i < controls_Switch.Length; i++)
		{
			controls_Switch[i].gameObject.SetActive(value: false);
		}
		for (int j = 0; j < controls_Playstation.Length; j++)
		{
			controls_Playstation[j].gameObject.SetActive(value: false);
		}
		for (int k = 0; k < controls_Xbox.Length; k++)
		{
			controls_Xbox[k].gameObject.SetActive(value: false);
		}
		for (int l = 0; l < controls_Desktop.Length; l++)
		{
			controls_Desktop[l].gameObject.SetActive(value: false);
		}
		// controls_Desktop needs an object for every index of controlSchemes_Desktop, because
		// _menuIndex ranges over that list's count.
		controls_Desktop[_menuIndex].gameObject.SetActive(value: true);
		lbl_levelname.text = $"{controlSchemes_Desktop[_menuIndex].ToUpper()}";
	}
}
