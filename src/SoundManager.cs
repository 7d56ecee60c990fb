using SoundStates;
using UnityEngine;

/// <summary>
/// Plays music, effects and speech through its channels. Main instantiates one from
/// SoundManagerPrefab (or SoundManagerLitePrefab) at the start of every scene; it goes with its
/// scene and the new one takes over, starting at the volumes saved in Persist.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance { get; private set; }

    /// <summary>
    /// Lite version only: Main adds to it while the scene loads, and sounds asked for earlier than
    /// this many seconds after the manager woke wait until then. Reset for each scene.
    /// </summary>
    public static float LightVersionCurrentSoundDelay { get; set; }

    private static float _wakeTime;

    public SoundChannel background { get; private set; }

    public SoundChannel fx { get; private set; }

    public SoundChannel stackedFx { get; private set; }

    public SoundChannel speech { get; private set; }

    /// <summary>
    /// Seconds for which a sound asked for now is still held back (always 0 in the full version).
    /// </summary>
    internal static float LightVersionHold
    {
        get
        {
            if (!Main.IsLightweightVersion)
            {
                return 0f;
            }
            return Mathf.Max(0f, _wakeTime + LightVersionCurrentSoundDelay - Time.realtimeSinceStartup);
        }
    }

    void Awake()
    {
        instance = this;
        LightVersionCurrentSoundDelay = 0f;
        _wakeTime = Time.realtimeSinceStartup;

        background = new SoundChannel(true);
        fx = new SoundChannel(false);
        stackedFx = new SoundChannel(false);
        speech = new SoundChannel(false);

        // The volumes the player chose in the sound options (ButtonLampSound), as Main reads them.
        float fxVolume = Persist.GetValue(SavedParam.FxVolume.ToString(), 0.5f);
        background.SetVolume(Persist.GetValue(SavedParam.MusicVolume.ToString(), 0.5f));
        fx.SetVolume(fxVolume);
        stackedFx.SetVolume(fxVolume);
        speech.SetVolume(fxVolume);
    }
}
