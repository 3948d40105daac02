using UnityEngine;

/// <summary>
/// A food to cook; tells the level when it is done, with its food type and team.
/// </summary>
public class CookableFood : MonoBehaviour
{
    public TheBreakfastClub.FoodType foodType;
    public TeamID teamID = TeamID.None;

    public delegate void OnCookingComplete(TheBreakfastClub.FoodType _type, TeamID _teamID = TeamID.None);

    public event OnCookingComplete CookingComplete;

    public void CompleteCooking()
    {
        if (CookingComplete != null)
        {
            CookingComplete.Invoke(foodType, teamID);
        }
    }
}
