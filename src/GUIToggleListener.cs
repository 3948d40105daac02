using System.Collections.Generic;
using EasyLocalisation;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An option the player steps through with the stick, one step per push, shown in its label.
/// </summary>
public class GUIToggleListener : MonoBehaviour
{
	public List<LocalisedTextData> options;

	public Text lbl_option;

	public int _currentOptionIndex;

	private static float MIN_AXIS_DISTANCE = 0.8f;

	private bool _lock;

	private void OnEnable()
	{
		UpdateLabel();
	}

	private void Update()
	{
		float axis = ReInput.players.GetPlayer(0).GetAxisRaw("Horizontal");
		if (axis == 0f)
		{
			_lock = false;
		}
		if (_lock)
		{
			return;
		}
		if (axis > MIN_AXIS_DISTANCE || axis < -MIN_AXIS_DISTANCE)
		{
			_currentOptionIndex = Mathf.Clamp(_currentOptionIndex + (axis > 0f ? 1 : -1), 0, options.Count - 1);
			_lock = true;
			UpdateLabel();
		}
	}

	private void UpdateLabel()
	{
		lbl_option.text = LocalisationProvider.GetString(options[_currentOptionIndex]);
	}
}
