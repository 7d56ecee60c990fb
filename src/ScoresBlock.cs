/*
 * Shows a score table from pooled parts. Wake-up creates the background and caption when their
 * prefabs are set. When both key and value prefabs are set, it also writes a value text with unit,
 * money and tech scores on separate lines. The total follows, scaled by the selected difficulty's
 * multiplier. Hibernate returns whichever parts exist to the pool.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;

public class ScoresBlock : ContainerComponent
{
    public GameObject backgroundPrefab;
    public GameObject captionPrefab;
    public GameObject keyPrefab;
    public GameObject valuePrefab;

	private Container background;
    private Container caption;
    private Container key;
    private Container value;

    public Vector2 backgroundPosition = Vector2.zero;
    public Vector2 captionPosition = Vector2.zero;
    public Vector2 keyPosition = Vector2.zero;
    public Vector2 valuePosition = Vector2.zero;

    /// <summary>
    /// Empty: parts are taken on wake-up, not at Init.
    /// </summary>
    public override void Init_DontCallMeManually()
    {
       
       
    }

    public override void WakeUp_DontCallMeManually()
    {
        show();
    }

    public override void Hibernate_DontCallMeManually()
    {
        hide();
		
    }
	
	/// <summary>
	/// Each part is placed under this transform at its configured position with z 0.
	/// </summary>
	private void show()
	{
        if (backgroundPrefab != null)
        {
            background = ObjectPool.Get(backgroundPrefab);
            background.WakeUp(myTransform, new Vector3(backgroundPosition.x, backgroundPosition.y, 0));
        }

        if(captionPrefab != null)
        {
            caption = ObjectPool.Get(captionPrefab);
            caption.WakeUp(myTransform, new Vector3(captionPosition.x, captionPosition.y, 0));
        }

        if (keyPrefab != null && valuePrefab != null)
        {
            float score = 0;
            float totalScore = 0f;
            // One plus the difficulty's score_multiplier; First throws if no difficulty matches
            // SelectedDifficult.
            float multiplier = 1f + GameSettings.settings.difficulty_list.First(x => x.value == GamePlay.SelectedDifficult).
            score_multiplier;

            key = ObjectPool.Get(keyPrefab);
            key.WakeUp(myTransform, new Vector3(keyPosition.x, keyPosition.y, 0));

            value = ObjectPool.Get(valuePrefab);
            // Parameters are emptied; the whole text is assigned directly below.
            value.TextBox.TextParamList = new System.Collections.Generic.List<string>();

            string valueText = string.Empty;

            // Each line truncates to int, but the total sums the unrounded values; e.g. 10.6 shows
            // as 10 yet adds 10.6.
            score = GamePlay.GameScores.getUnitScores(); totalScore += score;
            valueText += ((int)score).ToString(CultureInfo.InvariantCulture); valueText += "\n";

            score = GamePlay.GameScores.getMoneyScores(); totalScore += score;
            valueText += ((int)score).ToString(CultureInfo.InvariantCulture); valueText += "\n";

            score = GamePlay.GameScores.getTechScores(); totalScore += score;
            valueText += ((int)score).ToString(CultureInfo.InvariantCulture); valueText += "\n";

            // The rank score counts toward the total but adds no line, so the total follows the
            // tech line directly.
            score = GamePlay.GameScores.getRankScores(); totalScore += score;
            valueText += string.Empty; valueText += string.Empty;

            // E.g. scores 100, 50, 30 and 20 with score_multiplier 0.5 give 200 times 1.5, shown
            // as 300.
            totalScore *= multiplier;
            valueText += ((int)totalScore).ToString(CultureInfo.InvariantCulture);

            value.TextBox.Text = valueText;
            value.WakeUp(myTransform, new Vector3(valuePosition.x, valuePosition.y, 0));
        }
	}
	
    /// <summary>
    /// Returns the parts that show created; a part whose prefab is missing was never taken.
    /// </summary>
    private void hide()
    {
        if (background != null)
        {
            background.ReturnToPool();
        }
        if (caption != null)
        {
            caption.ReturnToPool();
        }
        if (key != null)
        {
            key.ReturnToPool();
        }
        if (value != null)
        {
            value.ReturnToPool();
        }
    }
}
