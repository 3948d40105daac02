/*
 * Between-round screen for the FoodFight and Sumo versus modes. DoTransitionIn shows each player's
 * running total and, after 2.5 real seconds, slides in the new total for each player who scored
 * this round and calls ApplyScores. After 3 more seconds it either shows a winner or moves to the
 * next level. A winner is shown when a FoodFight total equals the chosen first-to value, or when
 * _roundCount reaches 6 in Sumo. FoodFight picks the next level with a spinning wheel, while Sumo
 * takes riceballLevels in order. Both paths reach OnComplete, which names the level and loads it 2
 * s later. _roundCount and the static LevelResults.currentScores carry state across rounds, and
 * ShowWinner resets both.
 */
using System.Collections;
using System.Collections.Generic;
using EasyLocalisation;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

public class GUIEndRoundMenu : GUIMenuView
{
	public RectTransform trn_wheel;

	public Text lbl_levelName;

	public RectTransform arrow;

	public GUIToggleListener firstTo;

	public RectTransform trn_continueButton;

	public AudioClip spinClip;

	public AudioClip selectClip;

	public AudioClip pointClip;

	public AudioClip[] winnerClips;

	public AudioSource voSource;

	public LocalisedTextData txt_preparingRound;

	public LocalisedTextData txt_playerWins;

	public LocalisedTextData txt_draw;

	private bool _blocking;

	private LevelData _nextLevel;

	/// <summary>
	/// Reset on every enable. Once it is false, the match is over and Update waits for Action to
	/// leave.
	/// </summary>
	private bool _continue = true;

	private const float ROT_AMOUNT = 9f;

	private const float ROT_DURATION = 2f;

	/// <summary>
	/// The number of the round being prepared. It starts at 1 and each transition adds 1 before
	/// using it, so the first results screen prepares round 2.
	/// </summary>
	public int _roundCount = 1;

	public List<GUIPlayerListEntry> playerEntries;

	protected override void OnEnable()
	{
		_continue = true;
		base.OnEnable();
	}

