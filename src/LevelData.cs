using System.Collections.Generic;
using EasyLocalisation;
using UnityEngine;

/// <summary>
/// Data asset of one level: its scene, how it is shown in the level select and how it is played.
/// </summary>
public class LevelData : ScriptableObject
{
	public enum ObjectiveType
	{
		standard,
		accumulative,
		instance,
		collectible
	}

	[Header("General")]
	public string sceneName;
	public string leaderboardName;
	public Sprite previewImage;
	public string description;
	public LocalisedTextData localisedDescription;
	public AudioClip descriptionVoiceClip;
	public bool isAvailable = true;
	public bool useEffects;

	[Header("Rules")]
	public TheBreakfastClub.GameMode gameMode;
	public ObjectiveType objectiveType;
	public List<ObjectiveData> objectives = new List<ObjectiveData>();
	public List<ObjectiveData> secondaryObjectives = new List<ObjectiveData>();
	public float[] bonusTimerIncrease;      //Seconds added per cumulative objective, by active player count (1 to 4)
	public float maxTime = 120f;
}
