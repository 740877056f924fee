/*
 * Defines the message that asks for a line of dialogue to be shown. It carries the text and its
 * colour, the speaker name, a portrait image, an optional audio name, the seconds left to read,
 * and whether the line blocks other actions. It can be built from explicit values or copied from a
 * DialogueContent. Save writes every property after the base fields, splitting the colour into
 * four floats; Load reads them back in the same order, and Size counts the same items.
 */
using UnityEngine;

namespace BattleTech
{
    public class DisplayDialog : MessageCenterMessage
    {
        /// <summary>
        /// Whether or not this dialog should block all other player or ai actions until dismissed.
        /// </summary>
        public bool Async
        {
            get;
            private set;
        }

        /// <summary>
        /// How many seconds left to read.
        /// </summary>
        public float TimeRemaining
        {
            // This is the only property with a public setter, so it is the one value other code
            // can change after construction.
            get;
            set;
        }

        /// <summary>
        /// The words being spoken.
        /// </summary>
        public string Words
        {
            get;
            private set;
        }
        /// <summary>
        /// The colour of the words being spoken.
        /// </summary>        
        public Color WordsColor
        {
            get;
            private set;
        }
        /// <summary>
        /// Name of the speaker.
        /// </summary>
        public string SpeakerName
        {
            get;
            private set;
        }
        /// <summary>
        /// Image of the person talking.
        /// </summary>
        public string PortraitImage
        {
            get;
            private set;
        }

        /// <summary>
        /// Name of the audio clip -- can be null if not needing audio.
        /// </summary>
        public string AudioName
        {
            get;
            private set;
        }

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnDisplayDialog;
            }
        }

        public DisplayDialog(bool async, float timeRemaining, string words, Color wordsColor, string speakerName, string portraitImage, string audioName)
        {
            Async = async;
            TimeRemaining = timeRemaining;
            Words = words;
            WordsColor = wordsColor;
            SpeakerName = speakerName;
            PortraitImage = portraitImage;
            AudioName = audioName;
        }

        /// <summary>
        /// The reading time comes from dialogueContent.GetDialogueTime() rather than a stored
        /// field. The audio name is taken from the content's audio event entry text.
        /// </summary>
        public DisplayDialog(bool async, DialogueContent dialogueContent)
        {
            Async = async;
            TimeRemaining = dialogueContent.GetDialogueTime();
            Words = dialogueContent.words;
            WordsColor = dialogueContent.wordsColor;
            SpeakerName = dialogueContent.SpeakerName;
            PortraitImage = dialogueContent.PortraitImage;
            AudioName = dialogueContent.audioEventEntryText;
        }

        /// <summary>
        /// Counts one bool for Async, one float for TimeRemaining, four floats for the r, g, b, a
        /// colour channels, and a length-dependent size for each of the four strings. For example,
        /// with four empty strings it adds one bool, five floats and four empty-string sizes to the
        /// base size.
        /// </summary>
        public override int Size()
        {
            int theSize = base.Size();
            theSize += ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
            theSize += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
            theSize += ZENVORIA.Util.Serialization.StorageSpaceString(Words);
            theSize += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
            theSize += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
            theSize += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
            theSize += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
            theSize += ZENVORIA.Util.Serialization.StorageSpaceString(SpeakerName);
            theSize += ZENVORIA.Util.Serialization.StorageSpaceString(PortraitImage);
            theSize += ZENVORIA.Util.Serialization.StorageSpaceString(AudioName);
            return theSize;
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            base.Save(stream);
            stream.PutBool(Async);
            stream.PutFloat(TimeRemaining);
            stream.PutString(Words);
            // The colour goes out as four separate floats in r, g, b, a order, and Load must read
            // them back in that order to rebuild it.
            stream.PutFloat(WordsColor.r);
            stream.PutFloat(WordsColor.g);
            stream.PutFloat(WordsColor.b);
            stream.PutFloat(WordsColor.a);
            stream.PutString(SpeakerName);
            stream.PutString(PortraitImage);
            stream.PutString(AudioName);
        }

        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
            base.Load(stream);
            Async = stream.GetBool();
            TimeRemaining = stream.GetFloat();
            Words = stream.GetString();
            float colorR = stream.GetFloat();
            float colorG = stream.GetFloat();
            float colorB = stream.GetFloat();
            float colorA = stream.GetFloat();
            // Rebuilds the colour from the four channels just read, in the same r, g, b, a order
            // that Save used.
            WordsColor = new Color(colorR, colorG, colorB, colorA);
            SpeakerName = stream.GetString();
            PortraitImage = stream.GetString();
            AudioName = stream.GetString();
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }


        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<DisplayDialog>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<DisplayDialog>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template uses the async flag set to true, zero time, white text and empty
            // strings.
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<DisplayDialog>(new DisplayDialog(true, 0.0f, string.Empty, Color.white, string.Empty, string.Empty, string.Empty));
        }
    }
}