	public IEnumerator DoTransitionIn(LevelResults _results)
	{
		trn_continueButton.gameObject.SetActive(value: false);
		for (int j = 0; j < playerEntries.Count; j++)
		{
			playerEntries[j].gameObject.SetActive(value: false);
		}
		for (int i = 0; i < TheBreakfastClub.Instance.guiMenu.guiPlayerConfig.PlayerCount; i++)
		{
			playerEntries[i].gameObject.SetActive(value: true);
		}
		if (_results.levelData.gameMode == TheBreakfastClub.GameMode.Sumo)
		{
			trn_wheel.gameObject.SetActive(value: false);
			arrow.gameObject.SetActive(value: false);
		}
		else if (_results.levelData.gameMode == TheBreakfastClub.GameMode.FoodFight)
		{
			trn_wheel.gameObject.SetActive(value: true);
			arrow.gameObject.SetActive(value: true);
		}
		trn_wheel.eulerAngles = new Vector3(0f, 0f, 0f);
		arrow.transform.eulerAngles = new Vector3(0f, 0f, -90f);
		LeanTween.cancel(arrow.gameObject);
		_blocking = false;
		_roundCount++;
		// The headline changes only when players 1 and 2 differ; on a tie it keeps its previous
		// text.
		if (_results.roundScores.Length > 1)
		{
			if (_results.roundScores[0] > _results.roundScores[1])
			{
				lbl_levelName.text = "NICE WORK PLAYER 1";
			}
			if (_results.roundScores[1] > _results.roundScores[0])
			{
				lbl_levelName.text = "NICE WORK PLAYER 2";
			}
		}
		gameObject.SetActive(value: true);
		for (int k = 0; k < playerEntries.Count; k++)
		{
			playerEntries[k].gameObject.SetActive(value: false);
			playerEntries[k].img_playerCrown.gameObject.SetActive(value: false);
			// Entries show for each slot of the static currentScores, so that array's length
			// decides which players appear here.
			if (k < LevelResults.currentScores.Length)
			{
				playerEntries[k].lbl_currentScore.text = LevelResults.currentScores[k].ToString();
				playerEntries[k].gameObject.SetActive(value: true);
				LeanTween.rotate(playerEntries[k].img_playerToken.GetComponent<RectTransform>(), (UnityEngine.Random.Range(0, 2) != 0) ? -ROT_AMOUNT : ROT_AMOUNT, UnityEngine.Random.Range(1f, 3f)).setLoopPingPong().setEase(LeanTweenType.easeInOutSine)
					.setIgnoreTimeScale(useUnScaledTime: true);
			}
		}
		yield return new WaitForSecondsRealtime(2.5f);
		if (_results.levelData.gameMode == TheBreakfastClub.GameMode.Sumo)
		{
			// After round 5 the Sumo match ends below, so no next round is announced.
			if (_roundCount > 5)
			{
				lbl_levelName.text = "";
			}
			else
			{
				lbl_levelName.text = string.Format(LocalisationProvider.GetString(txt_preparingRound), _roundCount);
				lbl_levelName.font = LocalisationProvider.GetFont(useSecondaryFont: false);
			}
		}
		else
		{
			lbl_levelName.text = string.Format(LocalisationProvider.GetString(txt_preparingRound), _roundCount);
			lbl_levelName.font = LocalisationProvider.GetFont(useSecondaryFont: false);
		}
		// The current score sits at -17.5 and the new total waits 350 above. For a scorer, the two
		// swap over 1.3 s, so a total of 4 plus a round score of 2 rolls up to 6. playerEntries
		// needs an entry per round score.
		for (int l = 0; l < _results.roundScores.Length; l++)
		{
			playerEntries[l].lbl_currentScore.transform.localPosition = Vector3.up * -17.5f;
			playerEntries[l].lbl_newScore.transform.localPosition = Vector3.up * 350f;
			if (_results.roundScores[l] > 0)
			{
				playerEntries[l].lbl_newScore.text = (LevelResults.currentScores[l] + _results.roundScores[l]).ToString();
				LeanTween.moveY(playerEntries[l].lbl_currentScore.GetComponent<RectTransform>(), -350f, 1.3f).setEase(LeanTweenType.easeInOutElastic).setIgnoreTimeScale(useUnScaledTime: true);
				LeanTween.moveY(playerEntries[l].lbl_newScore.GetComponent<RectTransform>(), -17.5f, 1.3f).setEase(LeanTweenType.easeInOutElastic).setIgnoreTimeScale(useUnScaledTime: true);
				StartCoroutine(PlayClip());
			}
		}
		_results.ApplyScores();
		yield return new WaitForSecondsRealtime(3f);
		if (_results.levelData.gameMode == TheBreakfastClub.GameMode.FoodFight)
		{
			for (int i = 0; i < LevelResults.currentScores.Length; i++)
			{
				// The target is the English text of the selected first-to option, parsed as an
				// int. int.Parse throws if that text is not a number.
				if (LevelResults.currentScores[i] == int.Parse(firstTo.options[firstTo._currentOptionIndex].English))
				{
					AchievementSystem.instance.UpdateAchievement(100, 1);
					StartCoroutine(ShowWinner(_results));
					_continue = false;
					break;
				}
			}
		}
		if (_results.levelData.gameMode == TheBreakfastClub.GameMode.Sumo && _roundCount == 6)
		{
			AchievementSystem.instance.UpdateAchievement(102, 1);
			StartCoroutine(ShowWinner(_results));
			_continue = false;
		}
		// Once a winner is shown, no next level starts, and Update handles the exit.
		if (!_continue)
		{
			yield break;
		}
		if (_results.levelData.gameMode == TheBreakfastClub.GameMode.FoodFight)
		{
			NextRoundButtonPressed();
		}
		if (_results.levelData.gameMode == TheBreakfastClub.GameMode.Sumo)
		{
			NextSumoRoundButtonPressed();
		}
	}

	protected override void Update()
	{
		// Acts only after a winner has been shown: it restores normal time scale before unloading
		// the level and entering the menu.
		if (!_continue && ReInput.players.GetPlayer(0).GetButtonDown("Action"))
		{
			Time.timeScale = 1f;
			TheBreakfastClub.Instance.UnloadCurrentLevelDirect();
			TheBreakfastClub.Instance.EnterMenu();
		}
	}

	private IEnumerator PlayClip()
	{
		yield return new WaitForSecondsRealtime(0.5f);
		AudioManager.instance.PlaySound(pointClip, null, 0.5f, AudioType.CLIP, false);
	}

