/*
 * Confirms a restart: logs a retry event with the planet, level and resources, then reloads the
 * current level.
 */
using System;
using UnityEngine;

using SoundStates;

using System.Globalization;

public class RestartMenuButtonOk : ButtonBase
{
    protected override void Action()
    {
        // Arguments alternate between name and value. Numbers use the invariant culture, so the
        // logged text does not depend on the device locale.
        GlobalStats.Log(FlurryEvents.Game_Retry, new string[] { 
            "Planet", Main.GetCurrentPlanet().ToString(), 
            "Level", Main.GetCurrentLevel(),
            "Money", GamePlay.Money.ToString(CultureInfo.InvariantCulture),
            "Tech", GamePlay.Tech.ToString(CultureInfo.InvariantCulture),
            "Lives", GamePlay.Lives.ToString(CultureInfo.InvariantCulture),
            });

        Main.ReloadCurrentLevel();
    }
}
