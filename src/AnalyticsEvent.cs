/*
 * Builds analytics event names from the constant words below and sends them to Google Analytics.
 * Each static Log helper joins its words with InfoBuilder into one space-separated category. It
 * then sends that category with the current scene name as the action, an empty label and a value
 * of 0. If no GoogleAnalyticsV4 instance exists, the event is dropped and an error is logged. The
 * CheckLogEvent helpers and the instance method send only when a per-component flag is on, so each
 * component can switch its own events off.
 */
using UnityEngine;
using System.Text;

public class AnalyticsEvent : MonoBehaviour
{
    /// <summary>
    /// Helpers put these words in a fixed order. For example, LogUnlockItemClickEvent(_vehicle,
    /// _byCoins) calls LogEvent("Unlock", "Vehicle", "ByCoins", "Clicked"), which gives "Unlock
    /// Vehicle ByCoins Clicked".
    /// </summary>
    public const string _unlock = "Unlock";
    public const string _upgrade =  "Upgrade";
    public const string _vehicle = "Vehicle";
    public const string _map = "Map";
    public const string _paint = "Paint";
    public const string _wheel = "Wheel";
    public const string _gameMode = "GameMode";

    public const string _unlockVehicle = "UnlockVehicle";
    public const string _unlockScene = "UnlockMap";
    public const string _unlockPaint = "UnlockPaint";
    public const string _unlockWheel = "UnlockWheel";
    public const string _unlockGameMode = "UnlockGameMode";
    public const string _upgradeVehicle = "UpgradeVehicle";

    public const string _freeCoin = "Free Coins";
    public const string _addOil = "Add Oil";
    public const string _flyGift = "Fly Gift";

    public const string _clicked = "Clicked";
    public const string _success = "Success";
    public const string _coins = "Coins";
    public const string _dollar = "Dollar";
    public const string _watchAd = "Watch Ad";
    public const string _gold = "Gold";
    public const string _by = "By";


    public const string _byCoins = "ByCoins";
    public const string _byDollar = "ByDollar";
    public const string _byWatchAd = "ByWatch Ad";
    public const string _byGold = "ByGold";

    public const string _show = "Show";
    public const string _showMenu = "Show Menu";
    public const string _showButton = "Show Button";
    public const string _inGamePlay = "InGamePlay";

    public const string _purchaseRemoveAd = "Purchase Remove Ad";
    public const string _houseAdBaner = "HouseAdBanner";
    public const string _houseAdNewsPanel = "HouseAdNewsPanel";
    public const string _houseAdInterstitial = "HouseAdInterstitial";
    #region isntants
    public string analyticsKeyWord = string.Empty;
    public bool sendAnalyticsEvnet = true;

    /// <summary>
    /// Sends only when this component's flag is set; the lambda binds to the single-string LogEvent
    /// overload, so the category goes out as given.
    /// </summary>
    public void LogAnalyticsEvent(string eventCategory)
    {
        CheckLogEvent(sendAnalyticsEvnet, () => LogEvent(eventCategory));
    }
    #endregion

    #region Instance checkEvent
    /// <summary>
    /// Runs the callback only for a non-null component whose flag is on and a non-null callback; a
    /// null component sends nothing.
    /// </summary>
    public static void CheckLogEvent(AnalyticsEvent item, System.Action analyticsEvent)
    {
        if (item != null && item.sendAnalyticsEvnet && analyticsEvent != null)
        {
            analyticsEvent.Invoke();
        }
    }

    public static void CheckLogEvent(bool sendAnalyticsEvnet, System.Action analyticsEvent)
    {
        if(sendAnalyticsEvnet&& analyticsEvent != null)
        {
            analyticsEvent.Invoke();
        }
    }

    #endregion

    #region Event for GameUnlock System
    public static void LogUnlockGameModeShowMenu(string keyword, string unlockType)
    {
        // Unlike the click and success variants, this joins the keyword to GameMode with no space
        // and adds no Unlock prefix. Keyword "Race" with unlockType "ByCoins" gives "GameModeRace
        // ByCoins Show Menu", while the click variant gives "Unlock GameMode Race ByCoins
        // Clicked".
        LogItemShowMenuEvent(_gameMode + keyword, unlockType);
    }

