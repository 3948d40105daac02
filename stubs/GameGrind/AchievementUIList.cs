// Stand-in for the GameGrind achievements package (GameGrind.AchievementUIList): when its view
// opens it lists the achievements, one entry with a Button and a Text per achievement.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GameGrind
{
    public class AchievementUIList : MonoBehaviour
    {
        public GameObject entryPrefab;
        public Transform container;
        public List<GameObject> achievementUIObject = new List<GameObject>();

        private void OnEnable()
        {
            foreach (GameObject entry in achievementUIObject)
            {
                Destroy(entry);
            }
            achievementUIObject.Clear();
            StartCoroutine(Populate());
        }

        /// <summary>The entries come a frame after the view opens, as the package builds them.</summary>
        private System.Collections.IEnumerator Populate()
        {
            yield return null;
            foreach (AchievementSystem.Achievement achievement in AchievementSystem.instance.achievements)
            {
                GameObject entry = Instantiate(entryPrefab, container);
                entry.name = achievement.title;
                entry.SetActive(true);
                entry.GetComponentInChildren<Text>().text = string.Format("{0} {1}/{2}", achievement.title, achievement.progress, achievement.target);
                achievementUIObject.Add(entry);
            }
        }
    }
}
