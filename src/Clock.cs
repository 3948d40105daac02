using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level clock: counts down while the game is in its Game state and reports when it reaches
/// zero.
/// </summary>
public class Clock : MonoBehaviour
{
    public static Clock Instance;

    public float currentTime;
    public Text lbl_time;

    public delegate void OnTimeExpired();

    public event OnTimeExpired TimeExpired;

    private void Awake()
    {
        Instance = this;
    }

    private void Update()
    {
        if (TheBreakfastClub.Instance.currentState != TheBreakfastClub.GameState.Game || currentTime <= 0f)
        {
            return;
        }

        currentTime = Mathf.Max(currentTime - Time.deltaTime, 0f);
        System.TimeSpan time = System.TimeSpan.FromSeconds(Mathf.Ceil(currentTime));
        lbl_time.text = string.Format("{0:00}:{1:00}", (int)time.TotalMinutes, time.Seconds);

        if (currentTime <= 0f && TimeExpired != null)
        {
            TimeExpired.Invoke();
        }
    }
}
