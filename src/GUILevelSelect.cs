using System;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Rewired;
using static LeaderboardProvider;
using EasyLocalisation;

/// <summary>
/// Level carousel: shows preview, description, best result, stars, attempts and rank for the
/// highlighted level and starts it on Action.
/// </summary>
public class GUILevelSelect : GUIMenuView
{
    #region Constants

    private static float MIN_AXIS_DISTANCE = 0.8f;
    private static float HOR_INPUT_DELAY = 0.25f;
    private static Vector3 SCALE = Vector3.one * 0.9f;
    private static float TIME = 0.5f;

    #endregion

    #region Fields

    [Header("General")]
    private System.Collections.Generic.List<LevelData> _levelDatas;
    private float _lock = HOR_INPUT_DELAY;
    private Coroutine _rankRequest;             //The pending request for the shown level's rank
    

    [Header("Transforms")]
    public RectTransform trn_levelUnavailable;    //The RectTransform that represents the UI display for when the selected level is unavailable
    public RectTransform trn_dataRequested;       //The RectTransform that represents the UI display for when the successfully stored data
    public GameObject rightArrow;               //The right arrow used to navigate through the available levels.
    public GameObject leftArrow;                //The left arrow used to navigate through the available levels.
    public GameObject trn_bestTime;             //The RectTransform that represents the UI display for when a best time has been set
    public GameObject trn_bestScore;            //The RectTransform that represents the UI display for when a best score has been set
    public GameObject trn_leaderboard;          //The RectTransform that represents the UI display for the leaderboard statistics
    public GameObject trn_attempts;             //The RectTransform that represents the UI display for the attempt statistics
    public Image img_objectiveType;             //The Image that represents the objective type the level uses to score (Food or Time)
    public Text lbl_LevelName;                  //The Text control used to display the level's name
    public Text lbl_bestTime;                   //The Text control used to display the level's best time
    public Text lbl_leaderboardRank;            //The Text control used to display the user's leaderboard rank for this level
    public Text lbl_attempts;                   //The Text control used to display the level's attempts and completes
    public Text lbl_description;                //The Text control used to display the level's description
    public Image[] img_stars;                   //The array of Image controls used to display the level's received stars
    public UnityEngine.UI.Image videoPlayer;    //The Image control used to display the level's preview image
    public AudioSource audioSource;             //The AudioSource used to play voiceovers for the scenario description
    public int previousMode;

    #endregion

    #region Overridden Methods

    protected override void OnEnable()
    {
        // Always reopens on the first level, so the knob and labels match index zero.
        _menuIndex = 0;
        guiMenu.RotateLeftKnob(_menuIndex = 0);
        NetworkDataRequested += OnDataRequested;
        base.OnEnable();
        
        // ConfigureLevels must run before labels can be filled; until then _levelDatas is null and
        // Update would throw on its Count.
        if (_levelDatas != null)
        {
            if (gameObject.activeSelf == true)
            {
                UpdateLabels();

            }
        }

        

        // Start invoking the function at regular intervals
        InvokeRepeating("ToggleLeaderboards", 2.0f, 2.0f);
    }

    protected override void OnDisable()
    {
        NetworkDataRequested -= OnDataRequested;
        // Stop invoking the function when not needed
        CancelInvoke("ToggleLeaderboards");
        base.OnDisable();
    }

