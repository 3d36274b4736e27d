/*
 * Drives a cross-promotion test screen. At Start it takes the PromotSystemManagers instance, seeds
 * each dropdown that is assigned with the manager's or the banner options' current value, and
 * subscribes to that dropdown's change event. Platform and bundle changes are written to the
 * manager and followed by Init(true). Banner size and position changes only update the local show
 * options, and they re-show the banner when one is already on screen. The remaining public methods
 * forward single actions to the manager and can also be run from the component's context menu in
 * the editor.
 */
namespace PromotSystem
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class PromotSystemDemo : MonoBehaviour
    {
        public InputField startHead;
        public InputField targetEmail;
        public DropDownItem bundleDrowDown;
        public InputField bundleInput;
        public DropDownItem platform;
        public PromotSystemManagers manager;
        public DropDownItem bannerType;
        public DropDownItem bannerPosition;

        /// <summary>
        /// Its inspector values set the first selection of the type and position dropdowns in
        /// Start, and the same object is passed on every ShowBannerAd call.
        /// </summary>
        [SerializeField]
        PromotBannerShowOptions banenrShowOption = new PromotBannerShowOptions();

        // Use this for initialization
        void Start()
        {
            manager = PromotSystemManagers.Instance();
            if (platform != null)
            {
                platform.Init<PromotPlatformType>(manager.platform);
                platform.ValueChangeEvent.AddListener(ChangePlatform);
            }
            if (bundleDrowDown != null)
            {
                bundleDrowDown.Init(manager.bundle);
                bundleDrowDown.ValueChangeEvent.AddListener(ChangeBundle);
            }
            if (bannerType != null)
            {
                bannerType.Init<PromotBannerType>(banenrShowOption.Size);
                bannerType.ValueChangeEvent.AddListener(ChangeBannerType);
            }
            if (bannerPosition != null)
            {
                bannerPosition.Init<PromotBannerPosition>(banenrShowOption.Position);
                bannerPosition.ValueChangeEvent.AddListener(ChangeBannerPosition);
            }
        }

        public void ChangePlatform(DropDownItem evt)
        {
            manager.platform = evt.GetEnumValue<PromotPlatformType>();
            manager.Init(true);
        }

        public void AddBundle()
        {
            if (bundleInput != null && bundleDrowDown != null)
            {
                // Appends the typed bundle to the dropdown's item list unless it is already
                // present, then rebuilds the dropdown while keeping the current selection.
                List<string> list = bundleDrowDown.itemList;
                if (!list.Contains(bundleInput.text))
                {
                    list.Add(bundleInput.text);
                }
                bundleDrowDown.Init(list, bundleDrowDown.Value);
            }
        }

        public void ChangeBundle(DropDownItem evt)
        {
            ChangeBundle(evt.Value);
        }

        public void ChangeBundle(string bundle)
        {
            manager.bundle = bundle;
            manager.Init(true);
        }

        public void ChangeBannerType(DropDownItem evt)
        {
            banenrShowOption.Size = evt.GetEnumValue<PromotBannerType>();
            CheckReload();
        }

        public void ChangeBannerPosition(DropDownItem evt)
        {
            banenrShowOption.Position = evt.GetEnumValue<PromotBannerPosition>();
            CheckReload();
        }

        void CheckReload()
        {
            // Re-shows only while a banner is visible, so a new size or position takes effect at
            // once; otherwise the options are used by the next ShowBannerAd.
            if (PromotSystemManagers.IsInShowingBanner())
            {
                ShowBannerAd();
            }
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void SendEmail()
        {
            // The two fields are joined with nothing between them, so the first field must carry
            // any scheme prefix. OpenURL then hands the link to the platform.
            string link = startHead.text + targetEmail.text;
            Debug.Log("SendEmail:" + link + " --> Time " + Time.time);
            Application.OpenURL(link);
        }

        [ContextMenu("ShowBannerAd")]
        public void ShowBannerAd()
        {
            // Passes the same option object that the type and position handlers edit.
            PromotSystemManagers.Instance().ShowBannerAd(banenrShowOption);
        }

        [ContextMenu("HideBannerAd")]
        public void HideBannerAd()
        {
            PromotSystemManagers.Instance().HideBannerAd();
        }

        [ContextMenu("ShowInterstitialAds")]
        public void ShowInterstitialAds()
        {
            PromotSystemManagers.Instance().ShowInterstitialAds();
        }

        [ContextMenu("OpenMoreGamesWindow")]
        public void OpenMoreGamesWindow()
        {
            PromotSystemManagers.Instance().OpenPromotMoreGames(false);
        }

        [ContextMenu("OpenAcountMakertUrl")]
        public void OpenAcountMakertUrl()
        {
            // Differs from OpenMoreGamesWindow only in passing true to OpenPromotMoreGames.
            PromotSystemManagers.Instance().OpenPromotMoreGames(true);
        }

        [ContextMenu("OpenGameMarketPage")]
        public void OpenGameMarketPage()
        {
            PromotSystemManagers.Instance().OpenGameMarketPage();
        }

    }
}
