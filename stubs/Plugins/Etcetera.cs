// Stand-in for the Etcetera plugin (native Android dialogs, review prompt, mail composer, web view,
// progress dialog). The newest dialog is kept as the one open native dialog (OpenDialog) and
// logged; Answer(...) closes it and raises the EtceteraAndroidManager event a user's answer would.
// The Android bridge stand-in opens the Android side's exit dialog here too (showExitDialog).
using System;
using System.Linq;
using UnityEngine;

public static class EtceteraAndroid
{
    /// <summary>Stand-in only: the kinds of native dialog.</summary>
    public enum DialogKind { Alert, Prompt, TwoFieldPrompt, Review, Mail, WebView, Exit }

    /// <summary>Stand-in only: an open native dialog.</summary>
    public sealed class Dialog
    {
        public DialogKind Kind;
        public string Title, Message;
        public string[] Buttons;
        /// <summary>Prompt: the pre-filled texts. Mail: the recipient.</summary>
        public string[] Texts;
        /// <summary>Exit: what its OK does.</summary>
        public Action Confirmed;

        public override string ToString()
        {
            return Kind + " \"" + Title + "\": \"" + Message + "\" [" + string.Join(" | ", Buttons) + "]"
                + (Texts.Length > 0 ? " texts: " + string.Join(" | ", Texts) : "");
        }
    }

    private static readonly string[] ReviewButtons = { "Rate it now", "Remind me later", "No, thanks" };

    /// <summary>Stand-in only: the open dialog, or null.</summary>
    public static Dialog OpenDialog { get; private set; }

    /// <summary>
    /// Stand-in only: answers the open dialog as its user would, and returns whether it closed.
    /// null (the back key) cancels: alertCancelledEvent, promptCancelledEvent,
    /// twoFieldPromptCancelledEvent or webViewCancelledEvent. Alert or review: a button label,
    /// matched without case (any answer picks the only button of a one-button alert), raises
    /// alertButtonClickedEvent. Prompt: the negative button cancels, the positive one keeps the
    /// pre-filled text, anything else is the entered text ("first|second" for two fields).
    /// Web view or mail composer: any answer closes it (only the web view raises an event).
    /// Exit: OK runs its Confirmed, Cancel or the back key nothing.
    /// </summary>
    public static bool Answer(string buttonOrText)
    {
        Dialog dialog = OpenDialog;
        if (dialog == null)
        {
            Debug.LogWarning("[Etcetera stand-in] no dialog is open");
            return false;
        }
        string button = buttonOrText == null ? null
            : dialog.Buttons.FirstOrDefault(b => string.Equals(b, buttonOrText.Trim(), StringComparison.OrdinalIgnoreCase));
        if (dialog.Kind == DialogKind.Alert && dialog.Buttons.Length == 1 && buttonOrText != null)
            button = dialog.Buttons[0];
        if ((dialog.Kind == DialogKind.Alert || dialog.Kind == DialogKind.Review || dialog.Kind == DialogKind.Exit) && buttonOrText != null && button == null)
        {
            Debug.LogWarning("[Etcetera stand-in] \"" + buttonOrText + "\" is not a button of " + dialog);
            return false;
        }

        // Closed before the event, so a handler may open the next dialog.
        OpenDialog = null;
        Debug.Log("[Etcetera stand-in] answered " + (buttonOrText ?? "(back key)") + " to " + dialog);
        bool cancel = buttonOrText == null;
        bool positive = button != null && button == dialog.Buttons[0];
        bool negative = cancel || (button != null && dialog.Buttons.Length > 1 && button == dialog.Buttons[1]);
        switch (dialog.Kind)
        {
            case DialogKind.Alert:
            case DialogKind.Review:
                if (cancel) EtceteraAndroidManager.RaiseAlertCancelled();
                else EtceteraAndroidManager.RaiseAlertButtonClicked(button);
                break;
            case DialogKind.Prompt:
                if (negative) EtceteraAndroidManager.RaisePromptCancelled();
                else EtceteraAndroidManager.RaisePromptFinished(positive ? dialog.Texts[0] : buttonOrText);
                break;
            case DialogKind.TwoFieldPrompt:
                if (negative) EtceteraAndroidManager.RaiseTwoFieldPromptCancelled();
                else if (positive) EtceteraAndroidManager.RaiseTwoFieldPromptFinished(dialog.Texts[0], dialog.Texts[1]);
                else
                {
                    string[] parts = buttonOrText.Split(new[] { '|' }, 2);
                    EtceteraAndroidManager.RaiseTwoFieldPromptFinished(parts[0], parts.Length > 1 ? parts[1] : dialog.Texts[1]);
                }
                break;
            case DialogKind.WebView:
                EtceteraAndroidManager.RaiseWebViewCancelled();
                break;
            case DialogKind.Exit:
                if (positive) dialog.Confirmed();
                break;
        }
        return true;
    }