    protected override void Update()
    {
        if (ReInput.players.GetPlayer(0).GetAxisRaw("Horizontal") > MIN_AXIS_DISTANCE && _lock == 0f && _menuIndex < _levelDatas.Count - 1)
        {
            guiMenu.RotateRightKnob(++_menuIndex);
            _menuIndex = Mathf.Clamp(_menuIndex, 0, _levelDatas.Count - 1);
            _lock = HOR_INPUT_DELAY;
            LeanTween.cancel(rightArrow);
            rightArrow.GetComponent<RectTransform>().localScale = Vector3.one;
            LeanTween.scale(rightArrow.GetComponent<RectTransform>(), SCALE, TIME).setEase(LeanTweenType.punch).setIgnoreTimeScale(true);
            UpdateLabels();
        }

        if (ReInput.players.GetPlayer(0).GetAxisRaw("Horizontal") < -MIN_AXIS_DISTANCE && _lock == 0f && _menuIndex > 0)
        {
            guiMenu.RotateRightKnob(--_menuIndex);
            _menuIndex = Mathf.Clamp(_menuIndex, 0, _levelDatas.Count - 1);
            _lock = HOR_INPUT_DELAY;
            LeanTween.cancel(leftArrow);
            leftArrow.GetComponent<RectTransform>().localScale = Vector3.one;
            LeanTween.scale(leftArrow.GetComponent<RectTransform>(), SCALE, TIME).setEase(LeanTweenType.punch).setIgnoreTimeScale(true);
            UpdateLabels();
        }

        if (ReInput.players.GetPlayer(0).GetAxisRaw("Horizontal") == 0)
        {
            _lock = 0;
        }

        if (ReInput.players.GetPlayer(0).GetButtonDown("Back"))
        {
            guiMenu.ShowLocalGame();
            audioSource.Stop();
        }

        // Counts the lock down in frame time, so holding the stick repeats a
        // step every 0.25 seconds.
        _lock = Mathf.Clamp(_lock -= Time.deltaTime, 0, float.MaxValue);

        if (ReInput.players.GetPlayer(0).GetButtonDown("Action"))
        {
            // Unavailable levels cannot be entered; the early return also skips the rest of this
            // frame's input handling.
            if (!_levelDatas[_menuIndex].isAvailable)
            {
                return;
            }

            TheBreakfastClub.Instance.EnterLoader(_levelDatas[_menuIndex].sceneName, TheBreakfastClub.GameState.Initialise, _levelDatas[_menuIndex].previewImage);
            audioSource.Stop();
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Rebuilds every field for _menuIndex from locally saved progress, then refreshes the rank
    /// online when the level uses effects.
    /// </summary>
    private void UpdateLabels()
    {
        trn_bestScore.gameObject.SetActive(false);
        trn_bestTime.gameObject.SetActive(false);
        img_objectiveType.gameObject.SetActive(false);
        audioSource.Stop();
        if (_menuIndex == 0)
        {
            leftArrow.gameObject.SetActive(false);
        }
        else
        {
            leftArrow.gameObject.SetActive(true);
        }


        if (_menuIndex == _levelDatas.Count - 1)
        {
            rightArrow.gameObject.SetActive(false);
        }
        else if (_menuIndex >= 0)
        {
            rightArrow.gameObject.SetActive(true);
        }

        
        if (!_levelDatas[_menuIndex].isAvailable)
        {
            trn_levelUnavailable.gameObject.SetActive(true);
        }
        else
        {
            trn_levelUnavailable.gameObject.SetActive(false);
        }

        lbl_LevelName.text = string.Format("{0}", _levelDatas[_menuIndex].sceneName.ToUpper());
        lbl_description.text = _levelDatas[_menuIndex].localisedDescription != null ? LocalisationProvider.GetString(_levelDatas[_menuIndex].localisedDescription) : _levelDatas[_menuIndex].description;
        lbl_description.font = LocalisationProvider.GetFont(false);
        videoPlayer.sprite = _levelDatas[_menuIndex].previewImage;

        // Saved progress is matched by leaderboard name; no match leaves every stat showing
        // placeholders.
        Leaderboard _data = LeaderboardProvider.SavedUserProgress.FirstOrDefault(__leaderboard => __leaderboard.name == _levelDatas[_menuIndex].leaderboardName);

        if (_data != null && _data.entries.Count > 0)
        {
            if (_levelDatas[_menuIndex].objectiveType == LevelData.ObjectiveType.standard)
            {
                // Standard levels rank lowest time first; accumulative levels sort ascending by
                // score and then reverse, so the highest score comes first.
                _data.entries.Sort(delegate (LeaderboardEntry __a, LeaderboardEntry __b) { return __a.time.CompareTo(__b.time); });
            }
            else if (_levelDatas[_menuIndex].objectiveType == LevelData.ObjectiveType.accumulative)
            {
                _data.entries.Sort(delegate (LeaderboardEntry __a, LeaderboardEntry __b) { return __a.score.CompareTo(__b.score); });
                _data.entries.Reverse();
            }

            // Read after the sort, so the best time is the fastest entry's.
            TimeSpan formattedTime = TimeSpan.FromMilliseconds(_data.entries[0].time);

            if (_levelDatas[_menuIndex].objectiveType == LevelData.ObjectiveType.standard)
            {
                trn_bestTime.gameObject.SetActive(true);
                // Minutes come from the whole TimeSpan so runs over an hour still show, e.g. 75500
                // ms gives 01:15.
                lbl_bestTime.text = string.Format("{0:00}:{1:00}", (int)formattedTime.TotalMinutes, formattedTime.Seconds);
            }
            else if (_levelDatas[_menuIndex].objectiveType == LevelData.ObjectiveType.accumulative)
            {
                trn_bestScore.gameObject.SetActive(true);
                img_objectiveType.gameObject.SetActive(true);
                img_objectiveType.overrideSprite = _levelDatas[_menuIndex].objectives[0].foodTypeImage;
                lbl_bestTime.text = string.Format("x{0}", _data.entries[0].score);
            }

            lbl_attempts.text = string.Format("{0}/{1}", _data.attemptCount, _data.completeCount);
            lbl_leaderboardRank.text = string.Format("#{0}", _data.entries[0].rank == -1? "--": _data.entries[0].rank.ToString());

            for (int _index = 0; _index < img_stars.Length; _index++)
            {
                // Lights the first starCount stars; with 2 stars and 3 images, indices 0 and 1 are
                // white and 2 is dimmed.
                if ((_data.entries[0].starCount > 0) && (_index <= _data.entries[0].starCount - 1))
                {
                    img_stars[_index].color = Color.white;
                }
                else
                {
                    img_stars[_index].color = new Color(0f, 0f, 0f, 0.25f);
                }
            }
        }
        else
        {
            if (_levelDatas[_menuIndex].objectiveType == LevelData.ObjectiveType.standard)
            {
                trn_bestTime.gameObject.SetActive(true);
                lbl_bestTime.text = "--:--";
            }
            else if (_levelDatas[_menuIndex].objectiveType == LevelData.ObjectiveType.accumulative)
            {
                trn_bestScore.gameObject.SetActive(true);
                img_objectiveType.gameObject.SetActive(true);
                img_objectiveType.overrideSprite = _levelDatas[_menuIndex].objectives[0].foodTypeImage;
                lbl_bestTime.text = "x-";
            }

            lbl_leaderboardRank.text = "#--";
            lbl_attempts.text = "--/--";

            if (_data != null)
            {
                lbl_attempts.text = string.Format("{0}/{1}", _data.attemptCount, _data.completeCount);
            }

            for (int _index = 0; _index < img_stars.Length; _index++)
            {
                img_stars[_index].color = new Color(0f, 0f, 0f, 0.25f);
            }
        }

        // A rank still pending for the previous level is dropped, so it cannot overwrite this one's.
        if (_rankRequest != null) StopCoroutine(_rankRequest);
        if (_levelDatas[_menuIndex].useEffects)
        {
            _rankRequest = StartCoroutine(GetRanks(_levelDatas[_menuIndex].leaderboardName, OnGetRankComplete, null));
        }
        else if (_data != null)
        {
            // Without effects the star row only reflects practice completion, lighting just the
            // first star.
            for (int i = 0; i < img_stars.Length; i++)
            {
                if (_data.isPracticeCompleted && i == 0)
                {
                    img_stars[0].color = Color.white;
                }
                else
                {
                    img_stars[i].color = new Color(0f, 0f, 0f, 0.25f);
                }
            }
        }


        if (TheBreakfastClub.Voiceover)
        {
            audioSource.clip = _levelDatas[_menuIndex].descriptionVoiceClip;
            // The one-second delay lets the screen settle before the voiceover; UpdateLabels stops
            // any earlier clip first, so fast paging never overlaps clips.
            audioSource.PlayDelayed(1f);
        }
    }

    private void ToggleLeaderboards()
    {
        trn_leaderboard.gameObject.SetActive(!trn_leaderboard.gameObject.activeSelf);
        trn_attempts.gameObject.SetActive(!trn_attempts.gameObject.activeSelf);
    }

    private void OnGetRankComplete(Leaderboard _board, string _error)
    {
        if (_board != null && _board.entries.Count > 0)
        {
            lbl_leaderboardRank.text = string.Format("#{0}", _board.entries[0].rank == -1 ? "--" : _board.entries[0].rank.ToString());
        }
    }

    /// <summary>
    /// Modes 0 and 1 share the standard level list; only mode 0 turns effects off, and only for
    /// available levels.
    /// </summary>
    public void ConfigureLevels(int _mode)
    {
        switch (_mode)
        {
            case 0:
                _levelDatas = TheBreakfastClub.Instance.standardLevels;
                break;
            case 1:
                _levelDatas = TheBreakfastClub.Instance.standardLevels;
                break;
            case 2:
                _levelDatas = TheBreakfastClub.Instance.fiveSecLevels;
                break;
            case 3:
                _levelDatas = TheBreakfastClub.Instance.versusLevels;
                break;
            default:
                _levelDatas = TheBreakfastClub.Instance.standardLevels;
                break;
        }

        foreach (var level in _levelDatas)
        {
            if (level.isAvailable)
            {
                if (_mode == 0)
                {
                    level.useEffects = false;
                }
                else
                {
                    level.useEffects = true;
                }
            }
        }

        previousMode = _mode;
    }

    private void OnDataRequested()
    {
        trn_dataRequested.gameObject.SetActive(true);
    }

    #endregion
}
