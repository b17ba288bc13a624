// Stand-in for Facebook's Audience Network SDK (AudienceNetwork): a plain stand-in with no ad server.
// A load fills unless NoFill is set; showing a loaded ad prints one line and completes at once.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBAdDelegate();
    public delegate void FBAdErrorDelegate(string error);

    public abstract class AudienceAd : IDisposable
    {
        /// <summary>For tests: the network has no ad to give.</summary>
        public static bool NoFill;
        protected readonly string placementId;
        protected bool loaded;

        protected AudienceAd(string placementId)
        {
            this.placementId = placementId;
        }

        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            loaded = !NoFill;
            if (loaded)
            {
                Loaded();
            }
            else
            {
                Failed("No fill");
            }
        }

        public bool Show()
        {
            if (!loaded)
            {
                return false;
            }
            loaded = false;
            Console.WriteLine("[ads] Audience Network shows " + GetType().Name + " " + placementId);
            Shown();
            return true;
        }

        public void Dispose()
        {
            loaded = false;
        }

        protected abstract void Loaded();
        protected abstract void Failed(string error);
        protected abstract void Shown();
    }

    public class RewardedVideoAd : AudienceAd
    {
        public FBAdDelegate RewardedVideoAdDidLoad;
        public FBAdErrorDelegate RewardedVideoAdDidFailWithError;
        public FBAdDelegate RewardedVideoAdWillLogImpression;
        public FBAdDelegate RewardedVideoAdDidClick;
        public FBAdDelegate RewardedVideoAdComplete;

        public RewardedVideoAd(string placementId) : base(placementId)
        {
        }

        protected override void Loaded() { RewardedVideoAdDidLoad?.Invoke(); }
        protected override void Failed(string error) { RewardedVideoAdDidFailWithError?.Invoke(error); }

        protected override void Shown()
        {
            RewardedVideoAdWillLogImpression?.Invoke();
            RewardedVideoAdComplete?.Invoke();
        }
    }

    public class InterstitialAd : AudienceAd
    {
        public FBAdDelegate InterstitialAdDidLoad;
        public FBAdErrorDelegate InterstitialAdDidFailWithError;
        public FBAdDelegate InterstitialAdDidClick;

        public InterstitialAd(string placementId) : base(placementId)
        {
        }

        protected override void Loaded() { InterstitialAdDidLoad?.Invoke(); }
        protected override void Failed(string error) { InterstitialAdDidFailWithError?.Invoke(error); }
        protected override void Shown() { }
    }
}
