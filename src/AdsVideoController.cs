/*
 * Shows rewarded and interstitial ads through the Heyzap SDK from one persistent object, and turns
 * a finished rewarded video into an in-game reward. Awake starts the SDK and prefetches a rewarded
 * ad, and Start prefetches an interstitial. The static ShowAds and ShowAdFull entry points show
 * the requested ad and then fetch the next one. Rewarded results reach the shared static listener,
 * which shows a Vietnamese or English popup based on system language, credits GameManager and
 * saves the game.
 */
using System;
using UnityEngine;
using Firebase.Analytics;
using Heyzap;

public class AdsVideoController : MonoBehaviour
{
    /// <summary>
    /// Holds the first instance to run Awake; any later instance finds it set and destroys itself.
    /// </summary>
    private static AdsVideoController singleton;

    /// <summary>
    /// ShowAds attaches this listener to the rewarded ad, and the SDK calls it with a state string.
    /// Only the two result states below do anything, so every other state is ignored.
    /// </summary>
    private static HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag)
    {
        if (adState.Equals("incentivized_result_complete"))
        {
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                MNPopup mnPopup = new MNPopup("Chúc mừng", "Chúc mừng bạn đã nhận quà thành công!");
                mnPopup.AddAction("Ok", delegate
                {
                });
                mnPopup.AddDismissListener(delegate
                {
                });
                mnPopup.Show();
            }
            else
            {
                MNPopup mnPopup = new MNPopup("Congratulations", "The Gift has been received successfully!");
                mnPopup.AddAction("Ok", delegate
                {
                });
                mnPopup.AddDismissListener(delegate
                {
                });
                mnPopup.Show();
            }
            // The reward depends on GameManager.BonusGift: 0 gives 500 coins, and any other value
            // gives 7 gems.
            if (GameManager.BonusGift == 0)
            {
                GameManager.totalCoin += 500;
            }
            else
            {
                GameManager.totalGem += 7;
            }
            // Persists the new totals at once, so the reward is stored without waiting for some
            // later save.
            SaveGameController.SaveAllGame();
        }
        // An unfinished video only shows a retry message and grants nothing.
        if (adState.Equals("incentivized_result_incomplete"))
        {
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                MNPopup mnPopup = new MNPopup("Lỗi", "Không hoàn thành Video! Xin thử lại!");
                mnPopup.AddAction("Ok", delegate
                {
                });
                mnPopup.AddDismissListener(delegate
                {
                });
                mnPopup.Show();
            }
            else
            {
                MNPopup mnPopup = new MNPopup("Opps", "Not completed Ads! Please try again!");
                mnPopup.AddAction("Ok", delegate
                {
                });
                mnPopup.AddDismissListener(delegate
                {
                });
                mnPopup.Show();
            }
        }
    };

    private void Awake()
    {
        // These SDK calls run before the duplicate check, so a duplicate instance also makes them
        // before it destroys itself.
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
        HZIncentivizedAd.Fetch();
        if (singleton != null)
        {
            UnityEngine.Object.Destroy(base.gameObject);
            return;
        }
        singleton = this;
        UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
    }

    private void Start()
    {
        AdsVideoController.RequestInterstitial();
    }

    private void OnHideUnity(bool isGameShown)
    {
    }

    private void InitCallback()
    {
    }

    /// <summary>
    /// Requests a rewarded video from the ad SDK.
    /// </summary>
    public static void LoadVideoAds()
    {
        HZIncentivizedAd.Fetch();
    }

    public static void RequestInterstitial()
    {
        HZInterstitialAd.Fetch();
    }

    public static void ShowAdFull()
    {
        // Shows without checking availability, then fetches the next interstitial so a later call
        // can have one ready.
        HZInterstitialAd.Show();
        HZInterstitialAd.Fetch();
    }

    public static void ShowAds()
    {
        // Only a loaded rewarded ad is shown; otherwise the failure is logged to Firebase
        // Analytics and a popup asks the player to try later.
        if (HZIncentivizedAd.IsAvailable())
        {
            // Setting the listener right before Show sends this video's result to the reward
            // handler above.
            HZIncentivizedAd.SetDisplayListener(listener);
            HZIncentivizedAd.Show();
            AdsVideoController.LoadVideoAds();
        }
        else
        {
            FirebaseAnalytics.LogEvent("GiftVideoFail", "Failed", 1L);
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                MNPopup mnPopup = new MNPopup("Lỗi", "Không thể nhận video. Xin quay lại sau!");
                mnPopup.AddAction("Ok", delegate
                {
                });
                mnPopup.AddDismissListener(delegate
                {
                });
                mnPopup.Show();
            }
            else
            {
                MNPopup mnPopup = new MNPopup("Opps", "Faild to load ads! Please try again later!");
                mnPopup.AddAction("Ok", delegate
                {
                });
                mnPopup.AddDismissListener(delegate
                {
                });
                mnPopup.Show();
            }
            // Fetching on failure as well lets a later ShowAds succeed once the SDK has loaded an
            // ad.
            AdsVideoController.LoadVideoAds();
        }
    }
}
