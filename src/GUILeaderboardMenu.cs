using System;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Rewired;
using static LeaderboardProvider;
using System.Collections.Generic;

/// <summary>
/// Menu view that pages through the online leaderboard tables one level at a time, listing each
/// table's top entries with trophies for the first three places.
/// </summary>
public class GUILeaderboardMenu : GUIMenuView
{
    #region Constants

    private static float MIN_AXIS_DISTANCE = 0.8f;
    private static float HOR_INPUT_DELAY = 0.25f;
    private static Vector3 SCALE = Vector3.one*0.9f;
    private static float TIME = 0.5f;
    
    #endregion

    #region Fields                              

    [Header("Data")]
    public LeaderboardData leaderboardData;                 //The data used to generate the leaderboard

    [Header("Prefabs")]
    public GameObject guiLeaderboardEntryPrefab;            //The prefab used to make each leaderboard item

    [Header("Transforms")]
    public Text lbl_levelname;                              //The text label to represent the display name of the level
    public Transform trn_noConnection;                      //The transform object that represents the display when no connection is available
    public Transform trn_noScores;                          //The transform object that represents the display when there are no scores available
    public Transform trn_loading;                           //The transform object that represents the loading message
    public Transform trn_container;                         //The content view for dynamically spawned items
    public Transform trn_time;                              //The parent object for the timer display
    public Transform trn_score;                             //The parent object for the score display
    public Transform trn_dataRequested;                     //The parent object for the success display for a data request
    public GameObject rightArrow;                           //The right arrow used to cycle through tables
    public GameObject leftArrow;                            //The left arrow used to cycle through tables

    [Header("Trophies")]
    public Sprite sprt_firstPlace;                          //The trophy image for the first prize
    public Sprite sprt_secondPlace;                         //The trophy image for the second prize
    public Sprite sprt_thirdPlace;                          //The trophy image for the third prize

    private List<GameObject> _guiLeaderboardListEntries = new List<GameObject>();   //The list of dynamically generated leaderboard entries
    /// <summary>
    /// Starts locked, so a stick already held when the menu opens does not page until it returns to
    /// centre.
    /// </summary>
    private float _lock = HOR_INPUT_DELAY;
    /// <summary>
    /// Indexes both leaderboardData.tableNames and leaderboardData.levelDatas, so the two lists
    /// must stay in the same order and length.
    /// </summary>
    private int _levelIndex;
    private Coroutine _topScoresRequest;                    //The pending request for the shown table's scores

    #endregion

    #region Overridden Methods

    protected override void OnEnable()
    {
        UpdateLabels();
        NetworkDataRequested += OnDataRequested;
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        NetworkDataRequested -= OnDataRequested;
        base.OnDisable();
    }

