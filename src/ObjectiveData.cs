using UnityEngine;

/// <summary>
/// One objective of a level: the food to finish and its icon.
/// </summary>
[System.Serializable]
public class ObjectiveData
{
	public TheBreakfastClub.FoodType foodType;
	public Sprite foodTypeImage;
}
