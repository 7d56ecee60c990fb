/*
 * Shows upcoming enemy waves as a row of indicator buttons that slides right over time. PostInit
 * offsets the menu, pools one indicator per remaining wave and publishes Instance. PostWakeUp lays
 * the indicators out 90 apart, each showing its wave's icon, size and hint. Update runs a state
 * machine on the static State: Start launches a wave, Finished pools the front indicator, and
 * CountDownToNextWave slides the row. Commands count the current wave down and mark it Finished at
 * its last unit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MenuNextWave : MenuBase
{
    public UnityEngine.GameObject[] IconsPrefabs;
    public UnityEngine.GameObject ButtonPrefab;
    public UnityEngine.GameObject[] HintPrefabs;
    public Vector2 IPhoneInitialPosition = Vector2.zero;
    
    private static float INDICATORS_Y = 35;
    /// <summary>
    /// Spacing between indicators, and also the distance the row travels per wave interval.
    /// </summary>
    private static float INDICATORS_X_STEP = 90;

    /// <summary>
    /// Static and set in PostWakeUp; the threshold properties read it, so before the first wake-up
    /// it is 0.
    /// </summary>
    private static float MissionTaskOffset;
    private float WaveInterval = 20;
    private List<Container> unitIndicators;
    private int currentActiveIndicator;

    private static float AndroidScreenOffset
    {
        get { return Const.ScreenWidthDelta * CameraGUI.OrthoSizeScale; }
    }

    /// <summary>
    /// Platform base minus the mission offset plus the screen offset; for example, iPhone with
    /// offset 50 and screen offset 0 gives 625.
    /// </summary>
    public static float INDICATORS_RIGHT_THRESHOLD
    {
        get { return (Main.IsIphoneVersion ? 675 : 820) - MissionTaskOffset + AndroidScreenOffset; }
    }

    public static float INDICATORS_LEFT_TRESHOLD
    {
        get { return (Main.IsIphoneVersion ? 325 : 470) - MissionTaskOffset + AndroidScreenOffset; }
    }

    public static float INDICATORS_FULL_ALPHA_TRESHOLD
    {
        get { return (Main.IsIphoneVersion ? 625 : 770) - MissionTaskOffset + AndroidScreenOffset; }
    }

    /// <summary>
    /// Public and static, so any code can set Start to trigger the next wave on the next Update.
    /// </summary>
    public static WaveState State { get; set; }

    protected override void PostInit()
    {
        if (Main.IsIphoneVersion)
        {
            InitialPosition = IPhoneInitialPosition;
        }

        // Computes x -= missionOffset - screenOffset; for example, an offset of 100 and a screen
        // offset of 30 give x - 70.
        InitialPosition.x -= Const.NextWaveOffsets[GamePlay.VictoryTrigger.MissionTask] - AndroidScreenOffset;

        CreateIndicators();

        Instance = this;
        currentActiveIndicator = 0;
    }

    protected override void PostWakeUp()
    {
        MissionTaskOffset = Const.NextWaveOffsets[GamePlay.VictoryTrigger.MissionTask];
        WaveInterval = UnitsWave.WavesInterval;

        SetIndicatorPosition();
        State = WaveState.CountDownToNextWave;

        if (Main.IsIphoneVersion)
        {
            myTransform.localScale = Vector3.one*0.8f;
        }
    }

    private void CreateIndicators()
    {
        // With no waves, unitIndicators stays null and SetIndicatorPosition returns early.
        if (UnitsWave.MaxWave <= 0)
        {
            return;
        }

        unitIndicators = new List<Container>(UnitsWave.MaxWave);

        Container container;
        // One indicator per remaining wave: CurrentWave 3 with MaxWave 10 gives 7.
        for (int i = UnitsWave.CurrentWave; i < UnitsWave.MaxWave; i++)
        {
            container = ObjectPool.Get(ButtonPrefab);
            container.myTransform.parent = myTransform;

            container.Button.SetParentMenu(this);
            unitIndicators.Add(container);
        }
    }

    /// <summary>
    /// Appends ten more pooled indicators, so unitIndicators must already exist.
    /// </summary>
    private void createAdditionalIndicators()
    {
        Container container;
        for (int i = 0; i < 10; i++)
        {
            container = ObjectPool.Get(ButtonPrefab);
            container.myTransform.parent = myTransform;

            container.Button.SetParentMenu(this);
            unitIndicators.Add(container);
        }
    }

    private void SetIndicatorPosition()
    {
        if (unitIndicators == null) return;

        float additionalOffset = 0;
        // After the first wave, the row shifts so the front indicator starts just inside the right
        // threshold.
        if (UnitsWave.CurrentWave > 0)
        {
            additionalOffset += INDICATORS_RIGHT_THRESHOLD - InitialPosition.x - 1;
        }

        for (int i = 0; i < unitIndicators.Count; i++)
        {
            // Indicator i sits 90·i further left: x = -90i + offset + 200, so i = 2 with offset 0
            // gives 20.
            unitIndicators[i].WakeUp(new Vector2(i*-INDICATORS_X_STEP + additionalOffset + 200, INDICATORS_Y));
            // Indicator i shows wave CurrentWave + i, starts fully transparent, and needs a
            // ButtonHinted button or the cast gives null and the hint assignment throws.
            unitIndicators[i].Button.SetIcon(GetIcon(UnitsWave.GetUnitNameInWave(i + UnitsWave.CurrentWave)));
            unitIndicators[i].Button.SubStringDigital = UnitsWave.GetLengthOfWave(i + UnitsWave.CurrentWave);
            unitIndicators[i].Button.SetAlpha(0);
            (unitIndicators[i].Button as ButtonHinted).Hint = getHint(UnitsWave.GetUnitNameInWave(i + UnitsWave.CurrentWave));
        }
    }

    private void Update()
    {
        switch (State)
        {
            case WaveState.Start:
                // Start lasts one frame: the wave starts, the mission indicator refreshes if
                // anything is subscribed, and the state moves to InProgress.
                UnitsWave.StartNextWave();
                if (EventManager.UpdateMissionTaskIndicator != null)
                {
                    EventManager.UpdateMissionTaskIndicator();
                }

                SoundManager.instance.speech.Play(SoundTrack.Waves_NewWave);
                State = WaveState.InProgress;
                
                break;

            case WaveState.InProgress:  
                break;
            
            case WaveState.Finished:
                // After the front indicator is pooled, currentActiveIndicator points at the next
                // wave's indicator.
                unitIndicators[currentActiveIndicator].ReturnToPool();
                currentActiveIndicator++;
                State = WaveState.CountDownToNextWave;
                break;

            case WaveState.CountDownToNextWave:
                // Moves 90/WaveInterval units per second, which is 4.5 for an interval of 20, so
                // one slot passes per interval; the move follows Time.deltaTime, so it halts when
                // timeScale is 0.
                float step = INDICATORS_X_STEP/WaveInterval;
                
                myTransform.position = new Vector3(myTransform.position.x + step*Time.deltaTime, myTransform.position.y, myTransform.position.z);
                break;
        }
    }

    public override void Command(Hashtable args)
    {
        if (args.Contains("DecrementCurrentWaveIndicator"))
        {
            int currentWaveSize = (unitIndicators[currentActiveIndicator].Button as ButtonBase).SubStringDigital;
            
            // A count of 3 takes three commands: two decrements, then Finished.
            if (currentWaveSize > 1)
            {
                (unitIndicators[currentActiveIndicator].Button as ButtonBase).SubStringDigital = currentWaveSize - 1;
            }
            else
            {
                State = WaveState.Finished;   
            }
        }
    }
    
    private GameObject GetIcon(string unitName)
    {
        // Names not listed fall back to the trike icon.
        GameObject icon = IconsPrefabs[(int)UnitIndex.trike];
        switch (unitName)
        {
            case "Trike":
                icon = IconsPrefabs[(int)UnitIndex.trike];
                break;
            case "Buggy":
                icon = IconsPrefabs[(int)UnitIndex.buggy];
                break;
            case "Ifv":
                icon = IconsPrefabs[(int)UnitIndex.ifv];
                break;
            case "Transporter":
                icon = IconsPrefabs[(int)UnitIndex.transporter];
                break;
            case "Tank":
                icon = IconsPrefabs[(int)UnitIndex.tank];
                break;
            case "RocketLauncher":
                icon = IconsPrefabs[(int)UnitIndex.rocket];
                break;
            case "Amphibian":
                icon = IconsPrefabs[(int)UnitIndex.amphibian];
                break;
            case "Digger":
                icon = IconsPrefabs[(int)UnitIndex.digger];
                break;
        }
        return icon;
    }

    private GameObject getHint(string unitName)
    {
        // Names not listed, Digger included, get a null hint.
        GameObject hint = null;
        switch (unitName)
        {
            case "Trike":
                hint = HintPrefabs[(int)UnitIndex.trike];
                break;
            case "Buggy":
                hint = HintPrefabs[(int)UnitIndex.buggy];
                break;
            case "Ifv":
                hint = HintPrefabs[(int)UnitIndex.ifv];
                break;
            case "Transporter":
                hint = HintPrefabs[(int)UnitIndex.transporter];
                break;
            case "Tank":
                hint = HintPrefabs[(int)UnitIndex.tank];
                break;
            case "RocketLauncher":
                hint = HintPrefabs[(int)UnitIndex.rocket];
                break;
            case "Amphibian":
                hint = HintPrefabs[(int)UnitIndex.amphibian];
                break;
        }
        return hint;
    }

    /// <summary>
    /// Set in PostInit to the most recently initialised menu.
    /// </summary>
    public static MenuNextWave Instance;
}