    protected override void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha9) || ReInput.players.GetPlayer(0).GetButtonDown("Debug1"))
        {
            UpdateLabels();
        }

        // Paging needs a deflection past 0.8 and an unlocked state; the index bound keeps the knob
        // and arrows from moving past the last table.
        if (ReInput.players.GetPlayer(0).GetAxisRaw("Horizontal") > MIN_AXIS_DISTANCE && _lock == 0f && _levelIndex < leaderboardData.tableNames.Count - 1)
        {
            // The pre-increment passes the new index to the knob before the clamp, which is why
            // the bound check above must run first.
            guiMenu.RotateRightKnob(++_levelIndex);
            _levelIndex = Mathf.Clamp(_levelIndex, 0, leaderboardData.tableNames.Count - 1);
            _lock = HOR_INPUT_DELAY;
            LeanTween.cancel(rightArrow);
            rightArrow.GetComponent<RectTransform>().localScale = Vector3.one;
            LeanTween.scale(rightArrow.GetComponent<RectTransform>(), SCALE, TIME).setEase(LeanTweenType.punch);
            UpdateLabels();
        }

        if (ReInput.players.GetPlayer(0).GetAxisRaw("Horizontal") < -MIN_AXIS_DISTANCE && _lock == 0f && _levelIndex > 0)
        {
            guiMenu.RotateRightKnob(--_levelIndex);
            _levelIndex = Mathf.Clamp(_levelIndex, 0, leaderboardData.tableNames.Count - 1);
            _lock = HOR_INPUT_DELAY;
            LeanTween.cancel(leftArrow);
            leftArrow.GetComponent<RectTransform>().localScale = Vector3.one;
            LeanTween.scale(leftArrow.GetComponent<RectTransform>(), SCALE, TIME).setEase(LeanTweenType.punch);
            UpdateLabels();
        }

        // This screen never counts _lock down over time, so one page step per stick push: the
        // stick has to return to rest before the next step.
        if (Mathf.Approximately(ReInput.players.GetPlayer(0).GetAxisRaw("Horizontal"), 0))
        {
            _lock = 0f;
        }

        // The first spawned entry is selected once the list exists, so controller navigation has a
        // starting point after an asynchronous load.
        if (btn_first == null && _guiLeaderboardListEntries.Count > 0)
        {
            btn_first = _guiLeaderboardListEntries[0].GetComponent<Button>();
            btn_first.Select();
        }

        base.Update();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Callback for GetTopScores; a null board means the request failed and the no-connection panel
    /// is shown instead of scores.
    /// </summary>
    private void PopulateLeaderboard(Leaderboard _board, string _response)
    {
        trn_loading.gameObject.SetActive(false);

        // An authentication failure leaves this screen, but execution continues, so a non-null
        // board is still listed.
        if (_response.Contains("Not Auth"))
        {
            guiMenu.ShowMainMenu();
        }

        if (_board == null)
        {
            trn_noConnection.gameObject.SetActive(true);
            return;
        }

        trn_noConnection.gameObject.SetActive(false);

        if (_board == null && _response.Contains("No Connection"))
        {
            trn_noConnection.gameObject.SetActive(true);
        }
        else
        {
            trn_noConnection.gameObject.SetActive(false);
        }

        // An empty table shows the no-scores panel and spawns nothing.
        if (_board.entries.Count == 0)
        {
            trn_noScores.gameObject.SetActive(true);
            return;
        }

        trn_noScores.gameObject.SetActive(false);

        // Ranks are 1-based by list order, so the board's entries must already be sorted best
        // first; only places 1 to 3 get a trophy.
        int _index = 1;
        foreach (LeaderboardEntry entry in _board.entries)
        {
            GameObject _entryPrefab = Instantiate(guiLeaderboardEntryPrefab, Vector3.zero, Quaternion.identity);
            _entryPrefab.transform.SetParent(trn_container, false);
            _guiLeaderboardListEntries.Add(_entryPrefab);

            Sprite _trophy = null;
            if (_index == 1)  _trophy = sprt_firstPlace;
            if (_index == 2)  _trophy = sprt_secondPlace;
            if (_index == 3)  _trophy = sprt_thirdPlace;

            // Accumulative levels show score with the first objective's food image, others show
            // time; the entry is highlighted when its user id matches the short id built from the
            // current user and that entry's player count.
            _entryPrefab.GetComponent<GUILeaderboardListEntry>().Initialise(_trophy, (_index++).ToString(), entry.name, entry.playercount, leaderboardData.levelDatas[_levelIndex].objectiveType == LevelData.ObjectiveType.accumulative ? entry.score : entry.time, leaderboardData.levelDatas[_levelIndex].objectiveType == LevelData.ObjectiveType.accumulative ? leaderboardData.levelDatas[_levelIndex].objectives[0].foodTypeImage : null, entry.userid == GenerateShortUserID(UserDataProvider.GetCurrentUser(), entry.playercount.ToString()));
        }
    }

    /// <summary>
    /// Resets the view for the current level, destroys the previous entries and requests that
    /// level's table; results arrive later in PopulateLeaderboard.
    /// </summary>
    private void UpdateLabels()
    {
        if (_levelIndex == 0)
        {
            leftArrow.gameObject.SetActive(false);
        }
        else
        {
            leftArrow.gameObject.SetActive(true);
        }

        // With a single table both arrows are hidden.
        if (_levelIndex == leaderboardData.tableNames.Count - 1)
        {
            rightArrow.gameObject.SetActive(false);
        }
        else
        {
            rightArrow.gameObject.SetActive(true);
        }

        lbl_levelname.text = string.Format("{0}", leaderboardData.levelDatas[_levelIndex].sceneName.ToUpper());
        trn_noConnection.gameObject.SetActive(false);
        trn_noScores.gameObject.SetActive(false);

        //Clear out any old entries
        for (int _index = _guiLeaderboardListEntries.Count - 1; _index >= 0; _index--)
        {
            Destroy(_guiLeaderboardListEntries[_index]);
        }

        _guiLeaderboardListEntries.Clear();
        trn_loading.gameObject.SetActive(true);
        // Exactly one of the time and score headers is visible for standard or accumulative
        // levels; any other objective type shows neither.
        trn_time.gameObject.SetActive(leaderboardData.levelDatas[_levelIndex].objectiveType == LevelData.ObjectiveType.standard);
        trn_score.gameObject.SetActive(leaderboardData.levelDatas[_levelIndex].objectiveType == LevelData.ObjectiveType.accumulative);

        // A reply still pending for the previous table is dropped, so it cannot fill this one's list.
        if (_topScoresRequest != null) StopCoroutine(_topScoresRequest);
        _topScoresRequest = StartCoroutine(GetTopScores(leaderboardData.tableNames[_levelIndex], PopulateLeaderboard, null));
    }
    
    protected override void OnBackButtonPressed()
    {
        guiMenu.ShowMainMenu();
    }

    private void OnDataRequested()
    {
        trn_dataRequested.gameObject.SetActive(true);
    }
    #endregion
}
