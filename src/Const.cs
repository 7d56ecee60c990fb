/*
 * Gathers game-wide static data in one place: shop and diamond amounts, a fixed 1024×768 reference
 * layout, ids of localized strings, colours, iOS achievement and leaderboard ids, the free content
 * lists and the mission table for each planet. The screen properties are recomputed on every read
 * from Unity's current Screen size. They scale the screen so its height equals the reference 768,
 * then measure the resulting width against the reference width. Helpers map a CustomColor to one
 * of the stored colours, rescale a transform hierarchy, and run coroutines that either wait in
 * real time or load a texture through WWW and report by callback. Everything is static, so any
 * value changed at run time is seen by every later reader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DifferentMethods;
using UnityEngine;

public class Const
{
    /// <summary>
    /// These four strings and the diamond amounts below are static but not readonly, so any code
    /// can reassign them and every later reader sees the new value.
    /// </summary>
    public static string gameshop = "gameshop";
    public static string Diamonds = "Diamonds";	
    public static string BuyPlanet = "BuyPlanet";
    public static string BombTimes = "BombTimes";

    /// <summary>
    /// Three diamond amounts told apart only by the suffixes 0, 1 and 2.
    /// </summary>
    public static int BuyDiamond0 = 20;
    public static int BuyDiamond1 = 70;
    public static int BuyDiamond2 = 180;

    public static int SkillsDiamond = 1;
    public static int BuyDiamond = 2;
    public static int ConsumeDiamond = 30; // стоимость апгрейда

    /// <summary>
    /// Computed once during static initialisation, after ConsumeDiamond because static initialisers
    /// run in textual order: 30 * 2 = 60. Changing ConsumeDiamond later does not update this field.
    /// </summary>
    public static int InitalDiamods = ConsumeDiamond*2;

    public static readonly string AndroidEmailToSend = "support@mail.example";

    /// <summary>
    /// Reference layout size. The normalized screen properties below scale the real screen so its
    /// height equals ScreenHeight and compare the resulting width with ScreenWidth.
    /// </summary>
    public static readonly float ScreenWidth = 1024f;
    public static readonly float ScreenHeight = 768f;

    /// <summary>
    /// ScreenWidthDelta uses this in place of ScreenWidth when Main.IsIphoneVersion is true.
    /// </summary>
    public static readonly float iPhoneNormalizedWidth = 1152f;
    public static readonly float DefaultIPhoneScale = 0.77f;

    public static readonly Vector2 ScreenSize = new Vector2(ScreenWidth, ScreenHeight);
    /// <summary>
    /// Reciprocals of the reference size, precomputed so callers can multiply instead of divide:
    /// 1/1024 ≈ 0.000977 and 1/768 ≈ 0.001302.
    /// </summary>
    public static readonly Vector2 ScreenSizeInversed = new Vector2(1f / ScreenWidth,
                                                                    1f / ScreenHeight);

    /// <summary>
    /// Виртуальное снижение задержки постройки турелей при показе меню. Для шоу.
    /// </summary>
    public static readonly float InitialMenuBuildTurretDelay = 60f;

    /// <summary>
    /// Дополнительные двигания для начала построек турелей.
    /// </summary>
    public static readonly float AdditionalMenuBuildTurretDelay = 3f;

    #region resource ids

    /// <summary>
    /// Values in this region are ids of localized strings, not the text itself, so changing one
    /// points the UI at a different entry.
    /// </summary>
    public static readonly int StringIdMissionPattern = 352;

    /// <summary>
    /// The two unlock messages use the adjacent ids 355 and 356.
    /// </summary>
    public static readonly int StringIdCurrentPlanetUnlock = 355;
    public static readonly int StringIdNextPlanetUnlock = 356;

    /// <summary>
    /// Play
    /// </summary>
    public static readonly int StringIdPlay = 19;

    /// <summary>
    /// Select
    /// </summary>
    public static readonly int StringIdSelect = 359;

    public static readonly int StringIdX2 = 361;
    public static readonly int StringIdX1 = 362;

    /// <summary>
    /// Select Planet
    /// </summary>
    public static readonly int StringIdSelectPlanet = 363;

    /// <summary>
    /// Select Mission
    /// </summary>
    public static readonly int StringIdSelectMission = 364;

    public static readonly int StringIdUnknownDifficulty = 2403;

    public static readonly int StringIdMissionHint = 3000;
    public static readonly int StringIdGameHint = 3100;

    /// <summary>
    /// Ids 795 to 798, which fall between these, are used by MissionTargetsDictionary below.
    /// </summary>
    public static readonly int StringIdMisionTargetTemplate = 794;
    public static readonly int StringIdUnlimitedWaves = 793;
    public static readonly int StringIdWaveInfo = 799;
    public static readonly int StringIdEnemyFactoryInfo = 790;
    public static readonly int StringIdMoneyCollectedInfo = 789;
    public static readonly int StringIdFeedLoserPartial = 791;
    public static readonly int StringIdFeedLoserFull = 792;

    /// <summary>
    /// Maps each listed XmlMissionTarget to the id of its text. readonly fixes only the reference,
    /// so entries can still be added or replaced. Reading a target without an entry through the
    /// indexer throws KeyNotFoundException.
    /// </summary>
    public static readonly Dictionary<XmlMissionTarget, int>
        MissionTargetsDictionary = new Dictionary
                                       <XmlMissionTarget, int>()
                                       {
                                       {XmlMissionTarget.survive, 795},
                                       {XmlMissionTarget.mine, 796},
                                       {XmlMissionTarget.destroy, 797},
                                       {XmlMissionTarget.build, 798}
                                       };

    /// <summary>
    /// Skills
    /// </summary>
    public static readonly int StringIdSkillsHelp = 4000;

    #endregion

    /// <summary>
    /// These counts are readonly ints, so unlike the diamond fields above they cannot be reassigned
    /// once the class is initialised.
    /// </summary>
    public static readonly int HammersPurchaseCount = 3;
    public static readonly int SkillpointsPurchaseCount = 3;
    public static readonly int SkillpointsPerMision = 3;

    /// <summary>
    /// The starting counter of 2 is separate from the amount of 3 added per purchase.
    /// </summary>
    public static readonly int InitialRestoreGateCounter = 2;
    public static readonly int PurchaseRestoreGateCount = 3;

    public static readonly int LifesTresholdBeforePause = 5;

    /// <summary>
    /// Colours built from components in the 0–1 range, with alpha left at 1 by the three-argument
    /// constructor. Blue and meadow are written as byte values over 255, e.g. 74/255 ≈ 0.29.
    /// </summary>
    public static readonly Color yellow = new Color(1f, 1f, 0);
    public static readonly Color red = new Color(1, 0.0f, 0.0f);
    public static readonly Color blue = new Color(74.0f / 255, 156.0f / 255, 171.0f / 255);
    public static readonly Color green = new Color(0, 1, 0);
    public static readonly Color meadow = new Color(250f / 255, 220f / 255, 90f / 255);
    public static readonly int PersistCapacity = 950;
    public static readonly String DonateKey = "Donated_"; //For check do no show banner
    public static readonly String RestorationKey = "RestorationShow_";

    public static readonly float WAVEMAP_RECALC_PERIOD = 1.0f;

    /// <summary>
    /// At 999999 this is far below float.MaxValue, so larger float values can still occur and
    /// compare greater than it.
    /// </summary>
    public static readonly float MAX_FLOAT = 999999f;

    public static readonly float HalfCell=.5f;

    /// <summary>
    /// Maps each of the 21 listed AchievementType values to its iOS id string. Key names and id
    /// names do not always match (BMPKilled maps to an id about IFVs, HoverKilled to amphibians,
    /// KateKilled to artillery), so ids cannot be built from enum names.
    /// </summary>
    public static readonly Dictionary<AchievementType, string>
        IOSAchievements =
            new Dictionary<AchievementType, string>()
                {
                    {AchievementType.GreenPlanetCompleted, "grp.GreenPlanetCompleted.renbemex"},
                    {AchievementType.RedPlanetCompleted, "grp.RedPlanetCompleted.renbemex"},
                    {AchievementType.BrownPlanetCompleted, "grp.BrownPlanetCompleted.renbemex"},
                    {AchievementType.GreenPlanetCompletedGold, "grp.GreenPlanetCompletedGold.renbemex"},
                    {AchievementType.RedPlanetCompletedGold, "grp.RedPlanetCompletedGold.renbemex"},
                    {AchievementType.BrownPlanetCompletedGold, "grp.BrownPlanetCompletedGold.renbemex"},
                    {AchievementType.BlackPlanetFailed, "grp.BlackPlanetFailed.renbemex"},
                    {AchievementType.BlackPlanetCompletedGold, "grp.BlackPlanetCompletedGold.renbemex"},
                    {AchievementType.MaxBaseRadarSkill, "grp.MaxBaseRadarSkill.renbemex"},
                    {AchievementType.MaxSkillBranch, "grp.MaxTurretSkillBranch.renbemex"},
                    {AchievementType.TrikeKilled, "grp.TrikesKilled.renbemex"},
                    {AchievementType.BuggyKilled, "grp.BuggiesKilled.renbemex"},
                    {AchievementType.BMPKilled, "grp.IFVsKilled.renbemex"},
                    {AchievementType.TransporterKilled, "grp.TransportersKilled.renbemex"},
                    {AchievementType.TankKilled, "grp.TanksKilled.renbemex"},
                    {AchievementType.HoverKilled, "grp.AmphibiansKilled.renbemex"},
                    {AchievementType.KateKilled, "grp.ArtilleryKilled.renbemex"},
                    {AchievementType.MaxRankKilled, "grp.MaxRankedTankKilled.renbemex"},
                    {AchievementType.AllTowers, "grp.AllTowers.renbemex"},
                    {AchievementType.MissionMoney, "grp.MissionMoney.renbemex"},
                    {AchievementType.MissionTime, "grp.MissionTime.renbemex"}
                };

    /// <summary>
    /// Five leaderboards, one per planet colour plus a total. As with the other dictionaries,
    /// readonly fixes only the reference, not the entries.
    /// </summary>
    public static readonly Dictionary<LeaderBoardType, string>
        IOSLeaderboards =
            new Dictionary<LeaderBoardType, string>()
                {
                    {LeaderBoardType.black, "grp.black.renbemex"},
                    {LeaderBoardType.brown, "grp.brown.renbemex"},
                    {LeaderBoardType.green, "grp.green.renbemex"},
                    {LeaderBoardType.red, "grp.red.renbemex"},
                    {LeaderBoardType.total, "grp.total.renbemex"}
                };

    /// <summary>
    /// Scene names treated as free. Besides the menu scene, the list holds only the first three
    /// green missions, so Map04Green to Map06Green are not in it. It is a plain mutable list, so
    /// entries can be added at run time.
    /// </summary>
    public static List<string> freeMisssionsNames = new List<string>()
                                                        {
                                                            "MainMenu",
                                                            "Map01Green",
                                                            "Map02Green",
                                                            "Map03Green"
                                                        };

    /// <summary>
    /// Only the green planet is listed.
    /// </summary>
    public static List<PlanetType> freePlanets = new List<PlanetType>()
                                                     {
                                                         PlanetType.Planet1Green
                                                     };

    public static readonly string ScreenshotName = "screenshot.png";

    /// <summary>
    /// Normalized [width / height] ratio to calculate screen width.
    /// </summary>
    public static float ScreenWidthNormalized
    {
        // The real screen width, rescaled so the height equals the 768 reference while keeping the
        // aspect ratio. Example: 1920×1080 gives 1920 * 768 / 1080 ≈ 1365.3, and a 4:3 screen such
        // as 2048×1536 gives exactly 1024. It reads Screen on every access, so it follows changes
        // of resolution and orientation.
        get { return Screen.width * ScreenHeight / Screen.height; }
    }

    /// <summary>
    /// zero width [ScreenWidth] - [ScreenWidthNormalized]
    /// </summary>
    public static float ScreenZeroWidthNormalized
    {
        // Reference width minus normalized width. It is 0 on a 4:3 screen and about -341.3 for
        // 1920×1080, and it is positive only for screens narrower than 4:3.
        get { return ScreenWidth - ScreenWidthNormalized; }
    }

    /// <summary>
    /// Vector2(ScreenWidthNormalized, [ScreenHeight])
    /// </summary>
    public static Vector2 ScreenSizeNormalized
    {
        get { return new Vector2(ScreenWidthNormalized, ScreenHeight); }
    }

    /// <summary>
    /// delta of left bottom squared corner  [ScreenWidthNormalized - ScreenWidth] / 2.0
    /// </summary>
    public static float ScreenWidthDelta
    {
        get
        {
            // Half the extra normalized width on each side, measured against 1152 on the iPhone
            // build and against 1024 otherwise, although the summary names only ScreenWidth. For
            // 1920×1080: (1365.3 - 1024) / 2 ≈ 170.7, or (1365.3 - 1152) / 2 ≈ 106.7 on iPhone.
            // The result is negative when the screen is narrower than the chosen reference.
            return (ScreenWidthNormalized
                          -
                          (
                              Main.IsIphoneVersion
                              ? iPhoneNormalizedWidth
                              : ScreenWidth
                          )
                         ) /
                         2.0f;
        }
    }

    /// <summary>
    /// delta of left bottom squared corner  [ScreenWidthNormalized - ScreenWidth] / 2.0
    /// </summary>
    public static float ScreenWidthDeltaIPad
    {
        get
        {
            // Same formula, but always against ScreenWidth and ignoring Main.IsIphoneVersion, so
            // 1920×1080 gives about 170.7 on every build.
            return (ScreenWidthNormalized
                          -
                          ScreenWidth
                         ) / 2.0f;
        }
    }

    public static readonly int skillCost = 1;

    /// <summary>
    /// readonly fixes only the list reference. Add and Remove can still change which indices, here
    /// 5 and 6, are skipped.
    /// </summary>
    public static readonly List<int>
        skippedSkillBlockIndeces
        = new List<int>(new[] {5, 6});

    /// <summary>
    /// The link strings are exposed as properties, so each read returns the same literal.
    /// </summary>
    public static string FacebookAndroidLink
    {
        get { return "https://www.facebook.com/ExampleGamePage"; }
    }

    public static string FacebookImageLink
    {
        get { return "http://promo.example/promo/fb_share_icon.jpg"; }
    }

    public static string FacebookAppId
    {
        get
        {
            // Android selects the first value and every other platform the second. In the Unity
            // Editor, Application.platform reports an editor platform, so the non-Android value is
            // used even while the build target is Android.
            return Application.platform == RuntimePlatform.Android
                             ? "FACEBOOK_APP_ID_ANDROID"
                             : "FACEBOOK_APP_ID_OTHER";
        }
    }

    public static string FacebookAppSecret
    {
        get
        {
            // Chosen by the same platform test as FacebookAppId, so the id and this value always
            // come from the same branch.
            return Application.platform == RuntimePlatform.Android
                             ? "FACEBOOK_APP_SECRET_ANDROID"
                             : "FACEBOOK_APP_SECRET_OTHER";
        }
    }

    public static readonly string TwitterConsumerKey = string.Empty;

    public static readonly string TwitterConsumerSecret = string.Empty;

    /// <summary>
    /// Same string as the first entry of freeMisssionsNames. The two are separate fields, so
    /// renaming the menu scene means updating both.
    /// </summary>
    public static readonly string menuSceneName = "MainMenu";

    /// <summary>
    /// Private backing table for NextWaveOffsets, holding one integer per listed
    /// VictoryTriggerTypes value. AllUnitsKilled and TowerPlaceBuilding both map to 0.
    /// </summary>
    private static readonly Dictionary
        <VictoryTrigger.VictoryTriggerTypes, int>
        _nextWaveOffsets = new Dictionary
                               <VictoryTrigger.VictoryTriggerTypes, int>()
                               {
                                   {VictoryTrigger.VictoryTriggerTypes.AllUnitsKilled, 0},
                                   {
                                       VictoryTrigger.VictoryTriggerTypes.EarnedMoney,
                                       182
                                   },
                                   {
                                       VictoryTrigger.VictoryTriggerTypes.EnemyBuildingsDestroyed,
                                       104
                                   },
                                   {
                                       VictoryTrigger.VictoryTriggerTypes.TowerPlaceBuilding,
                                       0
                                   }
                               };

    /// <summary>
    /// Missions for each planet, in array order. Index is 1-based while array positions are
    /// 0-based, so the element at position i has Index i + 1. Green, red and brown have six
    /// missions each and black has four. A planet without an entry throws KeyNotFoundException
    /// through the indexer.
    /// </summary>
    public static readonly Dictionary<PlanetType, PlanetMissionParam[]>
        PlanetMissionDict = new
                                Dictionary
                                <PlanetType, PlanetMissionParam[]>()
                                {
                                    {
                                        PlanetType.Planet1Green,
                                        new[]
                                            {
                                                new PlanetMissionParam()
                                                    {
                                                        // For green, red and brown, each description id is
                                                        // its title id plus one, and each planet's twelve
                                                        // ids continue from the previous planet's. Green
                                                        // uses 195 to 206.
                                                        SceneName = "Map01Green",
                                                        TitleStringId = 195,
                                                        DescStringId = 196,
                                                        Index = 1
                                                    },
                                                new PlanetMissionParam()
                                                    {
                                                        SceneName = "Map02Green",
                                                        TitleStringId = 197,
                                                        DescStringId = 198,
                                                        Index=2
                                                    },
                                                new PlanetMissionParam()
                                                    {
                                                        SceneName = "Map03Green",
                                                        TitleStringId = 199,
                                                        DescStringId = 200,
                                                        Index=3
                                                    },
                                                new PlanetMissionParam()
                                                    {
                                                        SceneName = "Map04Green",
                                                        TitleStringId = 201,
                                                        DescStringId = 202,
                                                        Index=4
                                                    },
                                                new PlanetMissionParam()
                                                    {
                                                        SceneName = "Map05Green",
                                                        TitleStringId = 203,
                                                        DescStringId = 204,
                                                        Index=5
                                                    },
                                                new PlanetMissionParam()
                                                    {
                                                        SceneName = "Map06Green",
                                                        TitleStringId = 205,
                                                        DescStringId = 206,
                                                        Index=6
                                                    }
                                            }
                                    },
                                    {
                                        PlanetType.Planet2Red,
                                        new[]
                                            {
                                                new PlanetMissionParam()
                                                    {
                                                        // Red continues with ids 207 to 218.
                                                        SceneName = "Map01Red",
                                                        TitleStringId = 207,
                                                        DescStringId = 208,
                                                        Index=1
                                                    },
                                                new PlanetMissionParam()
                                                    {
                                                        SceneName = "Map02Red",
                                                        TitleStringId = 209,
                                                        DescStringId = 210,
                                                        Index=2
                                                    },
                                                new PlanetMissionParam()
                                                    {
                                                        SceneName = "Map03Red",
                                                        TitleStringId = 211,
                                                        DescStringId = 212,
                                                        Index=3
                                                    },
                                                new PlanetMissionParam()
                                                    {
                                                        SceneName = "Map04Red",
                                                        TitleStringId = 213,
                                                        DescStringId = 214,
                                                        Index=4
                                                    },
                                                new PlanetMissionParam()
                                                    {
                                                        SceneName = "Map05Red",
                                                        TitleStringId = 215,
                                                        DescStringId = 216,
                                                        Index=5
                                                    },
                                                new PlanetMissionParam()
                                                    {
                                                        SceneName = "Map06Red",
                                                        TitleStringId = 217,
                                                        DescStringId = 218,
                                                        Index=6
                                                    }
                                            }
                                    },
                                    {
                                        PlanetType.Planet3Brown,
                                        new[]
                                            {
                                                new PlanetMissionParam()
                                                    {
                                                        // Brown takes ids 219 to 230.
                                                        SceneName = "Map01Brown",
                                                        TitleStringId = 219,
                                                        DescStringId = 220,
                                                        Index=1
                                                    },
                                                new PlanetMissionParam()
                                                    {
                                                        SceneName = "Map02Brown",
                                                        TitleStringId = 221,
                                                        DescStringId = 222,
                                                        Index=2
                                                    },
                                                new PlanetMissionParam()
                                                    {
                                                        SceneName = "Map03Brown",
                                                        TitleStringId = 223,
                                                        DescStringId = 224,
                                                        Index=3
                                                    },
                                                new PlanetMissionParam()
                                                    {
                                                        SceneName = "Map04Brown",
                                                        TitleStringId = 225,
                                                        DescStringId = 226,
                                                        Index=4
                                                    },
                                                new PlanetMissionParam()
                                                    {
                                                        SceneName = "Map05Brown",
                                                        TitleStringId = 227,
                                                        DescStringId = 228,
                                                        Index=5
                                                    },
                                                new PlanetMissionParam()
                                                    {
                                                        SceneName = "Map06Brown",
                                                        TitleStringId = 229,
                                                        DescStringId = 230,
                                                        Index=6
                                                    }
                                            }
                                    },
                                    {
                                        PlanetType.Planet4Black,
                                        new[]
                                            {
                                                new PlanetMissionParam()
                                                    {
                                                        // All four black missions reuse title 231 and
                                                        // description 232, so they show the same text and
                                                        // differ only by scene and Index.
                                                        SceneName = "Map01Black",
                                                        TitleStringId = 231,
                                                        DescStringId = 232,
                                                        Index=1
                                                    },
                                                new PlanetMissionParam()
                                                    {
                                                        SceneName = "Map02Black",
                                                        TitleStringId = 231,
                                                        DescStringId = 232,
                                                        Index=2
                                                    },
                                                new PlanetMissionParam()
                                                    {
                                                        SceneName = "Map03Black",
                                                        TitleStringId = 231,
                                                        DescStringId = 232,
                                                        Index=3
                                                    },
                                                new PlanetMissionParam()
                                                    {
                                                        SceneName = "Map04Black",
                                                        TitleStringId = 231,
                                                        DescStringId = 232,
                                                        Index=4
                                                    }
                                            }
                                    }
                                };

    /// <summary>
    /// Returns the private dictionary itself, typed as IDictionary rather than copied. Add or
    /// assignment through this property therefore changes the table for every caller.
    /// </summary>
    public static IDictionary<VictoryTrigger.VictoryTriggerTypes, int>
        NextWaveOffsets
    {
        get { return _nextWaveOffsets; }
    }

    public static Color SelectCustomColor(CustomColor color)
    {
        // Any CustomColor value without a case falls to the default and returns white.
        switch (color)
        {
            case CustomColor.Red:
                return Const.red;
            case CustomColor.Blue:
                return Const.blue;
            case CustomColor.Yellow:
                return Const.yellow;
            case CustomColor.Green:
                return Const.green;
            case CustomColor.Meadow:
            return Const.meadow;
            default:
                return Color.white;
        }
    }

    /// <summary>
    /// Sets every transform under target to a uniform local scale, replacing any previous per-axis
    /// scale; only the transform equal to parent is excluded. GetComponentsInChildren includes
    /// target itself and skips inactive objects by default, so target is rescaled unless it is
    /// passed as parent.
    /// </summary>
    public static void ScaleChildren(float scale, Transform target,
                                            Transform parent)
    {
        foreach (var child in
            target.GetComponentsInChildren<Transform>().Where(
                x => x != parent))
        {
            // Scales are local, so they compound down the hierarchy. With scale 0.5, relative to
            // target a direct child ends at 0.5 and a grandchild at 0.25.
            child.localScale = Vector3.one*scale;
        }
    }

    /// <summary>
    /// Coroutine that waits for the given realtime delay.
    /// </summary>
    /// <param name="delay">Delay in seconds</param>
    public static IEnumerator WaitForRealtimeSeconds(float delay)
    {
        // Measures with realtimeSinceStartup rather than game time, so the wait keeps running
        // while Time.timeScale is 0, e.g. during a pause.
        float startRealtime = Time.realtimeSinceStartup;
        // Yields one frame per check, so the wait ends on the first frame at or after the delay. A
        // delay of 0 or less ends without yielding.
        while (Time.realtimeSinceStartup - startRealtime < delay)
        {
            yield return null;
        }
    }

	/// <summary>
	/// Callback types for TextureFromFileAtPath. One receives the loaded texture and the other
	/// receives the error text.
	/// </summary>
	public delegate void EceteraTextureDelegate(Texture2D texture);
	public delegate void EceteraTextureFailedDelegate(string error);
	public static IEnumerator TextureFromFileAtPath(string filePath, EceteraTextureDelegate del, EceteraTextureFailedDelegate errorDel)
	{
		// The using block disposes the WWW once the coroutine leaves it, after any callback has
		// run.
		using( var www = new WWW(filePath) )
		{
			// Yielding the WWW suspends the coroutine until the request finishes.
			yield return www;
			// On any error the failure callback runs if one was given, and the success callback is
			// skipped.
			if( www.error != null )
			{
				if( errorDel != null )
					errorDel( www.error );
				yield break;
			}
			var tex = www.texture;
			// The success callback fires only for a non-null texture, so neither callback runs
			// when the load reports no error but yields no texture.
			if( tex != null )
				del( tex );
		}
	}
}

/// <summary>
/// A value type, so copying an element into a local gives an independent copy, and changes to that
/// copy do not reach PlanetMissionDict.
/// </summary>
public struct PlanetMissionParam
{
    public string SceneName { get; set; }
    public int DescStringId { get; set; }
    public int TitleStringId { get; set; }
    public int Index { get; set; }
}
