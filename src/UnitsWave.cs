using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Enemy waves of the current mission (the settings' mission of the loaded scene): the current and last wave, the units in each wave, and starting the
/// next one. A wave's units appear one by one at the map's spawn point.
/// </summary>
public static class UnitsWave
{
    /// <summary>
    /// Seconds between two units of a wave.
    /// </summary>
    private const float SpawnInterval = 1f;

    /// <summary>
    /// Waves whose units are still appearing.
    /// </summary>
    private static int _spawning;

    /// <summary>
    /// Number of waves started; the next wave's index.
    /// </summary>
    public static int CurrentWave { get; private set; }

    public static int MaxWave
    {
        get { return Waves.Count; }
    }

    /// <summary>
    /// Seconds between two waves.
    /// </summary>
    public static float WavesInterval
    {
        get { return CurrentMission.wave_interval; }
    }

    /// <summary>
    /// True once every wave has started and all their units have appeared.
    /// </summary>
    public static bool AllWavesOut
    {
        get { return CurrentWave >= MaxWave && _spawning == 0; }
    }

    /// <summary>
    /// The mission of the loaded scene, found as GamePlay.PlanetType is: GamePlay.MissionIndex
    /// follows the mission menu and is not yet updated after Main.LoadNextLevel.
    /// </summary>
    public static XmlMission CurrentMission
    {
        get
        {
            int code = MenuMissionSelection.GetCurrentPlanetMissionIndex(GamePlay.PlanetType) + 1;
            return GameSettings.settings.system.mission_list.FirstOrDefault(x => x.planet == GamePlay.PlanetType && x.code == code);
        }
    }

    private static List<XmlWave> Waves
    {
        get { return CurrentMission.waves; }
    }

    /// <summary>
    /// Units in the wave (zero-based); 0 past the last wave.
    /// </summary>
    public static int GetLengthOfWave(int wave)
    {
        return wave < MaxWave ? Waves[wave].count : 0;
    }

    /// <summary>
    /// Name of the unit prefab of the wave (zero-based), as MenuNextWave picks icons and hints by;
    /// empty past the last wave.
    /// </summary>
    public static string GetUnitNameInWave(int wave)
    {
        return wave < MaxWave ? Map.Instance.GetUnitPrefab(Waves[wave].unit).name : string.Empty;
    }

    public static int getRemainingWavesCount()
    {
        return MaxWave - CurrentWave;
    }

    /// <summary>
    /// Starts spawning the next wave's units; does nothing after the last wave.
    /// </summary>
    public static void StartNextWave()
    {
        if (CurrentWave >= MaxWave)
        {
            return;
        }
        XmlWave wave = Waves[CurrentWave];
        CurrentWave++;
        Map.Instance.StartCoroutine(SpawnWave(wave));
    }

    /// <summary>
    /// Forgets the waves and units of the previous mission; the Map calls this when it loads.
    /// </summary>
    public static void Reset()
    {
        CurrentWave = 0;
        _spawning = 0;
        UnitController.unitList.Clear();
        UnitController.UnitCount = 0;
    }

    /// <summary>
    /// Each unit that appears counts one off the wave's indicator in MenuNextWave.
    /// </summary>
    private static IEnumerator SpawnWave(XmlWave wave)
    {
        _spawning++;
        GameObject prefab = Map.Instance.GetUnitPrefab(wave.unit);
        for (int i = 0; i < wave.count; i++)
        {
            if (i > 0)
            {
                yield return new WaitForSeconds(SpawnInterval);
            }
            ObjectPool.Get(prefab).WakeUp(Map.Instance.NextSpawnPosition());
            if (MenuNextWave.Instance != null)
            {
                MenuNextWave.Instance.Command(new Hashtable { { "DecrementCurrentWaveIndicator", true } });
            }
        }
        _spawning--;
    }
}