	private IEnumerator ShowWinner(LevelResults _config)
	{
		if (_config.roundScores.Length < 2)
		{
			Debug.LogWarning("Unable to show winner, too few players!");
			yield break;
		}
		trn_continueButton.gameObject.SetActive(value: true);
		bool isDraw = false;
		int winner = 0;
		// Finds the highest total; a later equal score sets isDraw, and a strictly higher
		// one clears it.
		for (int i = 0; i < LevelResults.currentScores.Length; i++)
		{
			// With scores 3,5,5 the result is a draw between players 2 and 3. With 5,5,7 the early
			// tie is cleared and player 3 wins.
			if (LevelResults.currentScores[i] > LevelResults.currentScores[winner])
			{
				winner = i;
				isDraw = false;
			}
			else if (LevelResults.currentScores[i] == LevelResults.currentScores[winner] && i != 0)
			{
				isDraw = true;
			}
		}
		if (!isDraw)
		{
			// The crown grows from zero over 0.5 s, ignoring time scale. winnerClips needs a clip
			// for every player index.
			iTween.ScaleFrom(playerEntries[winner].img_playerCrown.gameObject, iTween.Hash("scale", Vector3.zero, "ignoreTimeScale", true, "time", 0.5f));
			playerEntries[winner].img_playerCrown.gameObject.SetActive(value: true);
			lbl_levelName.text = string.Format(LocalisationProvider.GetString(txt_playerWins), winner + 1);
			lbl_levelName.font = LocalisationProvider.GetFont(useSecondaryFont: false);
			if (TheBreakfastClub.Voiceover)
			{
				voSource.PlayOneShot(winnerClips[winner]);
			}
		}
		else
		{
			lbl_levelName.text = LocalisationProvider.GetString(txt_draw);
			lbl_levelName.font = LocalisationProvider.GetFont(useSecondaryFont: false);
		}
		// Clears the running totals and the round counter, through guiMenu.guiEndRoundMenu, once
		// the match has been decided.
		LevelResults.currentScores = null;
		guiMenu.guiEndRoundMenu._roundCount = 1;
		yield return null;
	}

	public void NextRoundButtonPressed()
	{
		Time.timeScale = 1f;
		if (!_blocking)
		{
			// index cycles 0 to 5 through chosenIndexes, so that array needs six entries.
			GUIRandomLevelSelect.index++;
			if (GUIRandomLevelSelect.index > 5)
			{
				GUIRandomLevelSelect.index = 0;
			}
			_nextLevel = TheBreakfastClub.Instance.versusLevels[GUIRandomLevelSelect.chosenIndexes[GUIRandomLevelSelect.index]];
			// Random level names flicker every 0.1 s while the wheel spins, until OnComplete
			// cancels it.
			InvokeRepeating("UpdateLevelNameLabel", 0f, 0.1f);
			AudioManager.instance.PlaySound(spinClip, null, 1f, AudioType.CLIP, false);
			LeanTween.rotate(arrow.GetComponent<RectTransform>(), 15f, 0.1f).setLoopPingPong().setEase(LeanTweenType.easeInOutBounce)
				.setIgnoreTimeScale(useUnScaledTime: true);
			// The wheel makes four full turns plus the slot angle. With 8 levels and chosen index
			// 3, it turns 1440 + 135 = 1575 degrees.
			LeanTween.rotate(trn_wheel.GetComponent<RectTransform>(), 1440f + 360f / TheBreakfastClub.Instance.versusLevels.Count * GUIRandomLevelSelect.chosenIndexes[GUIRandomLevelSelect.index], 3f).setEase(LeanTweenType.easeOutBack).setOnComplete(OnComplete)
				.setIgnoreTimeScale(useUnScaledTime: true);
			// Blocks further spins until the next DoTransitionIn clears the flag.
			_blocking = true;
		}
	}

	public void NextSumoRoundButtonPressed()
	{
		Time.timeScale = 1f;
		if (!_blocking)
		{
			// Sumo takes riceballLevels in order: after the first round _roundCount is 2, so index
			// 1 is loaded.
			_nextLevel = TheBreakfastClub.Instance.riceballLevels[_roundCount - 1];
			OnComplete();
			// OnComplete has already run by this point, so the flag can be cleared at once.
			_blocking = false;
		}
	}

	private void OnUpdate()
	{
	}

	private void OnComplete()
	{
		AudioManager.instance.PlaySound(selectClip, null, 1f, AudioType.CLIP, false);
		// Stops the arrow wobble and sets the arrow back to the -90 degree pose that
		// DoTransitionIn starts from.
		LeanTween.cancel(arrow);
		arrow.transform.eulerAngles = new Vector3(0f, 0f, -90f);
		CancelInvoke("UpdateLevelNameLabel");
		lbl_levelName.text = _nextLevel.sceneName.ToUpper();
		// Invoke counts scaled time. The round handlers set timeScale to 1 first, so the 2 s wait
		// with the chosen name on screen always ends.
		Invoke("LoadLevel", 2f);
	}

	private void UpdateLevelNameLabel()
	{
		// The integer Random.Range excludes its upper bound, so any index of versusLevels can be
		// drawn.
		lbl_levelName.text = TheBreakfastClub.Instance.versusLevels[Random.Range(0, TheBreakfastClub.Instance.versusLevels.Count)].sceneName;
	}

	private void LoadLevel()
	{
		TheBreakfastClub.Instance.EnterLoader(_nextLevel.sceneName, TheBreakfastClub.GameState.Initialise, _nextLevel.previewImage);
	}

	public void ExitToMenuButtonPressed()
	{
		TheBreakfastClub.Instance.UnloadCurrentLevel();
		TheBreakfastClub.Instance.guiFade.FadeIn();
	}
}
