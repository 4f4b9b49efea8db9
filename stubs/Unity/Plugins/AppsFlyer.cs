// Stand-in for the AppsFlyer SDK (not the SDK): each call is logged, nothing is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
    public static void setCustomerUserID(string id)
    {
        Debug.Log("AppsFlyer.setCustomerUserID " + id);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Debug.Log("AppsFlyer.trackRichEvent " + eventName + " " + string.Join(",", eventValues.Select(kv => kv.Key + "=" + kv.Value)));
    }
}
