using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Campaign progress: stars and scores of each mission, the total stars, the content they unlock,
/// and the progress percentage of each save slot. Results are kept per planet, mission and
/// difficulty in the current save slot (Persist keys "Stars_Planet1Green_1_Normal" and
/// "Scores_..."); the percentage of every slot is kept in PlayerPrefs ("Progress_Slot1"), so the
/// slot menu can show all slots.
/// </summary>
public class GameProgress
{
    private const int StarsPerMission = 3;

    private readonly Dictionary<string, int> _stars = new Dictionary<string, int>();
    private readonly Dictionary<string, float> _scores = new Dictionary<string, float>();
    private readonly Dictionary<PersistSlot, int> _slotPercentages = new Dictionary<PersistSlot, int>();

    /// <summary>
    /// Loads the results of every mission from the current save slot.
    /// </summary>
    public void Enable()
    {
        _stars.Clear();
        _scores.Clear();
        foreach (string key in AllResultKeys())
        {
            if (Persist.HasKey("Stars_" + key))
            {
                _stars[key] = Persist.GetValue<int>("Stars_" + key);
                _scores[key] = Persist.GetValue<float>("Scores_" + key, 0f);
            }
        }
    }

    /// <summary>
    /// Reads the saved percentage of every slot.
    /// </summary>
    public void LoadDataForSlots()
    {
        foreach (PersistSlot slot in Enum.GetValues(typeof(PersistSlot)))
        {
            _slotPercentages[slot] = PlayerPrefs.GetInt(PercentageKey(slot), 0);
        }
    }

    /// <summary>
    /// Puts the results into the current save slot and stores its percentage; runs before every
    /// save (GamePlay subscribes it to onBeforeSave).
    /// </summary>
    public void Save()
    {
        foreach (KeyValuePair<string, int> pair in _stars)
        {
            Persist.SetValue("Stars_" + pair.Key, pair.Value);
            Persist.SetValue("Scores_" + pair.Key, _scores[pair.Key]);
        }

        int percentage = GetTotalStars() * 100 / GetMaxStars();
        _slotPercentages[GamePlay.Slot] = percentage;
        PlayerPrefs.SetInt(PercentageKey(GamePlay.Slot), percentage);
    }

    /// <summary>
    /// Records a result; the stars and the scores each keep the best value reached.
    /// </summary>
    public void SetValue(PlanetType planet, int mission, DifficultyType difficulty, float scores, int stars)
    {
        string key = ResultKey(planet, mission, difficulty);
        int oldStars;
        _stars.TryGetValue(key, out oldStars);
        float oldScores;
        _scores.TryGetValue(key, out oldScores);

        _stars[key] = Math.Max(oldStars, stars);
        _scores[key] = Math.Max(oldScores, scores);
    }

    /// <summary>
    /// A mission (one-based) is completed when it was won on any difficulty.
    /// </summary>
    public bool IsMissionCompleted(PlanetType planet, int mission)
    {
        return GetStars(planet, mission) > 0;
    }

    /// <summary>
    /// The best stars of a mission (one-based) over all difficulties; 0 when it was never won.
    /// </summary>
    public int GetStars(PlanetType planet, int mission)
    {
        int best = 0;
        foreach (DifficultyType difficulty in Enum.GetValues(typeof(DifficultyType)))
        {
            int stars;
            if (_stars.TryGetValue(ResultKey(planet, mission, difficulty), out stars))
            {
                best = Math.Max(best, stars);
            }
        }

        return best;
    }

    public int GetTotalStars()
    {
        return Const.PlanetMissionDict.Sum(pair => pair.Value.Sum(mission => GetStars(pair.Key, mission.Index)));
    }

    /// <summary>
    /// Three stars for every mission of Const.PlanetMissionDict.
    /// </summary>
    public int GetMaxStars()
    {
        return Const.PlanetMissionDict.Sum(pair => pair.Value.Length) * StarsPerMission;
    }

    /// <summary>
    /// Missions unlocked by the stars gained since the total was lastStarsCount: those whose
    /// stars_req lies above lastStarsCount and within the current total.
    /// </summary>
    public IEnumerable<XmlMission> CheckForUnlockedContent(int lastStarsCount)
    {
        int totalStars = GetTotalStars();
        return GameSettings.settings.system.mission_list
            .Where(x => x.stars_req > lastStarsCount && x.stars_req <= totalStars)
            .ToList();
    }

    /// <summary>
    /// Stars gained in the slot, in percent of all stars.
    /// </summary>
    public int GetPercentageForSlot(PersistSlot slot)
    {
        int percentage;
        _slotPercentages.TryGetValue(slot, out percentage);
        return percentage;
    }

    public void ClearPercentageForSlot(PersistSlot slot)
    {
        _slotPercentages[slot] = 0;
        PlayerPrefs.DeleteKey(PercentageKey(slot));
    }

    private static string PercentageKey(PersistSlot slot)
    {
        return "Progress_" + slot;
    }

    private static string ResultKey(PlanetType planet, int mission, DifficultyType difficulty)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}", planet, mission, difficulty);
    }

    private static IEnumerable<string> AllResultKeys()
    {
        foreach (KeyValuePair<PlanetType, PlanetMissionParam[]> pair in Const.PlanetMissionDict)
        {
            foreach (PlanetMissionParam mission in pair.Value)
            {
                foreach (DifficultyType difficulty in Enum.GetValues(typeof(DifficultyType)))
                {
                    yield return ResultKey(pair.Key, mission.Index, difficulty);
                }
            }
        }
    }
}
