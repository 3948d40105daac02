/*
 * Drives one level's win and loss rules. Awake registers the level with TheBreakfastClub and
 * subscribes to completion events from every CookableFood and Constructable, plus the kill zone
 * and the clock. In FoodFight mode it splits those objects into teams by which side of x = 0 they
 * stand on. Completion handlers update the objective GUI or the progress counters, and
 * LevelComplete reports the result with an optional winning team. OnDestroy removes these
 * subscriptions. Debug builds add keys that complete objectives or speed up time.
 */
using Rewired;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level : MonoBehaviour
{
	[Header("General")]
	public LevelData	levelData;
	public LevelAudio	levelAudio;
	public KillZone		killZone;
    public BoundsLogic  primaryBounds;

    /// <summary>
    /// Progress counters for team A or solo play (objective) and team B (secondary); Start resets
    /// all three to zero after Awake, overriding inspector values.
    /// </summary>
    [Header("Scores")]
    public int objectiveProgressCount = 0;
    public int secondaryProgressCount = 0;
    public int lostObjectsCount = 0;

    public int roundLives;

    [Header("Spawn Location")]
    public Transform    radioSpawn;
    public Transform[]	playerSpawnPoints;
    public Transform instanitateParent;
	
	[Header("Level Effects")]
	public GameObject	levelEffect;
	public Outline[]	allOutlines;
	/// <summary>
	/// Filled by GetAllActiveOutlines and used by TurnOnOutlines and TurnOffOutlines to restore
	/// exactly the outlines that were enabled when it was recorded.
	/// </summary>
	public List<Outline>	activeOutlines;

    /// <summary>
    /// _result is true for a finish and false for a failure; _teamID names the winner, Draw for a
    /// tie, or None when no team applies.
    /// </summary>
    public delegate void OnLevelComplete(bool _result, TeamID _teamID = TeamID.None);

    public event OnLevelComplete LevelComplete;

    protected virtual void Awake()
	{
		TheBreakfastClub.Instance.CurrentLevel = this;
		// FindObjectsOfTypeAll also returns inactive objects, so food enabled later in the level
		// is already hooked up. Removing the handler before adding it keeps a repeated Awake from
		// subscribing twice.
		foreach (CookableFood i in Resources.FindObjectsOfTypeAll(typeof(CookableFood)))
		{
			i.CookingComplete -= OnObjectiveComplete;
			i.CookingComplete += OnObjectiveComplete;

			if (levelData.gameMode == TheBreakfastClub.GameMode.FoodFight)
			{
				// Objects at exactly x = 0 keep their existing teamID, and the camera choice below
				// then falls to CameraB unless that team is TeamA.
				if (i.transform.position.x > 0.0f)
				{
					i.teamID = TeamID.TeamB;
				}
				else if (i.transform.position.x < 0.0f)
				{
					i.teamID = TeamID.TeamA;
				}

				if(i.GetComponent<GUICookingIndicator>() != null)
				{
					i.GetComponent<GUICookingIndicator>().mainCamera = i.teamID == TeamID.TeamA ? CameraManager.Instance.CameraA.GetComponent<Camera>() : CameraManager.Instance.CameraB.GetComponent<Camera>();
				}
			}
		}

		foreach (Constructable i in Resources.FindObjectsOfTypeAll(typeof(Constructable)))
		{
			AddObjectiveEvent(i);
		}

		SetPlayerStartPositions();

		killZone.ObjectKilled -= OnObjectKilled;
		killZone.ObjectKilled += OnObjectKilled;

		// Unlike the other subscriptions, this one is added without removing it first; OnDestroy
		// removes it.
		Clock.Instance.TimeExpired += OnTimeExpired;

		if (!levelData.useEffects && levelEffect != null)
		{
			levelEffect.SetActive(false);
		}
	}

	protected virtual void Start()
    {
        objectiveProgressCount = 0;
        secondaryProgressCount = 0;
        lostObjectsCount = 0;
    }

    protected void Update()
	{
		if (Debug.isDebugBuild)
		{
			if (levelData.objectiveType == LevelData.ObjectiveType.instance)
			{
				// Instant-objective debug keys complete an Any objective for team A (9) or team B
				// (0).
				if (Input.GetKeyDown(KeyCode.Alpha9) || ReInput.players.GetPlayer(0).GetButtonDown("Debug1"))
				{
					DebugObjective(TeamID.TeamA);
				}

				if (Input.GetKeyDown(KeyCode.Alpha0) || ReInput.players.GetPlayer(0).GetButtonDown("Debug2"))
				{
					DebugObjective(TeamID.TeamB);
				}
			}

			else if (levelData.objectiveType == LevelData.ObjectiveType.accumulative)
			{
				if (Input.GetKeyDown(KeyCode.Alpha5) || ReInput.players.GetPlayer(0).GetButtonDown("Debug3"))
				{
					DebugCumulativeObjective(TeamID.TeamA);
				}
			}
			
			if (TheBreakfastClub.Instance.currentState == TheBreakfastClub.GameState.Game)
			{
				// In the Game state, holding the key runs time at 25x, and releasing it resets the
				// scale to 1 on the next frame.
				if (Input.GetKey(KeyCode.Alpha2) || ReInput.players.GetPlayer(0).GetButton("Debug4"))
				{
					Time.timeScale = 25.0f;
				}
				else
				{
					Time.timeScale = 1.0f;
				}
			}
		}
	}
	
	public void SetPlayerStartPositions()
	{
		// Spawn point i places player token i, so the token cache must hold at least as many
		// tokens as there are spawn points. A token outside primaryBounds keeps its previous
		// currentBounds.
		for (int i = 0; i < playerSpawnPoints.Length; ++i)
		{
			PlayerToken t = TheBreakfastClub.Instance.playerCache.playerTokens[i];
			t.transform.position = playerSpawnPoints[i].position;
			t.startPosition = playerSpawnPoints[i].position;
			if (primaryBounds.PointInBounds(t.transform.position))
			{
				t.currentBounds = primaryBounds;
			}
		}
	}

	public void AddObjectiveEvent(Constructable _constructable)
	{
		if (levelData.gameMode == TheBreakfastClub.GameMode.FoodFight)
		{
			if (_constructable.transform.position.x > 0.0f)
			{
				_constructable.teamID = TeamID.TeamB;
			}
			else if (_constructable.transform.position.x < 0.0f)
			{
				_constructable.teamID = TeamID.TeamA;
			}


            if(_constructable.GetComponent<GUICookingIndicator>() != null)
            {
                _constructable.GetComponent<GUICookingIndicator>().mainCamera = _constructable.teamID == TeamID.TeamA ? CameraManager.Instance.CameraA.GetComponent<Camera>() : CameraManager.Instance.CameraB.GetComponent<Camera>();
            }
            
		}

		// Accumulative levels count completions instead of ticking off list entries, so each
		// Constructable gets exactly one of the two handlers.
		if (levelData.objectiveType == LevelData.ObjectiveType.accumulative)
		{
			_constructable.ConstructionComplete -= OnCumulativeObjectiveComplete;
			_constructable.ConstructionComplete += OnCumulativeObjectiveComplete;
		}
		else
		{
			_constructable.ConstructionComplete -= OnObjectiveComplete;
			_constructable.ConstructionComplete += OnObjectiveComplete;
		}
	}
	
	public void OnCumulativeObjectiveComplete(TheBreakfastClub.FoodType _type, TeamID _teamID = TeamID.None)
	{
		// Completions after the clock has run out are ignored.
		if (Clock.Instance.currentTime <= 0)
			return;

		Debug.Log(string.Format("OnCumulativeObjectiveComplete({0}) TeamID({1})", _type, _teamID));
		//Determine the amount of time added to the game based on current player count
		if (levelData.gameMode != TheBreakfastClub.GameMode.FoodFight && levelData.bonusTimerIncrease != null)
		{
			float totalIncreaseAmount = 0.0f;

			// Index = active players minus one, so 1 to 4 players use entries 0 to 3; any other
			// count adds no time. Example: currentTime 50, bonus 20, maxTime 60 gives Clamp(70) =
			// 60, an increase of 10, so the clock becomes 60 and totalIncreasedTime grows by 10.
			switch (TheBreakfastClub.Instance.playerCache.GetActiveTokenCount() - 1)
			{
				case 0: totalIncreaseAmount = Mathf.Clamp(Clock.Instance.currentTime + levelData.bonusTimerIncrease[0], 0.0f, levelData.maxTime) - Clock.Instance.currentTime; break;
				case 1: totalIncreaseAmount = Mathf.Clamp(Clock.Instance.currentTime + levelData.bonusTimerIncrease[1], 0.0f, levelData.maxTime) - Clock.Instance.currentTime; break;
				case 2: totalIncreaseAmount = Mathf.Clamp(Clock.Instance.currentTime + levelData.bonusTimerIncrease[2], 0.0f, levelData.maxTime) - Clock.Instance.currentTime; break;
				case 3: totalIncreaseAmount = Mathf.Clamp(Clock.Instance.currentTime + levelData.bonusTimerIncrease[3], 0.0f, levelData.maxTime) - Clock.Instance.currentTime; break;
			}

			TheBreakfastClub.Instance.levelResults.totalIncreasedTime += totalIncreaseAmount;
			Clock.Instance.currentTime = totalIncreaseAmount + Clock.Instance.currentTime;
		}

		// None and TeamA both feed the primary counter and GUI list 0; TeamB feeds list 1. Any
		// other team value changes nothing.
		if (_teamID == TeamID.None)
		{
			objectiveProgressCount++;
			TheBreakfastClub.Instance.guiObjectiveList.CompleteCumulativeObjective(objectiveProgressCount, 0);
		}
		
		if (_teamID == TeamID.TeamA)
		{
			objectiveProgressCount++;
			TheBreakfastClub.Instance.guiObjectiveList.CompleteCumulativeObjective(objectiveProgressCount, 0);
		}
		
		if (_teamID == TeamID.TeamB)
		{
			secondaryProgressCount++;
			TheBreakfastClub.Instance.guiObjectiveList.CompleteCumulativeObjective(secondaryProgressCount, 1);
		}
	}

	public void OnObjectiveComplete(TheBreakfastClub.FoodType _type, TeamID _teamID = TeamID.None)
	{
		if (Clock.Instance.currentTime <= 0)
			return;
			
		Debug.Log(string.Format("ObjectiveComplete({0}) {1}", _type, _teamID));

		switch (levelData.gameMode)
		{
			// Normal and FiveSecond follow the same steps: stop if list 0 is already full, tick
			// one entry, then raise LevelComplete(true) once the progress reaches the objective
			// count.
			case TheBreakfastClub.GameMode.Normal:
			{
				if (TheBreakfastClub.Instance == null || TheBreakfastClub.Instance.guiObjectiveList.GetObjectiveProgress(0) >= levelData.objectives.Count)
				{
					return;
				}
				if (_type == TheBreakfastClub.FoodType.Any)
				{
					CompleteAnyObjectiveForPlayer();
				}
				else
				{
					CompleteObjectiveForPlayer(_type);
				}

				if (TheBreakfastClub.Instance.guiObjectiveList.GetObjectiveProgress(0) >= levelData.objectives.Count && LevelComplete != null)
				{
					
					LevelComplete.Invoke(true);
				}
				break;
			}
			
			case TheBreakfastClub.GameMode.FiveSecond:
			{
				if (TheBreakfastClub.Instance == null || TheBreakfastClub.Instance.guiObjectiveList.GetObjectiveProgress(0) >= levelData.objectives.Count)
				{
					return;
				}
				if (_type == TheBreakfastClub.FoodType.Any)
				{
					CompleteAnyObjectiveForPlayer();
				}
				else
				{
					CompleteObjectiveForPlayer(_type);
				}

				if (TheBreakfastClub.Instance.guiObjectiveList.GetObjectiveProgress(0) >= levelData.objectives.Count && LevelComplete != null)
				{
					LevelComplete.Invoke(true);
				}
				break;
			}
			
			case TheBreakfastClub.GameMode.FoodFight:
		    {
				// If either team's list is already full, the match has been decided, and further
				// completions are dropped.
				if (TheBreakfastClub.Instance == null || TheBreakfastClub.Instance.guiObjectiveList.GetObjectiveProgress(0) >= levelData.objectives.Count ||
				    TheBreakfastClub.Instance.guiObjectiveList.GetObjectiveProgress(1) >= levelData.secondaryObjectives.Count)
				{
					return;
				}
										
				// A completion with no team does nothing in this mode.
				if (_teamID == TeamID.TeamA)
				{
					if (_type == TheBreakfastClub.FoodType.Any)
					{
						CompleteAnyObjectiveForPlayer();
					}
					else
					{
						CompleteObjectiveForPlayer(_type);
					}

					if (TheBreakfastClub.Instance.guiObjectiveList.GetObjectiveProgress(0) >= levelData.objectives.Count && LevelComplete != null)
					{
						LevelComplete.Invoke(true, TeamID.TeamA);
					}
				}
				else if (_teamID == TeamID.TeamB)
				{
					if (_type == TheBreakfastClub.FoodType.Any)
					{
						CompleteAnyObjectiveForPlayer(1);
					}
					else
					{
						CompleteObjectiveForPlayer(_type, 1);
					}

					if (TheBreakfastClub.Instance.guiObjectiveList.GetObjectiveProgress(1) >= levelData.secondaryObjectives.Count && LevelComplete != null)
					{
						LevelComplete.Invoke(true, TeamID.TeamB);
					}
				}
				break;
			}
			
			case TheBreakfastClub.GameMode.BattleRoyale:
			{
				break;
			}
		}
	}
	
	//Player is 0-1
	private void CompleteObjectiveForPlayer(TheBreakfastClub.FoodType _type, int _player = 0)
	{
		switch (_player)
		{
			case 0:
			{
				// Completes the first unfinished entry whose food type matches. Example:
				// objectives Egg, Toast, Egg: the first Egg ticks index 0, the next Egg ticks
				// index 2, and a third does nothing.
				for (int i = 0; i < levelData.objectives.Count; ++i)
				{
					if (_type == levelData.objectives[i].foodType && !TheBreakfastClub.Instance.guiObjectiveList.IsListEntryComplete(i, 0))
					{
						TheBreakfastClub.Instance.guiObjectiveList.CompleteObjective(levelData.objectives[i], i);
						return;
					}
				}
				break;
			}
			
			case 1:
			{
				for (int i = 0; i < levelData.secondaryObjectives.Count; ++i)
				{
					if (_type == levelData.secondaryObjectives[i].foodType && !TheBreakfastClub.Instance.guiObjectiveList.IsListEntryComplete(i, 1))
					{
						TheBreakfastClub.Instance.guiObjectiveList.CompleteObjective(levelData.secondaryObjectives[i], i, 1);
						return;
					}
				}
				break;
			}
		}
	}

	//Player is 0-1
	private void CompleteAnyObjectiveForPlayer(int _player = 0)
	{
		switch (_player)
		{
			case 0:
			{
				// Passes the list's first entry with index -1 instead of searching; the list must
				// not be empty.
				TheBreakfastClub.Instance.guiObjectiveList.CompleteObjective(levelData.objectives[0], -1);
				break;
			}

			case 1:
			{
				TheBreakfastClub.Instance.guiObjectiveList.CompleteObjective(levelData.secondaryObjectives[0], -1, 1);
				break;
			}
		}
	}

	private void OnObjectKilled(Collider _collider)
	{
		// Trigger colliders entering the kill zone are ignored, so only solid bodies count.
		if (_collider.isTrigger)
		{
			return;
		}

		// Without level effects, fallen objects are reset and play continues. With effects, any
		// solid object falling out fails the level.
		if (!levelData.useEffects)
		{
			// Reached through attachedRigidbody, so the collider needs a rigidbody for this check.
			if(_collider.attachedRigidbody.GetComponent<FlippableObject>())
			{
				_collider.attachedRigidbody.GetComponent<FlippableObject>().ResetCharacter(true);
			}
			else if (_collider.CompareTag("Butter"))
			{
				_collider.GetComponentInParent<Butter>().ResetButter();
			}
		}
		else
		{
			if (LevelComplete != null)
			{
				LevelComplete.Invoke(false);
			}
		}
	}
	
	public void OnTimeExpired()
	{
		Debug.Log("OnTimeExpired()");
		// In accumulative FoodFight, the three comparisons cover every case, so this block always
		// returns. A 0-0 tie reports success with no team rather than a Draw.
		if (levelData.objectiveType == LevelData.ObjectiveType.accumulative && levelData.gameMode == TheBreakfastClub.GameMode.FoodFight)
		{
			if (objectiveProgressCount > secondaryProgressCount)
			{
				// These calls do not check LevelComplete for subscribers, so one must be attached
				// before time runs out.
				LevelComplete.Invoke(true, TeamID.TeamA);
				return;
			}

			if (secondaryProgressCount > objectiveProgressCount)
			{
				LevelComplete.Invoke(true, TeamID.TeamB);
				return;
			}

			if (secondaryProgressCount == objectiveProgressCount)
			{
				if (secondaryProgressCount == 0 && objectiveProgressCount == 0)
				{
					LevelComplete.Invoke(true);
				}
				else
				{
					LevelComplete.Invoke(true, TeamID.Draw);
				}
				return;
			}
		}

		// Outside accumulative FoodFight, the higher counter wins, equal non-zero counters draw,
		// and 0-0 is reported as a failure.
		if (objectiveProgressCount > secondaryProgressCount)
		{
			LevelComplete.Invoke(true, TeamID.TeamA);
		}
		else if (secondaryProgressCount > objectiveProgressCount)
		{
			LevelComplete.Invoke(true, TeamID.TeamB);
		}
		else if (objectiveProgressCount > 0 || secondaryProgressCount > 0)
		{
			if (objectiveProgressCount == secondaryProgressCount)
			{
				LevelComplete.Invoke(true, TeamID.Draw);
			}
		}
		else
		{
			LevelComplete.Invoke(false);
		}
	}

	public void SkipLevel()
	{
		LevelComplete.Invoke(false);
	}

	protected virtual void OnDestroy()
	{
		foreach (CookableFood i in Resources.FindObjectsOfTypeAll(typeof(CookableFood)))
		{
			i.CookingComplete -= OnObjectiveComplete;
		}

		foreach (Constructable i in Resources.FindObjectsOfTypeAll(typeof(Constructable)))
		{
			// Both handlers are removed because AddObjectiveEvent attaches one or the other
			// depending on objectiveType.
			i.ConstructionComplete -= OnObjectiveComplete;
			i.ConstructionComplete -= OnCumulativeObjectiveComplete;
		}
		
		GUICookingIndicatorCache.Instance.Dispose();
		killZone.ObjectKilled -= OnObjectKilled;
		Clock.Instance.TimeExpired -= OnTimeExpired;
	}

	public void GetAllActiveOutlines()
	{
		// FindObjectsOfType skips inactive objects. The list is not cleared first, so each call
		// appends the enabled outlines again.
		allOutlines = FindObjectsOfType<Outline>();

		foreach (Outline _outline in allOutlines)
		{
			if (_outline.enabled == true)
			{
				activeOutlines.Add(_outline);
			}
		}
	}

	public void TurnOnOutlines()
	{
		for (int i = 0; i < activeOutlines.Count; i++)
		{
			// The null check skips outlines destroyed since they were recorded.
			if (activeOutlines[i] != null)
				activeOutlines[i].enabled = true;
		}
	}

	public void TurnOffOutlines()
	{
		for (int i = 0; i < activeOutlines.Count; i++)
		{
			if (activeOutlines[i] != null)
			{
				if (activeOutlines[i].enabled == true)
				{
					activeOutlines[i].Disable();
				}
			}
		}
	}

	public void DebugObjective(TeamID _teamID)
	{
		// Only FoodFight passes the team; other modes use None, which the Normal path ignores
		// anyway.
		if (levelData.gameMode == TheBreakfastClub.GameMode.FoodFight)
		{
			OnObjectiveComplete(TheBreakfastClub.FoodType.Any, _teamID);
		}
		else
		{
			OnObjectiveComplete(TheBreakfastClub.FoodType.Any);
		}
	}

	public void DebugCumulativeObjective(TeamID _teamID)
	{
		if (levelData.gameMode == TheBreakfastClub.GameMode.FoodFight)
		{
			OnCumulativeObjectiveComplete(TheBreakfastClub.FoodType.Any, _teamID);
		}
		else
		{
			OnCumulativeObjectiveComplete(TheBreakfastClub.FoodType.Any);
		}
	}
    /// <summary>
    /// Reports success with no team, and does so only when something has subscribed.
    /// </summary>
    public void EndLevel()
    {
        if (LevelComplete != null)
        {
            LevelComplete.Invoke(true);
        }
    }
}
