using UnityEngine;
using ByteDance.Union;

/// <summary>
/// The game's ad manager: loads and shows the express reward video and interstitial ads through the
/// ad SDK. Ball_st calls it from its own Awake, so nothing here waits for this object's Awake.
/// </summary>
public class Example : MonoBehaviour, IRewardVideoAdListener, IExpressAdListener, IRewardAdInteractionListener
{
    // The game's ad slots; a watched reward video pays 100 gold.
    const string RewardCodeId = "945211460";
    const string InterstitialCodeId = "945211461";
    const int RewardGold = 100;

    AdNative adNative;
    ExpressRewardVideoAd rewardAd;
    ExpressAd interstitialAd;

    AdNative Native
    {
        get
        {
            if (adNative == null) adNative = SDK.CreateAdNative();
            return adNative;
        }
    }

    public void LoadExpressRewardAd()
    {
        Native.LoadExpressRewardAd(new AdSlot { CodeId = RewardCodeId, RewardAmount = RewardGold, Orientation = AdOrientation.Vertical }, this);
    }

    /// <summary>The shown ad is used up; with none loaded, one is loaded for the next call.</summary>
    public void ShowExpressRewardAd()
    {
        if (rewardAd == null)
        {
            Debug.Log("no reward ad loaded yet");
            LoadExpressRewardAd();
            return;
        }
        rewardAd.SetRewardAdInteractionListener(this);
        rewardAd.ShowRewardVideoAd();
        rewardAd = null;
    }

    public void GetNewRewardAds()
    {
        if (rewardAd == null) LoadExpressRewardAd();
    }

    public void LoadExpressInterstitialAd()
    {
        Native.LoadExpressInterstitialAd(new AdSlot { CodeId = InterstitialCodeId, Orientation = AdOrientation.Vertical }, this);
    }

    public void ShowExpressInterstitialAd()
    {
        if (interstitialAd == null)
        {
            Debug.Log("no interstitial ad loaded yet");
            LoadExpressInterstitialAd();
            return;
        }
        interstitialAd.ShowExpressAd();
        interstitialAd = null;
    }

    void IRewardVideoAdListener.OnError(int code, string message) => Debug.Log("reward ad error " + code + ": " + message);
    void IRewardVideoAdListener.OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad) => rewardAd = ad;
    void IExpressAdListener.OnError(int code, string message) => Debug.Log("interstitial ad error " + code + ": " + message);
    void IExpressAdListener.OnExpressAdLoad(ExpressAd ad) => interstitialAd = ad;

    void IRewardAdInteractionListener.OnRewardVerify(bool rewardVerify, int rewardAmount)
    {
        if (rewardVerify) GameManager_st.Inst.Gold += rewardAmount;
    }
}
