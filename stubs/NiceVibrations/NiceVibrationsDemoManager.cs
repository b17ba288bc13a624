// Stand-in for Nice Vibrations (MoreMountains.NiceVibrations): no device; while vibration is on,
// an impact prints one line. The on/off setting is kept in PlayerPrefs, on by default.
using System;
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    public class NiceVibrationsDemoManager : MonoBehaviour
    {
        const string Key = "VibrationOpen";

        /// <summary>1 when vibration is on, 0 when off.</summary>
        public int IsOpen()
        {
            return PlayerPrefs.GetInt(Key, 1);
        }

        /// <summary>Flips the setting and returns the new state, 1 for on and 0 for off.</summary>
        public int OpenCloseVibrate()
        {
            int open = 1 - IsOpen();
            PlayerPrefs.SetInt(Key, open);
            return open;
        }

        public void TriggerLightImpact() { Impact("light"); }
        public void TriggerMediumImpact() { Impact("medium"); }
        public void TriggerHeavyImpact() { Impact("heavy"); }

        void Impact(string strength)
        {
            if (IsOpen() == 1)
            {
                Console.WriteLine("[vibration] " + strength + " impact");
            }
        }
    }
}
