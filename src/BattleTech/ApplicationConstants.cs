/*
 * Holds application-wide URLs, default map and mood names, and prewarm requests, all filled from a
 * JSON resource rather than set in code. LoadFromDataManager queues a load of the resource with id
 * "ApplicationConstants". When the data manager delivers it, OnDataLoaded fills this instance
 * through FromJSON and then hands the PrewarmRequests just read back to the data manager. Loaded
 * stays false until FromJSON has run. ProcessURL adapts a stored URL to the running platform.
 */
using BattleTech.Data;
using fastJSON;
using ZENVORIA.Util;
using System;
using UnityEngine;

namespace BattleTech
{
    public class ApplicationConstants : IJsonTemplated
    {
        [JsonIgnore]
        private DataManager dataManager;
        [JsonIgnore]
        public bool Loaded { get; private set; }
        public string HelpURL { get; private set; }
        public string SurveyURL { get; private set; }
        public string PlayerManualURL { get; private set; }
		public string EULA_URL { get; private set; }
        public string PrivacyURL { get; private set; }
        public string SupportURL { get; private set; }
        public string HBSURL { get; private set; }
        public string ParadoxURL { get; private set; }
        public string FacebookURL { get; private set; }
        public string TwitterURL { get; private set; }
        public string ForumURL { get; private set; }
        public string BTWebsiteURL { get; private set; }
        public string ParadoxForgotPasswordURL { get; private set; }
        public string SteamSeasonPassURL { get; private set; }
        public string GOGSeasonPassURL { get; private set; }
        public string ParadoxSeasonPassURL { get; private set; }

        public string DefaultMultiplayerMapName { get; private set; }
        public string DefaultMultiplayerMoodName { get; private set; }

        public string DefaultSinglePlayerMapName { get; private set; }
        public string DefaultSinglePlayerMoodName { get; private set; }

        public PrewarmRequest[] PrewarmRequests { get; private set; }

        /// <summary>
        /// ProcessURL replaces this token with Unity's streaming assets folder path, so a URL in
        /// the JSON can point at a file bundled with the game.
        /// </summary>
        private static readonly string INSERT_STREAMING_ASSETS_PATH_KEY = "{STREAMING_ASSETS_PATH}";

        public ApplicationConstants()
        {
            this.Loaded = false;
        }

        public string ProcessURL(string url)
        {
            // Null or empty input falls back to a fixed default site; otherwise every occurrence
            // of the token is replaced, e.g. "{STREAMING_ASSETS_PATH}/manual.pdf" becomes the
            // streaming assets path followed by "/manual.pdf".
            string newUrl = string.IsNullOrEmpty(url) ? "http://www.studio.example"
                : url.Contains(INSERT_STREAMING_ASSETS_PATH_KEY) ? url.Replace(INSERT_STREAMING_ASSETS_PATH_KEY, Application.streamingAssetsPath) : url;
            

            // On the macOS player spaces are percent-encoded after token substitution, so spaces
            // inside the inserted streaming assets path are encoded too.
            if (Application.platform == RuntimePlatform.OSXPlayer)
            {
                newUrl = newUrl.Replace(" ", "%20");
            }

            return newUrl;
        }
        public void LoadFromDataManager(MessageCenter messageCenter, DataManager dataManager)
        {
            this.dataManager = dataManager;

            LoadRequest loadRequests = dataManager.CreateLoadRequest();

            // The callback receives the resource id and its raw JSON text.
            loadRequests.AddLoadRequest<string>(BattleTechResourceType.ApplicationConstants, "ApplicationConstants", this.OnDataLoaded);             

            loadRequests.ProcessRequests(10);
        }

        private void OnDataLoaded(string id, string json)
        {
            // Deserializes into this existing instance, filling the private setters in place. This
            // must come before forwarding PrewarmRequests; in the other order the array would
            // still be null or left over from before.
            this.FromJSON(json);
            this.dataManager.ProcessPrewarmRequests(this.PrewarmRequests);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<ApplicationConstants>(this, json);
            this.Loaded = true;
        }

        public string GenerateJSONTemplate()
        {
            // The template is the JSON of a fresh instance, so every serialized property appears
            // at its default value and the JsonIgnore members are left out.
            return JSONSerializationUtility.ToJSON<ApplicationConstants>(new ApplicationConstants());
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<ApplicationConstants>(this);
        }
    }
}
