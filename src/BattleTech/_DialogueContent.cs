/*
 * Defines a single line of dialogue (DialogueContent) and an ordered sequence of such lines
 * (ConversationContent). Each line holds its text, colour, speaker cast def ID, emote, audio and
 * camera settings. A conversation's ContractInitialize goes through its lines in order: each line
 * swaps a team-leader placeholder ID for the contract's actual team leader, fetches the cast def
 * from the combat data manager and preloads its sprites into a cache shared by all lines. Binary
 * Save/Load keep only the text, colour, cast def ID and audio text of each line. Conversations
 * also validate their lines, request cast defs after a save load, compare by content and can take
 * another conversation's lines in front of their own.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using BattleTech.Serialization;
using UnityEngine;
using BattleTech.Framework;
using BattleTech.Data;
using UnityEngine.Serialization;
using fastJSON;
using ZENVORIA;
using ZENVORIA.Extensions;
using ZENVORIA.Text;
using ZENVORIA.Util;
using BattleTech.Save;
using BattleTech.Save.Test;

namespace BattleTech
{
    /// <summary>
    /// The cast def, combat state and sprite cache are set only at run time by ContractInitialize
    /// and are never written by Save.
    /// </summary>
    [Serializable]
    [SerializableContract("DialogueContent")]
    public class DialogueContent : ISaveable, IJsonTemplated
    {
        [NonSerialized, JsonIgnore]
        private static readonly ZENVORIA.Logging.ILog logger = ZENVORIA.Logging.Logger.GetLogger("EncounterLogic");

        [TextArea(3, 3)]
        [SerializableMember(SerializationTarget.All)]
        public string words = "";

        [SerializableMember(SerializationTarget.All)]
        public Color wordsColor = Color.white;

        /// <summary>
        /// Can hold a team-leader placeholder or the explicit none ID until ContractInitialize
        /// resolves it; ApplyCastDef overwrites this field in place.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public string selectedCastDefId = string.Empty;

        /// <summary>
        /// Chooses which of the cast def's emote portraits PortraitImage and GetPortraitSprite use.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public CastMemberEmote emote = CastMemberEmote.Default;

        [SerializableMember(SerializationTarget.All)]
        public AudioSwitch_dialog_origin_type dialogueOrigin = AudioSwitch_dialog_origin_type.pilot;

        private string audioName = null;

        /// <summary>
        /// Compared in Equals but neither counted by Size nor written by Save.
        /// </summary>
        [SerializableMember(SerializationTarget.All), HideInInspector]
        public int audioEventEntryIndex = 0;

        /// <summary>
        /// Both the literal NONE and an empty string mean no audio event, as HasAudioEvent checks.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        [HideInInspector]
        public string audioEventEntryText = "NONE";

        /// <summary>
        /// Equals compares only its GUID, and Validate checks that GUID against the encounter
        /// object dictionary.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public EncounterObjectRef cameraFocus = new EncounterObjectRef();

        [HideInInspector]
        public int conversationIdx = 0;

        private CombatGameState combat;

        /// <summary>
        /// Camera distance and height take part in Equals but are not written by Save, so a binary
        /// round trip returns them to their defaults.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public DialogCameraDistance cameraDistance;

        [SerializableMember(SerializationTarget.All)]
        public DialogCameraHeight cameraHeight;

        /// <summary>
        /// A negative value means the fog-of-war default radius, as GetRevealRadius shows; the -1
        /// default selects that.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public float revealRadius = -1f;

        /// <summary>
        /// Static and shared by every line. Each successful cast def lookup in ContractInitialize
        /// clears it and refills it through that cast def's LoadSpriteCache, so it only holds the
        /// last resolved speaker's sprites.
        /// </summary>
        private static Dictionary<string, Sprite> dialogueSpriteCache = new Dictionary<string, Sprite>();

        public string actorGuid = null;

        /// <summary>
        /// Null until ContractInitialize finds the cast def, and set back to null for the none ID.
        /// </summary>
        private CastDef castDef;


        #region Accessors

        public bool HasAudioEvent()
        {
            return !string.IsNullOrEmpty(audioEventEntryText) && audioEventEntryText != "NONE";
        }

        public bool IsAudioEventCreated => false;


        public CastDef CastDef
        {
            get
            {
                return this.castDef;
            }
        }

        public float GetRevealRadius()
        {
            // For example, a radius of 0 is used as 0, while -1 falls back to
            // FogOfWarRevealatron.defaultRadiusMeters.
            return revealRadius >= 0 ? revealRadius : FogOfWarRevealatron.defaultRadiusMeters;
        }

        /// <summary>
        /// Empty when no cast def was resolved, so the line can be shown without a speaker.
        /// </summary>
        public string SpeakerName
        {
            get
            {
                if (this.castDef != null)
                {
                    return this.castDef.DisplayName();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Asset path of the portrait for the current emote, or empty when no cast def was
        /// resolved.
        /// </summary>
        public string PortraitImage
        {
            get
            {
                if (this.castDef != null)
                {
                    return this.castDef.GetEmotePortait(this.emote).portraitAssetPath;
                }

                return string.Empty;
            }
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Counts five characters as one word at 0.75 seconds per word: 40 characters give 8 words
        /// and 6 seconds. Empty words give 0.
        /// </summary>
        public float GetDialogueTime()
        {
            return (this.words.Length / 5.0f) * GetSecondsPerWord();
        }

        #endregion

        private float GetSecondsPerWord()
        {
            return 0.75f;
        }

        #region Constructors

        public DialogueContent()
        {

        }

        public DialogueContent(string words, Color wordsColor, string selectedCastDefId, string audioEventEntryText,
            string cameraFocusGuid, DialogCameraDistance cameraDistance, DialogCameraHeight cameraHeight, float revealRadius)
        {
            this.words = words;
            this.wordsColor = wordsColor;
            this.selectedCastDefId = selectedCastDefId;
            this.audioEventEntryText = audioEventEntryText;
            this.cameraFocus.EncounterObjectGuid = cameraFocusGuid;
            this.cameraDistance = cameraDistance;
            this.cameraHeight = cameraHeight;
            this.revealRadius = revealRadius;
        }

        /// <summary>
        /// The override's audioName goes into audioEventEntryText; emote and dialogueOrigin keep
        /// their field defaults.
        /// </summary>
        public DialogueContent(DialogueContentOverride dco) : this(dco.words, dco.wordsColor, dco.selectedCastDefId,
            dco.audioName, dco.cameraFocusGuid, dco.cameraDistance, dco.cameraHeight, dco.revealRadius)
        {

        }

        #endregion

        /// <summary>
        /// Replaces a team-leader placeholder with the leader cast def ID of the matching team
        /// object in the contract's game context; any other ID is left untouched. Because the field
        /// itself is overwritten, a second call finds no placeholder and changes nothing.
        /// </summary>
        private void ApplyCastDef(Contract contract)
        {
            if (selectedCastDefId == BattleTech.CastDef.castDef_TeamLeader_Employer)
            {
                TeamOverride teamEmployer = contract.GameContext.GetObject(GameContextObjectTagEnum.TeamEmployer) as TeamOverride;
                selectedCastDefId = teamEmployer.teamLeaderCastDefId;
            }
            else if (selectedCastDefId == BattleTech.CastDef.castDef_TeamLeader_EmployersAlly)
            {
                TeamOverride teamEmployersAlly = contract.GameContext.GetObject(GameContextObjectTagEnum.TeamEmployersAlly) as TeamOverride;
                selectedCastDefId = teamEmployersAlly.teamLeaderCastDefId;
            }
            else if (selectedCastDefId == BattleTech.CastDef.castDef_TeamLeader_Target)
            {
                TeamOverride teamTarget = contract.GameContext.GetObject(GameContextObjectTagEnum.TeamTarget) as TeamOverride;
                selectedCastDefId = teamTarget.teamLeaderCastDefId;
            }
            else if (selectedCastDefId == BattleTech.CastDef.castDef_TeamLeader_TargetsAlly)
            {
                TeamOverride teamTargetsAlly = contract.GameContext.GetObject(GameContextObjectTagEnum.TeamTargetsAlly) as TeamOverride;
                selectedCastDefId = teamTargetsAlly.teamLeaderCastDefId;
            }
            else if (selectedCastDefId == BattleTech.CastDef.castDef_TeamLeader_Neutral)
            {
                TeamOverride teamNuetral = contract.GameContext.GetObject(GameContextObjectTagEnum.TeamNeutralToAll) as TeamOverride;
                selectedCastDefId = teamNuetral.teamLeaderCastDefId;
            }
            else if (selectedCastDefId == BattleTech.CastDef.castDef_TeamLeader_Hostile)
            {
                TeamOverride teamHostile = contract.GameContext.GetObject(GameContextObjectTagEnum.TeamHostileToAll) as TeamOverride;
                selectedCastDefId = teamHostile.teamLeaderCastDefId;
            }
        }

        #region Loading

        public void ContractInitialize(CombatGameState combat)
        {
            this.combat = combat;

            // The placeholder must be replaced before the checks below so that the lookup uses the
            // real cast def ID.
            ApplyCastDef(combat.ActiveContract);

            // An empty ID only logs and returns, leaving castDef as it was.
            if (string.IsNullOrEmpty(this.selectedCastDefId))
            {
                Debug.LogError(string.Format(
                    "Null or empty cast def id for Dialogue with this content [{0}]. We'll be showing this dialogue without a cast member.",
                    this.words));
                return;
            }

            // The explicit none ID clears the speaker without logging anything.
            if (this.selectedCastDefId == CastDef.castDef_None)
            {
                this.castDef = null;
                return;
            }

            // Only a cast def that exists replaces the shared sprite cache; a missing ID logs an
            // error and leaves castDef and the cache unchanged.
            if (this.combat.DataManager.CastDefs.Exists(this.selectedCastDefId))
            {
                dialogueSpriteCache.Clear();
                this.castDef = this.combat.DataManager.CastDefs.Get(this.selectedCastDefId);

                this.castDef.LoadSpriteCache(dialogueSpriteCache);
            }
            else
            {
                logger.LogError(string.Format("selectedCastDefId [{0}] doesn't exist in the datamanager.", this.selectedCastDefId));
            }
        }

        

        /// <summary>
        /// ConversationContent.EncounterResume calls this once per line; it queues the cast def as
        /// a blind load, and an empty ID requests nothing.
        /// </summary>
        public void RequestResources_OnSaveLoad(LoadRequest loadRequest)
        {
            if (string.IsNullOrEmpty(this.selectedCastDefId))
            {
                return;
            }

            loadRequest.AddBlindLoadRequest(BattleTechResourceType.CastDef, this.selectedCastDefId, false);
        }


        #endregion

        #region Debug

        /// <summary>
        /// Adds one entry per problem: a camera focus GUID not found in the encounter dictionary,
        /// empty words, or a cast def ID still equal to INVALID_UNSET.
        /// </summary>
        public List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            List<EncounterObjectValidationEntry> retval = new List<EncounterObjectValidationEntry>();

            this.cameraFocus.Validate(encounterObjectDict, containingObject, containingObjectName, "DialogueContent.CameraFocus");

            if (this.cameraFocus.HasGuid && !encounterObjectDict.ContainsKey(this.cameraFocus.EncounterObjectGuid))
            {
                EncounterObjectValidationEntry error =
                    EncounterObjectValidationEntry.GenericGameLogicError(containingObject, containingObjectName,
                        " DialogueContent.Dialogue Camera Focus - FocusGuid:[" + cameraFocus.EncounterObjectGuid +
                        "] You can only focus on objects that are directly part of the encounter layer. (no non targetable buildings).");
                retval.Add(error);
            }

            if (string.IsNullOrEmpty(this.words))
            {
                EncounterObjectValidationEntry error =
                    EncounterObjectValidationEntry.MissingRequiredField(
                        containingObject, containingObjectName, "DialogueContent.words");
                retval.Add(error);
            }

            if (this.selectedCastDefId == EncounterObjectValidationEntry.INVALID_UNSET)
            {
                EncounterObjectValidationEntry error =
                    EncounterObjectValidationEntry.CanNotBeInvalidUnset(
                    containingObject, containingObjectName,
                    "DialogueContent.CastDef");
                retval.Add(error);
            }

            return retval;
        }

        #endregion


        #region ISaveable Implementation

        /// <summary>
        /// Has to mirror Save: words, four colour floats, cast def ID and audio text. Fields that
        /// Save does not write are not counted.
        /// </summary>
        public virtual int Size()
        {
            return 0 +
                ZENVORIA.Util.Serialization.StorageSpaceString(this.words) +
                ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + // color
                ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + // color
                ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + // color
                ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + // alpha
                ZENVORIA.Util.Serialization.StorageSpaceString(this.selectedCastDefId) +
                ZENVORIA.Util.Serialization.StorageSpaceString(this.audioEventEntryText);
        }

        public virtual bool ShouldSave()
        {
            return true;
        }

        public virtual void Save(SerializationStream stream)
        {
            stream.PutString(this.words);
            stream.PutFloat(this.wordsColor.r);
            stream.PutFloat(this.wordsColor.g);
            stream.PutFloat(this.wordsColor.b);
            stream.PutFloat(this.wordsColor.a); // unity puts alpha at the end who knows why
            stream.PutString(this.selectedCastDefId);
            stream.PutString(this.audioEventEntryText);
        }

        /// <summary>
        /// Reads in exactly the order Save writes. Fields that Save omits (emote, camera, reveal
        /// radius, index) keep their current values, which are the field defaults for an instance
        /// created by ConversationContent.Load.
        /// </summary>
        public virtual void Load(SerializationStream stream)
        {
            this.words = stream.GetString();

            float r = stream.GetFloat();
            float g = stream.GetFloat();
            float b = stream.GetFloat();
            float a = stream.GetFloat(); // unity puts alpha at the end who knows why
            this.wordsColor = new Color(r, g, b, a);

            this.selectedCastDefId = stream.GetString();
            this.audioEventEntryText = stream.GetString();
        }
        #endregion


        /// <summary>
        /// Takes the emote's portrait from the shared cache when ContractInitialize preloaded it,
        /// otherwise loads it directly. Returns null when no cast def was resolved.
        /// </summary>
        public Sprite GetPortraitSprite()
        {
            Sprite dialoguePortrait = null;

            if (this.castDef != null)
            {
                EmotePortrait emotePortrait = this.castDef.GetEmotePortait(this.emote);

                if (dialogueSpriteCache.ContainsKey(emotePortrait.portraitAssetPath))
                {
                    dialoguePortrait = dialogueSpriteCache[emotePortrait.portraitAssetPath];
                }
                else
                {
                    dialoguePortrait = emotePortrait.LoadPortrait(false);
                }
            }
            return dialoguePortrait;
        }

        public virtual void LoadComplete()
        {
        
        }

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
            return JSONSerializationUtility.ToJSON<DialogueContent>(new DialogueContent());
        }
        
        public override string ToString()
        {
            return $"Dialogue: {this.selectedCastDefId}: {this.words} audio[{this.audioEventEntryText}]";
        }


        /// <summary>
        /// Compares every serialized field, comparing the camera focus by GUID only; castDef,
        /// combat, actorGuid and conversationIdx are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            DialogueContent other = obj as DialogueContent;
            if (other == null)
            {
                return false;
            }

            if (this.words != other.words)
            {
                return false;
            }

            if (this.wordsColor != other.wordsColor)
            {
                return false;
            }

            if (this.selectedCastDefId != other.selectedCastDefId)
            {
                return false;
            }

            if (this.emote != other.emote)
            {
                return false;
            }

            if (this.dialogueOrigin != other.dialogueOrigin)
            {
                return false;
            }

            if (this.audioEventEntryIndex != other.audioEventEntryIndex)
            {
                return false;
            }

            if (this.audioEventEntryText != other.audioEventEntryText)
            {
                return false;
            }

            if (this.cameraFocus.EncounterObjectGuid != other.cameraFocus.EncounterObjectGuid)
            {
                return false;
            }

            if (this.cameraDistance != other.cameraDistance)
            {
                return false;
            }

            if (this.cameraHeight != other.cameraHeight)
            {
                return false;
            }

            if (this.revealRadius != other.revealRadius)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// An identifier plus an ordered array of lines; a dialog bucket matches a conversation to its
    /// IDs by this identifier.
    /// </summary>
    [Serializable]
    [SerializableContract("ConversationContent")]
    public class ConversationContent : ISaveable, IJsonTemplated
    {
        /// <summary>
        /// The constructors and FromJSON keep this non-null; Load replaces it with newly created
        /// lines.
        /// </summary>
        [SerializableMember(SerializationTarget.All), ArraySerializationOptions(ArraySerializationOptions.None)]
        public DialogueContent[] contents;

        private CombatGameState combat;

        [SerializableMember(SerializationTarget.All)]
        public string identifier = "";

        #region Constructors

        /// <summary>
        /// contents has no initializer, so this constructor always starts with an empty array.
        /// </summary>
        public ConversationContent()
        {
            this.identifier = "Conversation " + TextRandomizer.GetRandomMilName();

            if (this.contents == null)
            {
                this.contents = new DialogueContent[0];
            }
        }

        /// <summary>
        /// The caller's array is stored as it is; a null array becomes an empty one.
        /// </summary>
        public ConversationContent(string identifier, DialogueContent[] contents)
        {
            this.identifier = identifier;
            this.contents = contents;

            if (string.IsNullOrEmpty(identifier))
            {
                this.identifier = "Conversation " + TextRandomizer.GetRandomMilName();
            }

            if (contents == null)
            {
                this.contents = new DialogueContent[0];
            }
        }

        #endregion

        #region Loading

        /// <summary>
        /// Lines are initialized in array order. Each one that finds its cast def refills the
        /// shared sprite cache, so afterwards the cache holds the last such line's sprites.
        /// </summary>
        public void ContractInitialize(CombatGameState combat)
        {
            this.combat = combat;

            foreach (DialogueContent dialogueContent in contents)
            {
                dialogueContent.ContractInitialize(this.combat);
            }
        }

        #endregion

        /// <summary>
        /// Equal when the identifiers match and either both arrays are null or they have the same
        /// length with pairwise-equal lines in the same order.
        /// </summary>
        public override bool Equals(object obj)
        {
            ConversationContent other = obj as ConversationContent;
            if (other == null)
            {
                return false;
            }

            if (this.identifier != other.identifier)
            {
                return false;
            }

            if (this.contents == null && other.contents != null)
            {
                return false;
            }

            if (this.contents != null && other.contents == null)
            {
                return false;
            }

            if (this.contents != null && other.contents != null)
            {
                if (this.contents.Length != other.contents.Length)
                {
                    return false;
                }

                for (int i = 0; i < this.contents.Length; i++)
                {
                    if (!this.contents[i].Equals(other.contents[i]))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #region ISaveable Implementation


        public bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// Identifier, one int for the count, then each line's own Size, matching the layout Save
        /// writes.
        /// </summary>
        public virtual int Size()
        {
            int size = 0;

            size += ZENVORIA.Util.Serialization.StorageSpaceString(this.identifier);
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT; // contents.Length

            for (int i = 0; i < this.contents.Length; i++)
            {
                size += this.contents[i].Size();
            }

            return size;
        }

        public virtual void Save(SerializationStream stream)
        {
            stream.PutString(this.identifier);
            stream.PutInt(this.contents.Length);

            for (int i = 0; i < this.contents.Length; i++)
            {
                this.contents[i].Save(stream);
            }

        }

        /// <summary>
        /// Reads the count, then creates one DialogueContent per entry, and each reads its own
        /// fields from the stream in turn.
        /// </summary>
        public virtual void Load(SerializationStream stream)
        {
            this.identifier = stream.GetString();

            int numContents = stream.GetInt();
            this.contents = new DialogueContent[numContents];
            for (int i = 0; i < numContents; i++)
            {
                DialogueContent content = new DialogueContent();
                content.Load(stream);
                this.contents[i] = content;
            }
        }
        #endregion

        public void LoadComplete()
        {

        }
        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public void FromJSON(string json)
        {
            // Starting from an empty array and restoring one if deserialization leaves it null
            // means contents is never null afterwards.
            this.contents = new DialogueContent[0];
            JSONSerializationUtility.FromJSON(this, json);
            if (this.contents == null)
            {
                this.contents = new DialogueContent[0];
            }
        }

        /// <summary>
        /// The template holds a single default line, so the JSON shows every line field.
        /// </summary>
        public string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<ConversationContent>(new ConversationContent("ConversationTemplate",
                new DialogueContent[] {new DialogueContent()}));
        }

        #region Debug

        /// <summary>
        /// Concatenates each line's validation entries in array order.
        /// </summary>
        internal IEnumerable<EncounterObjectValidationEntry> Validate(EncounterObjectGameLogic encounterObject,
            string containingObjectName, Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> test = new List<EncounterObjectValidationEntry>();
            for (int index = 0; index < this.contents.Length; index++)
            {
                test.AddRange(this.contents[index].Validate(encounterObjectDict, encounterObject, containingObjectName));
            }
            
            return test;
        }

        #endregion

        /// <summary>
        /// Asks each non-null line to queue its cast def after a save load; a null array requests
        /// nothing.
        /// </summary>
        public void EncounterResume(BattleTech.Data.LoadRequest loadRequest)
        {
            if (this.contents == null)
            {
                return;
            }
            for (int index = 0; index < this.contents.Length; index++)
            {
                DialogueContent mCurrentDialogueContent = this.contents[index];

                if (mCurrentDialogueContent != null)
                {
                    mCurrentDialogueContent.RequestResources_OnSaveLoad(loadRequest);
                }
            }
        }

        /// <summary>
        /// Puts the given conversation's lines in front of this one's: lines [x, y] inserted before
        /// [a] give [x, y, a]. A null argument keeps the order but still swaps in a new array. The
        /// inserted line objects are shared with the other conversation, not copied.
        /// </summary>
        internal void InsertBefore(ConversationContent conversationContent)
        {
            List<DialogueContent> insert = new List<DialogueContent>();
            if (conversationContent != null)
            {
                insert.AddRange(conversationContent.contents);
            }

            insert.AddRange(this.contents);
            this.contents = insert.ToArray();
        }
    }
}
