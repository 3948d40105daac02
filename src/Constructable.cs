using UnityEngine;

/// <summary>
/// A dish to assemble; tells the level when it is built, with its food type and team.
/// </summary>
public class Constructable : MonoBehaviour
{
    public TheBreakfastClub.FoodType foodType;
    public TeamID teamID = TeamID.None;

    public delegate void OnConstructionComplete(TheBreakfastClub.FoodType _type, TeamID _teamID = TeamID.None);

    public event OnConstructionComplete ConstructionComplete;

    public void CompleteConstruction()
    {
        if (ConstructionComplete != null)
        {
            ConstructionComplete.Invoke(foodType, teamID);
        }
    }
}
