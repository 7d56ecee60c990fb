/*
 * Pop-up listing content unlocked by newly earned stars. Init pools a title and description box
 * and clears the shown flag; wake-up places them with the OK button and schedules the unlock
 * speech; Command, given LastStarsCount, asks GameProgress which missions unlocked and writes them
 * into the description grouped by planet; hibernate disables the boxes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class MenuContentUnlocked : MenuBase
{
    public GameObject TitlePrefab;
    public GameObject DescriptionPrefab;

    private Container _titleBox;
    private Container _descriptionBox;
    /// <summary>
    /// Set by the first Command and cleared only in Init, so later Commands leave the text
    /// unchanged.
    /// </summary>
    private bool _alreadyDisplayed;

    public Vector2 TitlePosition;
    public Vector2 DescriptionPosition;
    public Vector2 OkButtonPosition;



    #region Inheritance
    public override void Init_DontCallMeManually()
    {
        base.Init_DontCallMeManually();
        _alreadyDisplayed = false;

        // TitleBox
        if (TitlePrefab != null)
        {
            _titleBox = ObjectPool.Get(TitlePrefab);
            _titleBox.myTransform.parent = this.myTransform;
        }

        // TextBox
        if (DescriptionPrefab != null)
        {
            _descriptionBox = ObjectPool.Get(DescriptionPrefab);
            _descriptionBox.myTransform.parent = this.myTransform;
        }
    }

    public override void Hibernate_DontCallMeManually()
    {
        if (_titleBox != null)
        {
            _titleBox.Disable();
        }

        if (_descriptionBox != null)
        {
            _descriptionBox.Disable();
        }

        base.Hibernate_DontCallMeManually();
    }

    /// <summary>
    /// Empty override: whatever the base class does on hide is skipped for this menu.
    /// </summary>
    protected override void OnMenuHide()
    {
    }

    protected override void PostWakeUp()
    {
        base.PostWakeUp();

        // Set position and shape of the Title Box
        if (_titleBox != null)
        {
            _titleBox.WakeUp(TitlePosition);
        }

        // Set position and shape of textbox
        if (_descriptionBox != null)
        {
            _descriptionBox.WakeUp(DescriptionPosition);
        }

        buttons[0].WakeUp(OkButtonPosition);

        SoundManager.instance.speech.PlayWithDelay(SoundTrack.Menu_ContentUnlocked, 1.5f);
    }
    #endregion

    public override void Command(Hashtable args)
    {
        if (_alreadyDisplayed)
        {
            return;
        }

        _alreadyDisplayed = true;

        // A missing key or a non-int value makes this unboxing cast throw.
        int lastStarsCount = (int)args["LastStarsCount"];

        IEnumerable<XmlMission> unlockedContentMissions = GamePlay.GameProgress.CheckForUnlockedContent(lastStarsCount);

        // Planet mission name
        string description = string.Empty;
        // First section, only when some unlocked mission is on the last visited planet: the
        // current-planet heading, a line break, then the titles.
        if (unlockedContentMissions.Any(x => x.planet == GamePlay.LastVisitedPlanet))
        {
            StringBuilder planetContentBuilder = new StringBuilder();
            planetContentBuilder.Append(Strings.Get(Const.StringIdCurrentPlanetUnlock));
            planetContentBuilder.Append(Strings.NewLineSymbol);
            // Aggregate starts empty, adds the first title bare and each later one as ", title",
            // so A, B, C become "A, B, C".
            planetContentBuilder
                .Append(unlockedContentMissions
                            .Where(x => x.planet == GamePlay.LastVisitedPlanet)
                            .Aggregate(string.Empty, (x, y) => x += (string.IsNullOrEmpty(x) ? Strings.Get(y.title_string_id) : string.Format(", {0}", Strings.Get(y.title_string_id)))));
            description = planetContentBuilder.ToString();
        }

        // Bonus
        foreach (IGrouping<PlanetType, XmlMission> planetGroup in unlockedContentMissions
            .Where(x => x.planet != GamePlay.LastVisitedPlanet)
            .GroupBy(x => x.planet))
        {
            // Each other planet gets its own block: a heading built from that planet's bonus
            // title, then its missions joined the same way.
            StringBuilder missionListBuilder = new StringBuilder();
            // Expects planetbonus_list to hold an entry for every planet that has unlocked
            // missions here.
            missionListBuilder.Append(string.Format(Strings.Get(Const.StringIdNextPlanetUnlock), Strings.Get(GameSettings.settings.system.planetbonus_list.FirstOrDefault(x => x.planet == planetGroup.Key).title_string_id)));
            missionListBuilder.Append(Strings.NewLineSymbol);
            missionListBuilder
                .Append(
                    planetGroup
                    .Aggregate(
                    string.Empty, 
                    (x, y) => x += (string.IsNullOrEmpty(x) ? Strings.Get(y.title_string_id) : string.Format(", {0}", Strings.Get(y.title_string_id)))));

            // With no current-planet section the text begins with this newline.
            description += "\n" + missionListBuilder.ToString();
        }

        // Requires DescriptionPrefab to be set, as the box is used without a null check.
        _descriptionBox.TextBox.Text = description;
        _descriptionBox.TextBox.UpdateText();
    }
}
