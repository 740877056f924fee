/*
 * Drives a rotating marketing popup from JSON data fetched from remote storage, with a copy cached
 * through the save system. After the intro cinematic, or on reaching the main menu, it requests
 * the remote data and then loads the cached copy. CompareDataSources then decides what to show.
 * New remote data replaces the cache and re-enables a popup the user had closed. Unchanged or
 * cache-only data is shown only if the user has not closed the popup. While the popup is visible,
 * Update advances a timer that cycles to the next displayable entry, in the current language.
 */
using System;
using System.Security.Permissions;
using System.Text;
using BattleTech;
using BattleTech.Save;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Assertions;
using BattleTech.UI;

namespace BattleTech
{
    public class MarketingPopupController : MonoBehaviour
    {
        /// <summary>
        /// These resolve through the game instance on every access instead of holding a reference.
        /// </summary>
        private S3Manager s3Manager { get { return LazySingletonBehavior<UnityGameInstance>.Instance.Game.S3Manager; } }
        private SaveManager saveManager { get { return UnityGameInstance.BattleTechGame.SaveManager; } }
        private MessageCenter messageCenter { get { return UnityGameInstance.BattleTechGame.MessageCenter; } }

        private const bool IsDisabled = false;

        // The marketing data is read as JSON from a storage bucket
        private const string Bucket = "marketing-bucket.example";
        private const string BucketKey = "MarketingData.json";

        // We cache the drives to the save system on the users drive
        private const string MarketingCacheName = "marketing.sav";

        // PlayerPref key to determine if popup was closed, this way user does not see the same ad
        // over and over again
        private const string kPopupClosed = "MarketingPopupClosed-Release1";

        /// <summary>
        /// Seconds between entries when the data gives no positive swapTime.
        /// </summary>
        private const float baseSwapTime = 20f;
        private float timeSinceSwap;
        private float popupSwapTime
        {
            get
            {
                if (marketingData != null && marketingData.swapTime > 0)
                    return marketingData.swapTime;

                return baseSwapTime;
            }
        }
        /// <summary>
        /// Index of the next entry SpawnPopup examines. It moves past every entry checked, whether
        /// or not that entry is shown.
        /// </summary>
        private int nextDataIndex = 0;

        // Take this prefab from the scene and set this field up
        [SerializeField] private MarketingPopup marketingPopup;
        
        /// <summary>
        /// Data being displayed: the fresh download, or the cached copy when the download returned
        /// nothing.
        /// </summary>
        private MarketingData marketingData;
        /// <summary>
        /// Copy read from the save system, used to detect whether the remote data changed.
        /// </summary>
        private MarketingData cachedData;

        /// <summary>
        /// Only one of the two triggers is subscribed. The fetch therefore starts after the intro
        /// video when one is being held for, and otherwise on entering the main menu.
        /// </summary>
        public void Awake()
        {
            if (IntroCinematicLauncher.HoldForIntroVideo)
                messageCenter.AddFiniteSubscriber(MessageCenterMessageType.OnCinematicEnd,
                    UpdateMarketingData);
            else
                messageCenter.AddFiniteSubscriber(MessageCenterMessageType.OnEnterMainMenu,
                UpdateMarketingData);

            messageCenter.AddSubscriber(MessageCenterMessageType.OnLanguageChanged, OnLanguageChanged); 
        }

        /// <summary>
        /// Language updates are unsubscribed only when a UnityGameInstance exists.
        /// </summary>
        public void OnDestroy()
        {
            if (LazySingletonBehavior<UnityGameInstance>.HasInstance)
            {
                messageCenter.RemoveSubscriber(MessageCenterMessageType.OnLanguageChanged, OnLanguageChanged);
            }
        }

        /// <summary>
        /// The timer runs only while the popup is shown, so a closed popup stays closed, and
        /// SpawnPopup resets the timer. Example: with no swapTime in the data, the next entry
        /// appears once more than 20 seconds have passed.
        /// </summary>
        private void Update()
        {
            if(marketingPopup.IsActive)
            {
                timeSinceSwap += Time.deltaTime;
                if(timeSinceSwap > popupSwapTime)
                {
                    SpawnPopup();
                }
            }
        }

        /// <summary>
        /// Gets the JSON data for the marketing.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private bool UpdateMarketingData(MessageCenterMessage message)
        {
            // The result arrives in OnGetObjectResult, and the cached copy is loaded only after
            // that, so both sources are known when they are compared.
            s3Manager.GetObjectDirect(Bucket, BucketKey, OnGetObjectResult);
            return true;
        }

        private void OnGetObjectResult(byte[] marketingBytes)
        {
            // A failed or empty download counts as no remote data, which leaves the cached copy as
            // the only source.
            if (marketingBytes == null || marketingBytes.Length == 0)
            {
                marketingData = null;
                LoadCachedMarketingData();
                return;
            }

            marketingData = MarketingData.FromBytes(marketingBytes);
            LoadCachedMarketingData();
        }

        /// <summary>
        /// When neither source is present, nothing changes. Remote data that differs from the cache
        /// clears the closed flag, overwrites the cache and is shown. Remote data equal to the
        /// cache is shown only if the user has not closed the popup. With no remote data, the
        /// cached copy is used under the same condition.
        /// </summary>
        private void CompareDataSources()
        {
            if (marketingData == null && cachedData == null)
                return;

            if (marketingData != null)
            {
                bool same = marketingData.Compare(cachedData);

                if(!same)
                {
                    ClearPopupClosedKey();
                    CacheMarketingData();
                }
                else if(!UserAllowedPopup && same)
                {
                    marketingPopup.gameObject.SetActive(false);
                    return;
                }
            }
            else
            {
                if(!UserAllowedPopup)
                {
                    marketingPopup.gameObject.SetActive(false);
                    return;
                }
                    
                marketingData = cachedData;
            }

            SpawnPopup();
        }

