using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button handler for a single level entry that loads its scene with no preview image.
/// </summary>
public class GUILevelSelectEntry : MonoBehaviour
{
    public LevelData data;
    // Use this for initialization
    void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void OnLevelSelectEntryButtonPressed()
    {
        TheBreakfastClub.Instance.EnterLoader(data.sceneName, TheBreakfastClub.GameState.Initialise, null);
    }
}
