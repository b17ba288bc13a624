// Stand-in for the Adjust SDK (com.adjust.sdk): a plain stand-in with no server. Each tracked event
// prints one line and is kept in Adjust.Tracked.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        public readonly string eventToken;

        public AdjustEvent(string eventToken)
        {
            this.eventToken = eventToken;
        }
    }

    public class Adjust : MonoBehaviour
    {
        public static readonly List<string> Tracked = new List<string>();
        static bool sdkEnabled = true;

        public static void setEnabled(bool enabled)
        {
            sdkEnabled = enabled;
        }

        public static void trackEvent(AdjustEvent adjustEvent)
        {
            if (sdkEnabled)
            {
                Tracked.Add(adjustEvent.eventToken);
                Console.WriteLine("[adjust] " + adjustEvent.eventToken);
            }
        }
    }
}
