/*
 * Builds a mission-info panel from pooled header, key and value containers. On wake-up it fills
 * them with the mission title, a game hint, the mission target, the remaining wave count and two
 * different hints. It then sets GamePlay.MissionIndex from the loaded scene name and adds an
 * optional unpause button. The panel is pinned at x 512 and YPosition, and a coroutine reapplies
 * that position one second later. On hibernate every container it took is returned to the pool.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class LoadedLevelTextBox:TextBox
{
	/// <summary>
	/// Screen y used on wake-up and again by CheckPosition.
	/// </summary>
	public float YPosition = 300f;
	public GameObject UnpauseButton;
	
	/// <summary>
	/// Paired with HeadersPos by index; wake-up reads indexes 1, 2 and 4, so at least five entries
	/// are needed.
	/// </summary>
	public GameObject[] Headers;
	public Vector2[] HeadersPos;

	/// <summary>
	/// Keys are instantiated only for SurviveWaves missions; otherwise _keys stays null.
	/// </summary>
	public GameObject[] Keys;
	/// <summary>
	/// Wake-up reads value indexes 0 to 2, so at least three entries with matching ValPos are
	/// needed.
	/// </summary>
	public GameObject[] Values;

	public Vector2[] KeyPos;
	public Vector2[] ValPos;

	private Container _unpauseButton;
	private Container[] _keys;
	private Container[] _vals;
	private Container[] _headers;

    /// <summary>
    /// Returns every container taken in wake-up; DestroyInstances accepts null arrays, so an unset
    /// _keys is fine.
    /// </summary>
    public override void Hibernate_DontCallMeManually()
    {
        base.Hibernate_DontCallMeManually();

        DestroyInstances(_keys);
        DestroyInstances(_vals);
        DestroyInstances(_headers);

        if (_unpauseButton != null)
        {
            _unpauseButton.ReturnToPool();
            _unpauseButton = null;
        }
    }

	public override void WakeUp_DontCallMeManually ()
	{
        base.WakeUp_DontCallMeManually();

        // Each prefab array needs a positions array of equal length, or its instance array is
        // null; the header and value lookups below need them non-null.
        InstantiatePrefabs(Headers, HeadersPos, out _headers);
        if(GamePlay.VictoryTrigger.MissionTask == Task.SurviveWaves)
            InstantiatePrefabs(Keys, KeyPos, out _keys);
        InstantiatePrefabs(Values, ValPos, out _vals);
        

        // Matches the planet and a code equal to the selected mission index plus one, e.g. index 0
        // matches code 1; FirstOrDefault gives null if none matches.
        XmlMission curMission=GameSettings.settings.system.mission_list.FirstOrDefault(x => x.planet == GamePlay.PlanetType && x.code == MenuMissionSelection.GetCurrentPlanetMissionIndex(GamePlay.PlanetType) + 1);

	    // Header 1 gets the mission title, upper-cased, as a text parameter.
	    TextBox textBox=_headers[1].myTransform.GetComponent<TextBox>();
        textBox.TextParamList.Add(Strings.Get(curMission.title_string_id).ToUpper());
        textBox.UpdateText();

        textBox = _headers[2].myTransform.GetComponent<TextBox>();
        textBox.StringID = Const.StringIdGameHint;
        textBox.UpdateText();

	    textBox = _headers[4].myTransform.GetComponent<TextBox>();
	    // Header 4 formats the target template with the localized name of the mission's task;
	    // without wave keys it is shifted by 10 in y.
	    textBox.Text = String.Format(Strings.Get(Const.StringIdMisionTargetTemplate), Strings.Get(Const.MissionTargetsDictionary[curMission.task]));
        if (GamePlay.VictoryTrigger.MissionTask != Task.SurviveWaves)
            textBox.transform.Translate(0, 10, 0);
        textBox.UpdateText();

		textBox = _vals[0].myTransform.GetComponent<TextBox>();
		// Value 0 gets the remaining wave count for SurviveWaves missions and an empty parameter
		// otherwise.
		textBox.TextParamList.Add(GamePlay.VictoryTrigger.MissionTask == Task.SurviveWaves ? UnitsWave.getRemainingWavesCount().ToString(CultureInfo.InvariantCulture) : string.Empty);
        textBox.UpdateText();

		// Draws random hints until one differs from the mission's own hint, so values 1 and 2
		// never show the same hint; the list needs at least one other id for the loop to end.
		int hintId = -1;
		do
		{
			int index = Random.Range (0,GameSettings.settings.hints_list.Count());
			hintId = GameSettings.settings.hints_list[index].hint_string_id;
		}while(hintId == curMission.hint_string_id);

		textBox = _vals[1].myTransform.GetComponent<TextBox>();
		textBox.StringID = hintId;
		textBox.UpdateText();

		textBox = _vals[2].myTransform.GetComponent<TextBox>();
		textBox.StringID = curMission.hint_string_id;
		textBox.UpdateText();

        // One-based position of the loaded scene in the planet's mission list; defaults to 1 when
        // no scene matches, and the last match wins.
        int missionIndex = 1;
        for (int i = 0; i < Const.PlanetMissionDict[GamePlay.PlanetType].Length; i++)
        {
            if (Application.loadedLevelName == Const.PlanetMissionDict[GamePlay.PlanetType][i].SceneName)
            {
                missionIndex = i + 1;
            }
        }
        GamePlay.MissionIndex = missionIndex;

	    gameObject.transform.position = new Vector3(512f, YPosition, 0);

		// IN GAME UNPAUSE BUTTON
		if(UnpauseButton != null)
		{
			// The unpause button takes this text box's size and sits at its origin.
			_unpauseButton = ObjectPool.Get (UnpauseButton);
			_unpauseButton.Button.ButtonSize = this.Size;
			_unpauseButton.WakeUp (myTransform, Vector3.zero);
		}

		StartCoroutine(CheckPosition());
	}

	/// <summary>
	/// Waits one second, then reapplies the pinned position, undoing any move made after wake-up.
	/// </summary>
	private System.Collections.IEnumerator CheckPosition()
	{
		yield return new WaitForSeconds(1);
		gameObject.transform.position = new Vector3(512f, YPosition, 0);
	}

	/// <summary>
	/// Takes one pooled instance per prefab and wakes it under this transform at the paired
	/// position; null prefabs leave null slots. If either array is null or the lengths differ,
	/// instances is null and nothing is created.
	/// </summary>
	private void InstantiatePrefabs(GameObject[] prefabs, Vector2[] prefabPositions, out Container[] instances)
	{
		if (prefabs != null && null != prefabPositions && prefabs.Length == prefabPositions.Length)
		{
			instances = new Container[prefabs.Length];

			for (int i = 0; i < instances.Length;i++ )
			{
				instances[i] = prefabs[i] != null ? ObjectPool.Get(prefabs[i]) : null;
				if (instances[i] != null)
				{
					instances[i].WakeUp(myTransform, new Vector3 (prefabPositions[i].x, prefabPositions[i].y, 0));
				}
			}
		}
		else { instances = null; }
	}

    /// <summary>
    /// Returns each non-null instance to the pool and clears its slot, so a repeated call does
    /// nothing.
    /// </summary>
    private static void DestroyInstances(Container[] instances)
    {
        if (instances != null)
        {
            for (int i = 0; i < instances.Length; i++)
            {
                if (instances[i] != null)
                {
                    instances[i].ReturnToPool();
                    instances[i] = null;
                }
            }
        }
    }

}
