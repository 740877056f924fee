/*
 * Keeps a cached list of reject entries, loaded first from a bundled text resource and, if that
 * yields nothing, from an S3 object. Each source is split into lines, empty lines are dropped, and
 * the lines are trimmed and de-duplicated. The S3 load delivers its data through a callback that
 * replaces the cached array. The SaveRejectList getter loads on first use, and ClearRejectList
 * forces a reload on the next read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ZENVORIA;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BattleTech.Save.SaveGameStructure
{
    public sealed class SaveRejectListManager
    {
        /// <summary>
        /// Created during type initialization, which also reads the S3Manager field below, so the
        /// game instance must exist before this class is first used.
        /// </summary>
        public static readonly SaveRejectListManager Instance = new SaveRejectListManager();

        private const string RejectListFileName = "SaveRejectList";

        private const string S3Bucket = "battletechgame.saves";
        private const string S3RejectListKey = "SaveRejectListLatest.txt";

        /// <summary>
        /// \n is tried before \r\n, so "a\r\nb" splits at \r and then at \n into "a", "", "b"; the
        /// empty entry is dropped by the filter that follows each split.
        /// </summary>
        private const string RegexNewline = @"\n|\r|\r\n";

        private readonly S3Manager _s3Manager = LazySingletonBehavior<UnityGameInstance>.Instance.Game.S3Manager;

        private string[] _saveRejectList;

        /// <summary>
        /// A null cache triggers a load. If neither source has set the array when UpdateRejectList
        /// returns, an empty array is cached and no further loads happen, though a later S3
        /// callback still replaces it.
        /// </summary>
        public string[] SaveRejectList
        {
            get
            {
                if (_saveRejectList == null)
                {
                    UpdateRejectList();
                }

                return _saveRejectList ?? (_saveRejectList = new string[0]);
            }
        }

        private SaveRejectListManager()
        { }

        /// <summary>
        /// Only drops the cache, so the next read of SaveRejectList loads the list again.
        /// </summary>
        public void ClearRejectList()
        {
            _saveRejectList = null;

            if (DebugBridge.TestToolsEnabled)
            {
                Debug.Log($"Successfully Cleared Save Reject List From Memory");
            }
        }

        /// <summary>
        /// S3 is asked only when the file leaves the cache null or empty, so a non-empty bundled
        /// list takes priority over S3.
        /// </summary>
        public void UpdateRejectList()
        {
            LoadRejectListFromFile();
            if (_saveRejectList == null || _saveRejectList.Length == 0)
            {
                LoadRejectListFromS3();
            }
        }

        /// <summary>
        /// Any failure, including the missing-resource exception thrown here, is caught and leaves
        /// the cache unchanged; the error is logged only when test tools are enabled.
        /// </summary>
        private void LoadRejectListFromFile()
        {
            try
            {
                var textAsset = Resources.Load(RejectListFileName) as TextAsset;
                if (textAsset == null)
                {
                    throw new FileNotFoundException($"Unable to find reject list file", RejectListFileName);
                }

                _saveRejectList = Regex.Split(textAsset.text, RegexNewline).Where(x => !string.IsNullOrEmpty(x)).Select(x => x.Trim()).Distinct().ToArray();

                if (DebugBridge.TestToolsEnabled)
                {
                    Debug.Log($"Successfully Loaded Save Reject List From Disk");
                }
            }
            catch
            {
                if (DebugBridge.TestToolsEnabled)
                {
                    Debug.LogError($"ERROR Loading Save Reject List From Disk");
                }
            }
        }

        /// <summary>
        /// Only exceptions thrown while making the request are caught here; the result arrives
        /// later through OnReceivedObject.
        /// </summary>
        private void LoadRejectListFromS3()
        {
            try
            {
                _s3Manager.GetObjectDirect(S3Bucket, S3RejectListKey, OnReceivedObject);
            }
            catch
            {
                if (DebugBridge.TestToolsEnabled)
                {
                    Debug.LogError($"ERROR Loading Save Reject List From S3");
                }
            }
        }

        /// <summary>
        /// Null or empty data keeps the current cache. Otherwise the data is decoded as UTF-8 and
        /// split, filtered, trimmed and de-duplicated in the same way as the file.
        /// </summary>
        private void OnReceivedObject(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                if (DebugBridge.TestToolsEnabled)
                {
                    Debug.LogWarning($"Empty Save Reject Data Found in S3");
                }
                return;
            }

            _saveRejectList = Regex.Split(Encoding.UTF8.GetString(bytes), RegexNewline).Where(x => !string.IsNullOrEmpty(x)).Select(x => x.Trim()).Distinct().ToArray();
            if (DebugBridge.TestToolsEnabled)
            {
                Debug.Log($"Successfully Loaded Save Reject List From S3");
            }
        }
    }
}
