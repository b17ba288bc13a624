// Stand-in for the Umeng analytics SDK (Umeng): a plain stand-in with no server. Each event prints
// one line and is kept in Analytics.Events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Umeng
{
    public class Analytics
    {
        public static readonly List<string> Events = new List<string>();

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Record("start " + appKey + " " + channelId);
        }

        public static void Event(string eventId)
        {
            Record(eventId);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes, int value)
        {
            Record(eventId + " " + string.Join(",", attributes.Select(a => a.Key + "=" + a.Value)) + " " + value);
        }

        protected static void Record(string line)
        {
            Events.Add(line);
            Console.WriteLine("[umeng] " + line);
        }
    }

    public class GA : Analytics
    {
        public enum PaySource
        {
            COIN,
            ADS,
            LOGIN
        }

        public static void Pay(double cash, PaySource source, string item, int amount, double price)
        {
            Record("pay " + source + " item=" + item + " amount=" + amount + " price=" + price);
        }
    }
}
