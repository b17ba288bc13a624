// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): a plain stand-in with no ad server.
// A load fills unless NoFill is set; showing a loaded ad prints one line and completes at once.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class Reward : EventArgs
    {
    }

    public abstract class MobileAd
    {
        /// <summary>For tests: the network has no ad to give.</summary>
        public static bool NoFill;
        protected readonly string adUnitId;
        protected bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClicked;

        protected MobileAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = !NoFill;
            (loaded ? OnAdLoaded : OnAdFailedToLoad)?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Destroy()
        {
            loaded = false;
        }

        protected void Print(string what)
        {
            Console.WriteLine("[ads] AdMob " + what + " " + adUnitId);
        }
    }

    public class BannerView : MobileAd
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId)
        {
        }

        public void Show() { Print("shows banner"); }
        public void Hide() { Print("hides banner"); }
    }

    public class InterstitialAd : MobileAd
    {
        public InterstitialAd(string adUnitId) : base(adUnitId)
        {
        }

        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Print("shows interstitial");
            }
        }
    }

    public class RewardedAd : MobileAd
    {
        public event EventHandler<Reward> OnUserEarnedReward;

        public RewardedAd(string adUnitId) : base(adUnitId)
        {
        }

        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Print("shows rewarded video");
                OnUserEarnedReward?.Invoke(this, new Reward());
            }
        }
    }
}
