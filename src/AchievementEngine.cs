/*
 * Groups the inspector-assigned achievement assets into one list per Type, counts events of a
 * type, and unlocks every still-locked achievement of that type whose threshold the new count
 * reaches, starting a popup for each. Start must run before MettreAjourSucces, since updates index
 * the lists it builds. Saved state is loaded into both dictionaries only after that grouping.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementEngine : MonoBehaviour
{
    [SerializeField]
	TextAsset lessucces;

    [SerializeField]
    List<AchievementAsset> lessuccesAsset = new List<AchievementAsset>();

    /// <summary>
    /// A key is only added together with its first achievement, so every list here holds at least
    /// one entry.
    /// </summary>
    Dictionary<T, List<Achievement>> _achievements = new Dictionary<T, List<Achievement>>();
    Dictionary<T, int> _achievementCounter = new Dictionary<T, int>();

    public Dictionary<T, List<Achievement>> _Achievements { get { return _achievements; } }
    public Dictionary<T, int> _AchievementCounter { get { return _achievementCounter; } }

    void Start()
    {
        for (int s = 0; s < lessuccesAsset.Count; s++)
        {
            if (!_achievements.ContainsKey(lessuccesAsset[s].Type))
            {
                List<Achievement> achi = new List<Achievement>();
                achi.Add(new Achievement(lessuccesAsset[s]));
                _achievements.Add(lessuccesAsset[s].Type, achi);
            }
            else
            {
                _achievements[lessuccesAsset[s].Type].Add(new Achievement(lessuccesAsset[s]));
            }
        }
        Sauvegarde.loadAchievement(ref _achievements, ref _achievementCounter);
    }

    /// <summary>
    /// Counts start at 1 on the first event of a type and rise by one per call after that.
    /// </summary>
    public void MettreAjourSucces(T type)
    {
        if (_achievementCounter.ContainsKey(type)) { _achievementCounter[type]++; }
        else { _achievementCounter.Add(type, 1); }
        UpdateUnlockedAchievements(type);
    }

    void UpdateUnlockedAchievements(T type)
    {
        // Indexing throws KeyNotFoundException when no asset had this type, and by then the
        // counter has already been raised.
        foreach (Achievement a in _achievements[type])
        {
            if (!a.IsUnlocked)
            {
                // Example: with thresholds 1 and 5, the first call unlocks the first one and the
                // fifth call unlocks the second; unlocked entries are skipped, so each one
                // notifies once here.
                if (_achievementCounter[type] >= a.CountToUnlock)
                {
                    a.IsUnlocked = true;
					// Two readers share the same text asset: one looks up the name and the other
					// the description.
					xmlreader nameReader = new xmlreader();
					nameReader.dictionary = lessucces;
					nameReader.Nombalise = a.Name;

					xmlreader descriptionReader = new xmlreader();
					descriptionReader.dictionary = lessucces;
					descriptionReader.Nombalise = a.Description;
                    // Both lookups run before the coroutine starts, so it gets finished strings;
                    // the coroutine runs on this component.
                    StartCoroutine(NotificationSystem.afficherAchievement(nameReader.traduire(), descriptionReader.traduire()));
                }
            }
        }
    }
}
