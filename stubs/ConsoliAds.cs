// Stand-in for ConsoliAds, the ad network SDK: there is no ad network here. Interstitials and rewarded
// videos are available unless a test's own call says otherwise; showing one prints it, and a rewarded
// video reports its completion at once through RewardedVideoCompleted.
using System;
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
    public static ConsoliAds Instance { get; private set; }

    public bool interstitialAvailable = true;
    public bool rewardedVideoAvailable = true;

    public event Action RewardedVideoCompleted;

    void Awake()
    {
        Instance = this;
    }

    public bool IsInterstitialAvailable(int sceneIndex) => interstitialAvailable;

    public void Show(int sceneIndex) => Console.WriteLine("Interstitial ad shown (scene " + sceneIndex + ")");

    public bool IsRewardedVideoAvailable(int sceneIndex) => rewardedVideoAvailable;

    public void ShowRewardedVideo(int sceneIndex)
    {
        Console.WriteLine("Rewarded video shown (scene " + sceneIndex + ")");
        RewardedVideoCompleted?.Invoke();
    }
}
