/*
 * Pairs a cast member emote with a portrait image path stored relative to the streaming assets
 * folder, and loads that image as a Sprite. When the file is absent, it falls back to a fixed
 * missing-portrait image. SetAssetPath turns absolute paths under that folder into relative ones
 * before storing them. The emote and path are the only state written to JSON and to the binary
 * stream; the deletion flag and temporary sprite live only in memory.
 */
using fastJSON;
using ZENVORIA.Util;
using System;
using System.IO;
using UnityEngine;
using static Utilities;

namespace BattleTech
{
    public class EmotePortrait : IJsonTemplated, ISaveable
    {
        [JsonIgnore]
        public static readonly string relativeMissingPortraitPath = "sprites/missingPortrait.png";

        public CastMemberEmote emote = CastMemberEmote.INVALID_UNSET;
        
        // identifies the file that contains the portrait, relative to Application.streamingAssetsPath
        public string portraitAssetPath = string.Empty;
        
        [JsonIgnore]
        public bool markForDeletion = false;

        [JsonIgnore]
        public Sprite tempPortrait = null;

        private static char[] pathSlashChars = new char[] { '/' };
        /// <summary>
        /// When path starts with SpriteBasePath, every occurrence of that base is removed and
        /// leading slashes are trimmed. For example, base "/g/Assets" and path
        /// "/g/Assets/sprites/a.png" become "sprites/a.png". Any other path is stored unchanged.
        /// </summary>
        public void SetAssetPath(string path)
        {
            if (path.StartsWith(SpriteBasePath))
            {
                this.portraitAssetPath = path.Replace(EmotePortrait.SpriteBasePath, string.Empty).TrimStart(pathSlashChars);
            }
            else
            {
                this.portraitAssetPath = path;
            }
        }
        public EmotePortrait()
        {
            this.emote = CastMemberEmote.INVALID_UNSET;
            this.portraitAssetPath = string.Empty;
        }
        public EmotePortrait(CastMemberEmote emote)
        {
            this.emote = emote;
            this.portraitAssetPath = string.Empty;
        }

        public static string SpriteBasePath => UnityEngine.Application.streamingAssetsPath;

        /// <summary>
        /// Checks the joined path on disk and loads it; otherwise it loads the missing-portrait
        /// image under the same base. allowBadPortraits does not change which file is used.
        /// </summary>
        public Sprite LoadPortrait(bool allowBadPortraits)
        {
            Sprite sprite = null;
            
            // allow NULL and EMPTY to both search for the missing PortraitAsset
            string imagePath = PathUtils.AppendPath(SpriteBasePath, this.portraitAssetPath, false);
            
            if (File.Exists(imagePath)) 
            {
                sprite = ImageUtils.LoadSprite(imagePath);
            }
            else 
            {
                sprite = ImageUtils.LoadSprite(PathUtils.AppendPath(SpriteBasePath, relativeMissingPortraitPath, false));
            }

            return sprite;
        }

        #region IJsonTemplated

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON(new EmotePortrait());
        }
        #endregion

        #region ISaveable
        public bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// Measures the current path string, so the result is valid only while portraitAssetPath
        /// matches what Save will write.
        /// </summary>
        public Int32 Size()
        {
            return 0
                + ZENVORIA.Util.Serialization.StorageSpaceEnum<CastMemberEmote>(this.emote)
                + ZENVORIA.Util.Serialization.StorageSpaceString(this.portraitAssetPath);
        }

        /// <summary>
        /// Writes the emote, then the path; Load reads them back in the same order.
        /// </summary>
        public void Save(SerializationStream stream)
        {
            stream.PutEnum<CastMemberEmote>(this.emote);
            stream.PutString(this.portraitAssetPath);
        }

        public void Load(SerializationStream stream)
        {
            this.emote = stream.GetEnum<CastMemberEmote>();
            this.portraitAssetPath = stream.GetString();
        }

        public void LoadComplete()
        {
        }
        #endregion
    }

}
