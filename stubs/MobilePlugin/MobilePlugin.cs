// Stand-ins for the mobile plugin's game services, ads and store, not the services themselves: each
// prints what it is asked and keeps only the state its callers read. The store answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Pattern
{
    // One instance of T, made on first use.
    public class Singleton<T> where T : new()
    {
        static T made;

        public static T instance
        {
            get
            {
                if (made == null)
                {
                    made = new T();
                }
                return made;
            }
        }

        public static T Instance { get { return instance; } }
    }
}

public class UM_GameServiceManager : SA.Pattern.Singleton<UM_GameServiceManager>
{
    public void Connect()
    {
        Console.WriteLine("game services: connect");
    }

    public void ShowLeaderBoardsUI()
    {
        Console.WriteLine("game services: leaderboards shown");
    }

    public void ShowAchievementsUI()
    {
        Console.WriteLine("game services: achievements shown");
    }

    public void SubmitScore(string leaderboardId, long score)
    {
        Console.WriteLine("game services: score " + score + " submitted to \"" + leaderboardId + "\"");
    }

    public void UnlockAchievement(string achievementId)
    {
        Console.WriteLine("game services: achievement \"" + achievementId + "\" unlocked");
    }
}

public enum GADBannerSize
{
    BANNER
}

public static class UM_AdManager
{
    static readonly HashSet<int> banners = new HashSet<int>();
    static int lastBannerId;
    static bool interstitialLoaded;

    // Starts the ad service afresh: no banner shown, no interstitial loaded.
    public static void Init()
    {
        banners.Clear();
        lastBannerId = 0;
        interstitialLoaded = false;
        Console.WriteLine("ads: started");
    }

    public static int CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        lastBannerId++;
        banners.Add(lastBannerId);
        Console.WriteLine("ads: banner " + lastBannerId + " shown at " + anchor);
        return lastBannerId;
    }

    public static void DestroyBanner(int id)
    {
        if (banners.Remove(id))
        {
            Console.WriteLine("ads: banner " + id + " removed");
        }
    }

    public static void LoadInterstitialAd()
    {
        interstitialLoaded = true;
        Console.WriteLine("ads: interstitial loaded");
    }

    // Shows a loaded interstitial once.
    public static void ShowInterstitialAd()
    {
        if (interstitialLoaded)
        {
            interstitialLoaded = false;
            Console.WriteLine("ads: interstitial shown");
        }
    }
}

public class UM_InAppPurchaseManager
{
    public static UM_InAppPurchaseManager Client = new UM_InAppPurchaseManager();

    readonly HashSet<string> purchased = new HashSet<string>();

    public void Connect()
    {
        Console.WriteLine("store: connect");
    }

    // Nothing is paid here, so nothing is bought.
    public void Purchase(string productId)
    {
        Console.WriteLine("store: purchase of \"" + productId + "\" asked; not paid");
    }

    public void RestorePurchases()
    {
        Console.WriteLine("store: restore asked; nothing bought");
    }

    public bool IsProductPurchased(string productId)
    {
        return purchased.Contains(productId);
    }

    // For a test's own call alone: marks a product bought, as a paid store would report it.
    public void MarkPurchased(string productId)
    {
        purchased.Add(productId);
    }
}
