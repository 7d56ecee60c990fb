/*
 * On App Store builds, blocks the interface and asks PurchaseManager to restore purchases. On
 * failure the interface is unblocked and the error is shown in an alert. On success it restores
 * transactions and loads scene 1; other builds ignore the press.
 */
using System;
using UnityEngine;

public class ButtonRestorePurchases : ButtonBase
{
    protected override void Action()
    {
        if (BuildSettings.PublishVersion == BundleVersion.AppStore)
        {
            myGUI.BlockInterface();
            PurchaseManager.RestorePurchases(OnRestoreFailed, OnRestoreSucceeded); 
        }
    }

    private void OnRestoreFailed(string error)
    {
        myGUI.UnblockInterface();
        EtceteraPluginManager.Instance.ShowAlertWithTitleMessageAndButtons("Error", error, "Ok", null, null);
    }

    private void OnRestoreSucceeded()
    {
        myGUI.UnblockInterface();
        PurchaseManager.RestoreTransactions(); 
        Application.LoadLevel(1);
    }
}
