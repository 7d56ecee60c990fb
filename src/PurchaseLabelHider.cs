/*
 * Destroys its game object on start unless LabelLanguage equals the current Strings.Language, so
 * only labels in the active language remain.
 */
using UnityEngine;

public class PurchaseLabelHider : MonoBehaviour
{
    #region Variables

    [SerializeField]
    private Lang LabelLanguage;

    #endregion

    #region Unity methods

    private void Start()
    {
        if (LabelLanguage != Strings.Language)
        {
            Destroy(gameObject);
        }
    }

    #endregion
}