    public static void showAlert(string title, string message, string positiveButton)
    {
        PluginCalls.Record("EtceteraAndroid", "showAlert", title, message, positiveButton);
        Open(DialogKind.Alert, title, message, new[] { positiveButton });
    }

    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        PluginCalls.Record("EtceteraAndroid", "showAlert", title, message, positiveButton, negativeButton);
        Open(DialogKind.Alert, title, message, new[] { positiveButton, negativeButton });
    }

    public static void showAlertPrompt(string title, string message, string promptHint, string promptText, string positiveButton, string negativeButton)
    {
        PluginCalls.Record("EtceteraAndroid", "showAlertPrompt", title, message, promptHint, promptText, positiveButton, negativeButton);
        Open(DialogKind.Prompt, title, message, new[] { positiveButton, negativeButton }, promptText);
    }

    public static void showAlertPromptWithTwoFields(string title, string message, string promptHintOne, string promptTextOne,
        string promptHintTwo, string promptTextTwo, string positiveButton, string negativeButton)
    {
        PluginCalls.Record("EtceteraAndroid", "showAlertPromptWithTwoFields", title, message, promptHintOne, promptTextOne,
            promptHintTwo, promptTextTwo, positiveButton, negativeButton);
        Open(DialogKind.TwoFieldPrompt, title, message, new[] { positiveButton, negativeButton }, promptTextOne, promptTextTwo);
    }

    public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts,
        string title, string message, string appId, bool isAmazonAppStore)
    {
        PluginCalls.Record("EtceteraAndroid", "askForReview", launchesUntilPrompt, hoursUntilFirstPrompt, hoursBetweenPrompts,
            title, message, appId, isAmazonAppStore);
        Open(DialogKind.Review, title, message, ReviewButtons);
    }

    public static void askForReviewNow(string title, string message, string appId, bool isAmazonAppStore)
    {
        PluginCalls.Record("EtceteraAndroid", "askForReviewNow", title, message, appId, isAmazonAppStore);
        Open(DialogKind.Review, title, message, ReviewButtons);
    }

    public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
    {
        PluginCalls.Record("EtceteraAndroid", "showEmailComposer", toAddress, subject, text, isHTML);
        Open(DialogKind.Mail, subject, text, new[] { "Send", "Discard" }, toAddress);
    }

    public static void showWebView(string url)
    {
        PluginCalls.Record("EtceteraAndroid", "showWebView", url);
        Open(DialogKind.WebView, url, "", new[] { "Close" });
    }

    /// <summary>Stand-in only: the Android side's exit dialog; OK runs confirmed.</summary>
    public static void showExitDialog(Action confirmed)
    {
        Open(DialogKind.Exit, "Exit", "Quit the game?", new[] { "OK", "Cancel" });
        OpenDialog.Confirmed = confirmed;
    }

    public static void showProgressDialog(string title, string message)
    {
        PluginCalls.Record("EtceteraAndroid", "showProgressDialog", title, message);
    }

    public static void hideProgressDialog()
    {
        PluginCalls.Record("EtceteraAndroid", "hideProgressDialog");
    }

    private static void Open(DialogKind kind, string title, string message, string[] buttons, params string[] texts)
    {
        if (OpenDialog != null)
            Debug.Log("[Etcetera stand-in] unanswered, replaced: " + OpenDialog);
        OpenDialog = new Dialog { Kind = kind, Title = title, Message = message, Buttons = buttons, Texts = texts };
        Debug.Log("[Etcetera stand-in] dialog open: " + OpenDialog);
    }
}

public class EtceteraAndroidManager : MonoBehaviour
{
    public static event Action<string> alertButtonClickedEvent;
    public static event Action alertCancelledEvent;
    public static event Action<string> promptFinishedWithTextEvent;
    public static event Action promptCancelledEvent;
    public static event Action<string, string> twoFieldPromptFinishedWithTextEvent;
    public static event Action twoFieldPromptCancelledEvent;
    public static event Action webViewCancelledEvent;

    internal static void RaiseAlertButtonClicked(string button) { if (alertButtonClickedEvent != null) alertButtonClickedEvent(button); }
    internal static void RaiseAlertCancelled() { if (alertCancelledEvent != null) alertCancelledEvent(); }
    internal static void RaisePromptFinished(string text) { if (promptFinishedWithTextEvent != null) promptFinishedWithTextEvent(text); }
    internal static void RaisePromptCancelled() { if (promptCancelledEvent != null) promptCancelledEvent(); }
    internal static void RaiseTwoFieldPromptFinished(string one, string two) { if (twoFieldPromptFinishedWithTextEvent != null) twoFieldPromptFinishedWithTextEvent(one, two); }
    internal static void RaiseTwoFieldPromptCancelled() { if (twoFieldPromptCancelledEvent != null) twoFieldPromptCancelledEvent(); }
    internal static void RaiseWebViewCancelled() { if (webViewCancelledEvent != null) webViewCancelledEvent(); }
}
