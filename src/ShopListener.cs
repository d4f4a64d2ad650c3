/*
 * Turns successful shop purchases into rewards: while the component is enabled, it listens to the
 * static Shop.onBuySuccess event, grants gold or turns off ads depending on the purchased item's
 * id, and then logs the purchase.
 */
using UnityEngine;

public class ShopListener : MonoBehaviour
{
    protected virtual void OnEnable()
    {
        Shop.onBuySuccess += OnBuySuccess;
    }
    protected virtual void OnDisable()
    {
        Shop.onBuySuccess -= OnBuySuccess;
    }
    protected virtual void OnDestroy()
    {
        // Unsubscribes again on destruction, so the static event keeps no handler pointing at this
        // object.
        Shop.onBuySuccess -= OnBuySuccess;
    }
    protected virtual void OnBuySuccess(ShopItem item)
    {
        switch (item.id)
        {
            // All five gold ids take the same path, adding the item's buyCount as gold.
            case "Gold1":
                AchievementsManager.AddGold(item.buyCount);
                break;
            case "Gold2":
                AchievementsManager.AddGold(item.buyCount);
                break;
            case "Gold3":
                AchievementsManager.AddGold(item.buyCount);
                break;
            case "Gold4":
                AchievementsManager.AddGold(item.buyCount);
                break;
            case "Gold5":
                AchievementsManager.AddGold(item.buyCount);
                break;
            case "RemoveBannerAdsWeek":
                // The TimeSpan argument is passed as its default value of zero alongside the week
                // period.
                AdsManager.Instance.DisableAds(AdsManager.AdType.Banner, AdsManager.PeriodType.Week, default(System.TimeSpan));
                break;
            case "RemoveInterstitialAdsWeek":
                AdsManager.Instance.DisableAds(AdsManager.AdType.Interstitial, AdsManager.PeriodType.Week, default(System.TimeSpan));
                break;
        }
        // Runs for every purchase, including ids not matched above; {1} reuses item.name.
        print(string.Format("[ShopListener] Was bought {0} {1}. Current count of {1} - {2} / {3}", item.buyCount, item.name, item.CurrentCount, item.maxCount));
    }
}