    public static void LogUnlockGameModeClick(string keyword, string unlockType)
    {
        LogUnlockItemClickEvent(_gameMode, keyword, unlockType);
    }

    public static void LogUnlockGameModeSuccess(string keyword, string unlockType)
    {
        LogUnlockItemSuccessEvent(_gameMode, keyword, unlockType);
    }
    #endregion

    #region ItemState
    /// <summary>
    /// Two or more string arguments match only the params overload of LogEvent, so every helper
    /// here goes through InfoBuilder.
    /// </summary>
    public static void LogItemShowEvent(string itemType)
    {
        LogEvent(itemType, _show);
    }

    public static void LogItemShowEvent(string itemType, string keyword)
    {
        LogEvent(itemType, keyword, _show);
    }

    public static void LogItemShowMenuEvent(string itemType)
    {
        LogEvent(itemType, _showMenu);
    }

    public static void LogItemShowMenuEvent(string itemType, string keyword)
    {
        LogEvent(itemType, keyword, _showMenu);
    }

    public static void LogItemClickEvent(string itemType)
    {
        LogEvent(itemType, _clicked);
    }

    public static void LogItemClickEvent(string itemType, string keyword)
    {
        LogEvent(itemType, keyword, _clicked);
    }

    public static void LogItemClickEvent(string itemType, string keyword, string buttonType)
    {
        LogEvent(itemType, keyword, buttonType, _clicked);
    }

    public static void LogItemSuccessEvent(string itemType)
    {
        LogEvent(itemType, _success);
    }

    public static void LogItemSuccessEvent(string itemType, string keyword)
    {
        LogEvent(itemType, keyword, _success);
    }

    public static void LogItemSuccessEvent(string itemType, string keyword, string buttonType)
    {
        LogEvent(itemType, keyword, buttonType, _success);
    }
    #endregion

    #region UnlockState
    public static void LogUnlockItemShowMenuEvent(string itemType)
    {
        LogEvent(_unlock, itemType, _showMenu);
    }

    public static void LogUnlockItemShowMenuEvent(string itemType, string keyword)
    {
        LogEvent(_unlock, itemType, keyword, _showMenu);
    }

    public static void LogUnlockItemClickEvent(string itemType, string unlockType)
    {
        LogEvent(_unlock, itemType, unlockType, _clicked);
    }

    public static void LogUnlockItemClickEvent(string itemType, string keyword, string unlockType)
    {
        LogEvent(_unlock, itemType, keyword, unlockType, _clicked);
    }

    public static void LogUnlockItemSuccessEvent(string itemType, string unlockType)
    {
        LogEvent(_unlock, itemType, unlockType, _success);
    }

    public static void LogUnlockItemSuccessEvent(string itemType, string keyword, string unlockType)
    {
        LogEvent(_unlock, itemType, keyword, unlockType, _success);
    }
    #endregion

    #region BaseCode
    /// <summary>
    /// Log the event with GoogleAnalytics
    /// </summary>
    public static void LogEvent(params string[] words)
    {
        // The joined words become the category, and the action is the name of the scene loaded
        // when the call is made.
        LogEvent(InfoBuilder(words), Application.loadedLevelName, "", 0);
    }

    public static void LogEvent(string eventCategory)
    {
        LogEvent(eventCategory, Application.loadedLevelName, "", 0);
    }

    public static void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        // Checked on every call, so an event logged while no analytics instance exists is not sent
        // and only produces the error log.
        if (GoogleAnalyticsV4.getInstance() != null)
            GoogleAnalyticsV4.getInstance().LogEvent(eventCategory, eventAction, eventLabel, value);
        else
            Debug.LogError("Null Google Analytics Instance");
    }

    public static string InfoBuilder(params string[] words)
    {
        string space = " ";
        StringBuilder builder = new StringBuilder();
        for(int i =0; i < words.Length; i++)
        {
            // Null or empty words are skipped, and a space follows each kept word except the one
            // at the last index. For ("Unlock", "", "Clicked") it appends "Unlock" and a space,
            // skips the empty word, then appends "Clicked" with no space, giving "Unlock Clicked".
            if (!string.IsNullOrEmpty(words[i]))
            {
                builder.Append(words[i]);
                if(i != (words.Length -1))
                {
                    builder.Append(space);
                }
            }
        }
        return builder.ToString();
    }
    #endregion
}
