// Stand-in for the phone's side of the game's native bridge (FY.Native): the store's billing and
// the LINE and Twitter apps. There is no phone here: a purchase and its confirmation answer
// unpaid, shares are logged and reported not done.
using UnityEngine;

public static class NativePlugin
{
    public static void ConfirmPurchases(string[] tokens)
    {
        Debug.Log("NativePlugin.ConfirmPurchases " + string.Join(",", tokens) + ": unpaid");
    }

    public static void Buy(string product, string token)
    {
        Debug.Log("NativePlugin.Buy " + product + " " + token + ": unpaid");
    }

    public static void Share(string app, string text)
    {
        Debug.Log("NativePlugin.Share " + app + " \"" + text + "\": not done");
    }
}
