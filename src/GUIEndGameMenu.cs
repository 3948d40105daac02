/*
 * End-of-level results screen, run through the DoTransitionIn coroutine. It first dims the stars,
 * hides the particles and objective rows, gives each objective a row with a wobbling icon and a
 * count, and shows either the out-of-time label or a 00:00 time. After 3 real-time seconds it
 * writes the real time, fills the dial in FiveSecond mode and lights the earned stars one at a
 * time. Waits use real time and tweens ignore time scale, so the sequence also plays when
 * Time.timeScale is 0. Pressing Action unloads the level scene and enters the menu.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EasyLocalisation;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GUIEndGameMenu : GUIMenuView
{
	[Header("Graphics")]
	public Image[] img_stars;

	public ParticleSystem[] img_particles;

	public Text lbl_outOfTime;

	public RectTransform lbl_newBest;

	public RectTransform lbl_earnMore;

	public RectTransform trn_dial;

	public Image img_dialFill;

	public Image img_dial;

	public Image[] img_icons;

	public Text[] txt_itemCounts;

	public GameObject[] go_objectives;

	public LocalisedTextData localisedTimeString;

	public Text lbl_levelTime;

	public AudioClip clip_pop;

	private const float ROT_AMOUNT = 9f;

	private const float ROT_DURATION = 2f;

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	public IEnumerator DoTransitionIn(LevelResults _results)
	{
		trn_dial.gameObject.SetActive(value: false);
		// The earn-more hint shows for one star or fewer, and only on levels whose current level
		// data has useEffects off.
		if (_results.starCount <= 1 && !TheBreakfastClub.Instance.CurrentLevel.levelData.useEffects)
		{
			lbl_earnMore.gameObject.SetActive(value: true);
		}
		else
		{
			lbl_earnMore.gameObject.SetActive(value: false);
		}
		// The loop runs over the length of img_particles but also indexes img_stars, so img_stars
		// needs at least as many entries.
		for (int l = 0; l < img_particles.Length; l++)
		{
			img_stars[l].color = new Color(0f, 0f, 0f, 0.25f);
			img_particles[l].gameObject.SetActive(value: false);
		}
		for (int k = 0; k < go_objectives.Length; k++)
		{
			go_objectives[k].SetActive(value: false);
		}
		lbl_levelTime.text = string.Format("{2}: {0}:{1}", "00", "00", LocalisationProvider.GetString(localisedTimeString));
		int j = 0;
		// Rows fill in the order the objectives are enumerated; go_objectives, img_icons and
		// txt_itemCounts each need one entry per objective.
		foreach (KeyValuePair<ObjectiveData, int> _item in _results.levelObjectives)
		{
			go_objectives[j].SetActive(value: true);
			img_icons[j].overrideSprite = _item.Key.foodTypeImage;
			LeanTween.cancel(img_icons[j].GetComponent<RectTransform>());
			// Each icon rocks toward a random +9 or -9 degrees and back in 0.5 s. Cancelling first
			// stops the loop left from an earlier showing.
			LeanTween.rotate(img_icons[j].GetComponent<RectTransform>(), ((UnityEngine.Random.Range(0, 2) != 0) ? -ROT_AMOUNT : ROT_AMOUNT), 0.5f).setEase(LeanTweenType.easeInOutSine).setLoopPingPong()
				.setIgnoreTimeScale(useUnScaledTime: true);
			if (_results.levelData.objectiveType == LevelData.ObjectiveType.collectible)
			{
				// The count reads collected/needed, where needed counts the current level's
				// objectives of that food type; 2 collected with 3 such objectives shows 2/3.
				txt_itemCounts[j].text = string.Format("{0}/{1}", _item.Value, TheBreakfastClub.Instance.CurrentLevel.levelData.objectives.Count((ObjectiveData __obj) => __obj.foodType == _item.Key.foodType));
			}
			else if (_results.levelData.objectiveType == LevelData.ObjectiveType.accumulative)
			{
				// Accumulative levels show only the first round score, e.g. x12.
				txt_itemCounts[j].text = $"x{_results.roundScores[0]}";
			}
			j++;
		}
		if (_results.result == LevelResults.Result.OutOfTime)
		{
			lbl_outOfTime.gameObject.SetActive(value: true);
			lbl_levelTime.gameObject.SetActive(value: false);
		}
		else
		{
			lbl_outOfTime.gameObject.SetActive(value: false);
			lbl_levelTime.gameObject.SetActive(value: true);
		}
		gameObject.SetActive(value: true);
		if (_results.result == LevelResults.Result.CompleteNewBest && _results.levelData.useEffects)
		{
			lbl_newBest.gameObject.SetActive(value: true);
		}
		else
		{
			lbl_newBest.gameObject.SetActive(value: false);
		}
		yield return new WaitForSecondsRealtime(3f);
		System.TimeSpan time = System.TimeSpan.FromSeconds(_results.time);
		// Only the TimeSpan minute and second parts are used, so 125 s shows 02:05 and 3725 s also
		// shows 02:05. Abs keeps a negative time from showing minus signs.
		lbl_levelTime.text = string.Format("{2}: {0}:{1}", Mathf.Abs(time.Minutes).ToString("00"), Mathf.Abs(time.Seconds).ToString("00"), LocalisationProvider.GetString(localisedTimeString));
		if (_results.levelData.objectiveType == LevelData.ObjectiveType.accumulative)
		{
			// Accumulative levels add totalIncreasedTime, so 90 s plus 30 s shows 02:00.
			time = System.TimeSpan.FromSeconds(_results.time + _results.totalIncreasedTime);
			lbl_levelTime.text = string.Format("{2}: {0}:{1}", Mathf.Abs(time.Minutes).ToString("00"), Mathf.Abs(time.Seconds).ToString("00"), LocalisationProvider.GetString(localisedTimeString));
		}
		if (_results.levelData.gameMode == TheBreakfastClub.GameMode.FiveSecond)
		{
			// The dial fills to the five-second mode's dirt fill amount as it stands when this
			// line runs.
			ShowDial(TheBreakfastClub.Instance.guiFiveSecond.dirtFill.fillAmount);
		}
		for (int i = 0; i < img_stars.Length; i++)
		{
			// Stars below starCount light up, one every 0.6 s. With starCount 2 and three stars,
			// stars 0 and 1 light and star 2 stays dim.
			if (_results.starCount > 0 && i <= _results.starCount - 1)
			{
				img_stars[i].color = Color.white;
				img_particles[i].gameObject.SetActive(value: true);
				LeanTween.scale(img_stars[i].GetComponent<RectTransform>(), Vector3.one * 1.3f, 0.4f).setEase(LeanTweenType.punch).setIgnoreTimeScale(useUnScaledTime: true);
				AudioManager.instance.PlaySound(clip_pop, gameObject, 2 * (i + 1), AudioType.CLIP, true);
				yield return new WaitForSecondsRealtime(0.6f);
			}
			else
			{
				img_stars[i].color = new Color(0f, 0f, 0f, 0.25f);
			}
		}
	}

	private void ShowDial(float _fill)
	{
		img_dialFill.fillAmount = 0f;
		img_dial.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		trn_dial.gameObject.SetActive(value: true);
		// Drives OnUpdate from 0 up to the fill over 2.1 s with ease-in, ignoring time scale.
		LeanTween.value(gameObject, 0f, _fill, 2.1f).setOnUpdate(OnUpdate).setEase(LeanTweenType.easeInQuad)
			.setIgnoreTimeScale(useUnScaledTime: true);
	}

	private void OnUpdate(float _newValue)
	{
		img_dialFill.fillAmount = _newValue;
		// A full fill turns the dial one full turn clockwise; 0.5 fill gives -180 degrees.
		img_dial.transform.localEulerAngles = new Vector3(0f, 0f, _newValue * -360f);
	}

	protected override void Update()
	{
		// Action is polled on every frame while the menu is enabled, even while the coroutine is
		// still running, so the player can leave before the stars finish.
		if (ReInput.players.GetPlayer(0).GetButtonDown("Action"))
		{
			ContinueButtonPressed();
		}
		base.Update();
	}

	public void ContinueButtonPressed()
	{
		SceneManager.UnloadSceneAsync(TheBreakfastClub.Instance.CurrentLevel.levelData.sceneName);
		TheBreakfastClub.Instance.EnterMenu();
	}
}