        private bool SpawnPopup()
        {
            // When there is no data, or the data reports no content, the popup is cleared and
            // hidden entirely.
            if (marketingData == null || !marketingData.hasData)
            {
                marketingPopup.ClearPopup();
                marketingPopup.gameObject.SetActive(false);
                return false;
            }

            // Wraps to the start once the previous pass ran off the end.
            if (nextDataIndex >= marketingData.dataParts.Count)
                nextDataIndex = 0;

            MarketingData.MarketingDataPart nextData = null;
            // The scan does not wrap. If no valid entry remains after nextDataIndex, nothing new
            // is shown and the index ends at Count, so the next call restarts at 0. Example: 3
            // entries, index 1, entry 1 invalid, entry 2 valid: entry 2 is shown and the index
            // becomes 3.
            for(int i = nextDataIndex; i < marketingData.dataParts.Count; ++i)
            {
                if(marketingData.dataParts[i].IsValidToDisplay())
                {
                    nextData = marketingData.dataParts[i];
                    nextDataIndex = i + 1;
                    break;
                }

                nextDataIndex = i + 1;
            }

            if(nextData != null)
            {
                // Cultures not listed fall through to English. If the entry lacks the current
                // language, the popup is not updated and keeps its previous text, but the timer
                // below still resets.
                switch (Localize.Strings.CurrentCulture)
                {
                    default:
                    case Localize.Strings.Culture.CULTURE_EN_US:
                        if (nextData.SupportsLanguage("English"))
                            marketingPopup.SpawnPopup(nextData.GetDisplayData("English"));
                        break;

                    case Localize.Strings.Culture.CULTURE_DE_DE:
                        if (nextData.SupportsLanguage("German"))
                            marketingPopup.SpawnPopup(nextData.GetDisplayData("German"));
                        break;

                    case Localize.Strings.Culture.CULTURE_FR_FR:
                        if (nextData.SupportsLanguage("French"))
                            marketingPopup.SpawnPopup(nextData.GetDisplayData("French"));
                        break;

                    case Localize.Strings.Culture.CULTURE_RU_RU:
                        if (nextData.SupportsLanguage("Russian"))
                            marketingPopup.SpawnPopup(nextData.GetDisplayData("Russian"));
                        break;
                }
            }

            timeSinceSwap = 0f;
            return true;
        }

        /// <summary>
        /// Restarts from the first entry so that the popup at once shows text in the new language.
        /// </summary>
        public void OnLanguageChanged(MessageCenterMessage message)
        {
            nextDataIndex = 0;
            SpawnPopup();
        }

        #region Saving/Loading Marketing Data
        /// <summary>
        /// Without a cache file, remote data is still compared, and so gets cached. With neither
        /// source, the popup is hidden.
        /// </summary>
        private void LoadCachedMarketingData()
        {
            if (!saveManager.FileExists(MarketingCacheName))
            {
                Debug.Log("There is no previously saved Marketing data available");
                if (marketingData != null)
                    CompareDataSources();
                else
                    marketingPopup.gameObject.SetActive(false);
                return;
            }

            // Loading is asynchronous, and both callbacks continue to CompareDataSources.
            saveManager.LoadBytes(MarketingCacheName, new Action<byte[]>(this.OnLoadSuccess), new Action<string>(this.OnLoadFail));
            return;
        }

        private void OnLoadSuccess(byte[] loadedBytes)
        {
            cachedData = MarketingData.FromBytes(loadedBytes);
            CompareDataSources();
        }

        private void OnLoadFail(string error)
        {
            // cachedData keeps its previous value here, so the comparison runs against that and
            // the remote data.
            if (marketingPopup != null && marketingPopup.IsActive)
                marketingPopup.ClearPopup();

            Debug.LogError(string.Format("Failed to load cached marketing data with error: {0}", error));
            CompareDataSources();
        }

        /// <summary>
        /// Stores the current remote data as UTF-8 JSON so that a later run can tell whether the
        /// remote copy changed.
        /// </summary>
        private void CacheMarketingData()
        {
            byte[] data = Encoding.UTF8.GetBytes(marketingData.ToJSON());
            saveManager.SaveBytes(data, MarketingCacheName, new Action(this.OnCacheSuccess), new Action<string>(this.OnCacheFailed));
        }

        private void OnCacheSuccess()
        {
            Debug.Log("Successfully cached marketing data to drive");
        }

        private void OnCacheFailed(string error)
        {
            Debug.LogError(string.Format("Failed to cache marketing data with error: {0}", error));
        }
        #endregion

        #region Disable/Enable Marketing Display
        /// <summary>
        /// Static so that the popup's Close button can record the close. Writing 0 makes
        /// UserAllowedPopup false until new remote data deletes the key.
        /// </summary>
        public static void UpdatePopupClosed()
        {
            PlayerPrefs.SetInt(kPopupClosed, 0);
        }

        private void ClearPopupClosedKey()
        {
            PlayerPrefs.DeleteKey(kPopupClosed);
        }

        /// <summary>
        /// A missing key reads as 1, so the popup is allowed until the user closes it.
        /// </summary>
        private bool UserAllowedPopup { get { return PlayerPrefs.GetInt(kPopupClosed, 1) == 1; } }
        #endregion
    }
}
