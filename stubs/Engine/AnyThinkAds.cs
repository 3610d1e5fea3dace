// Stand-in for the AnyThink ad SDK (an ad service): it records each ad load asked for and the
// listener set. It shows no ad and never rewards.
using System.Collections.Generic;

namespace AnyThinkAds.Api
{
    public class ATCallbackInfo { }

    public interface ATRewardedVideoListener
    {
        void onRewardedVideoAdLoaded(string placementId);
        void onRewardedVideoAdLoadFail(string placementId, string code, string message);
        void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayFail(string placementId, string code, string message);
        void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo);
        void onReward(string placementId, ATCallbackInfo callbackInfo);
    }

    public class ATRewardedVideo
    {
        public static ATRewardedVideo Instance { get; set; } = new ATRewardedVideo();
        public ATRewardedVideoListener Listener { get; private set; }
        public readonly List<string> Requests = new List<string>();
        public void setListener(ATRewardedVideoListener listener) => Listener = listener;
        public void loadVideoAd(string placementId, Dictionary<string, string> extras) => Requests.Add(placementId);
    }
}
