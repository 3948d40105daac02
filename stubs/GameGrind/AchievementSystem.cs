// Stand-in for the GameGrind achievements package (global AchievementSystem): the achievements
// with their progress; UpdateAchievement adds to one by its id.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AchievementSystem : MonoBehaviour
{
    [Serializable]
    public class Achievement
    {
        public int id;
        public string title;
        public int progress;
        public int target = 1;
        public bool Unlocked => progress >= target;
    }

    public static AchievementSystem instance;
    public List<Achievement> achievements = new List<Achievement>();

    private void Awake()
    {
        instance = this;
    }

    public void UpdateAchievement(int id, int amount)
    {
        Achievement achievement = achievements.Find(a => a.id == id);
        if (achievement != null)
        {
            achievement.progress = Mathf.Clamp(achievement.progress + amount, 0, achievement.target);
        }
    }
}
