/*
 * Records every MessageCenter message with its time since recording started, saves the list in a
 * format chosen by file extension, and can load such a file and republish its messages at their
 * recorded times. For recording, RecordToNamedFile stores the target path and format and enters
 * Recording, and a later SetRecordingState(Stopped) writes the file. For playback,
 * PlaybackFromNamedFile loads the list and rewinds the index, SetRecordingState(Playing) starts
 * the clock, and Update must then be called every frame to publish messages whose time has passed.
 * Recording and playback share one list, one clock origin and one subscription.
 */
using BattleTech;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class MessageRecorder {
   
    /// <summary>
    /// PlaybackPaused and Count reach the default branch of SetRecordingState, which logs an error,
    /// but the field is assigned before that switch, so the new state still takes effect and Update
    /// stops replaying in it.
    /// </summary>
    public enum RecordingState {
        Stopped,
        Recording,
        Playing,
        PlaybackPaused,

        Count,
    }

    private RecordingState recordingState;
    /// <summary>
    /// Holds messages in the order they arrived while recording; each load replaces the whole list.
    /// </summary>
    private List<RecordedMessage> messages;
    private string filenameToRecordTo;
    private SerializationFormat formatToRecordTo = SerializationFormat.JSON;
    /// <summary>
    /// Stops a second Recording entry from adding a second subscriber; nothing here clears it, so
    /// ReceiveMessage relies on the state check instead.
    /// </summary>
    private bool subscribed = false;
    /// <summary>
    /// Position of the next message to publish; only loading a file puts it back to zero.
    /// </summary>
    private int messagePlaybackIndex = 0;
    /// <summary>
    /// Clock origin for both recording timestamps and playback, reset on each entry to Recording or
    /// Playing.
    /// </summary>
    private float recordingStartTime;
    /// <summary>
    /// Scales elapsed playback time: at 2.0, a message stamped 3 seconds is published about 1.5
    /// seconds after Playing starts.
    /// </summary>
    float playbackSpeed = 1.0f;

    private readonly MessageCenter messageCenter;
    private readonly ITimeProvider timeProvider;

    /// <summary>
    /// The recorder starts Stopped, since that is the enum's first value, with an empty list and
    /// JSON as the format.
    /// </summary>
    public MessageRecorder(MessageCenter messageCenter, ITimeProvider timeProvider) {
        this.messageCenter = messageCenter;
        this.timeProvider = timeProvider;

        this.messages = new List<RecordedMessage>();
    }

    /// <summary>
    /// Leaving Recording for Stopped writes to filenameToRecordTo in the format that chose its
    /// extension. Playing restarts the clock but keeps messagePlaybackIndex, so entering
    /// it again continues from where playback had got to.
    /// </summary>
    public void SetRecordingState(RecordingState state) {
        RecordingState oldState = recordingState;
        recordingState = state;
        switch (state) {
        case RecordingState.Stopped: {
                switch (oldState) {
                case RecordingState.Recording:
                    WriteToNamedFile(filenameToRecordTo, formatToRecordTo);
                    break;
                }
            }
            break;
        case RecordingState.Recording: {
                if (!subscribed) {
                    messageCenter.AddSubscriber(MessageCenterMessageType.AllMessages, ReceiveMessage);
                    subscribed = true;
                }
                // Messages recorded earlier are kept, and new ones are timestamped from this fresh
                // origin.
                recordingStartTime = timeProvider.Time;
            }
            break;
        case RecordingState.Playing: {
                recordingStartTime = timeProvider.Time;
            }
            break;
        default:
            Debug.LogError("Unknown recording state: " + state);
            break;
        }
    }

    public RecordingState GetRecordingState() {
        return recordingState;
    }

    private float SecondsSinceRecordingStarted() {
        // Example: start at 10.0, now 12.5, speed 1.0 gives 2.5, which Update compares against
        // each stored timestamp.
        return (timeProvider.Time - recordingStartTime) * playbackSpeed;
    }

    /// <summary>
    /// Runs for every message while subscribed, including ones republished during playback, but
    /// only stores them in Recording; the stored time is not scaled by playbackSpeed.
    /// </summary>
    private void ReceiveMessage(MessageCenterMessage message) {
        Debug.Log("Message Recorder: recorded message " + message);
        if (recordingState == RecordingState.Recording) {
            RecordedMessage messageToRecord = new RecordedMessage(message, timeProvider.Time - recordingStartTime);
            messages.Add(messageToRecord);
        }
    }

    /// <summary>
    /// Compares each message's own messageIndex, not its list position. Walking from the end means
    /// RemoveAt never shifts an entry not yet checked, and undo runs newest first: with indices 3,
    /// 4, 5 and FirstInvalidIndex 4, it undoes 5, then 4, and keeps 3.
    /// </summary>
    public void UndoMessagesNewerThan(int FirstInvalidIndex) {
        for (int i = messages.Count - 1; i >= 0; i--) {
            if (messages[i].message.messageIndex >= FirstInvalidIndex) {
                IUndoable undoable = messages[i].message as IUndoable;
                if (undoable != null) {
                    undoable.OnUndo();
                }
                messages.RemoveAt(i);
            }
        }

    }

    public void WriteToTimestampedFile(SerializationFormat format) {
        // The file goes to Unity's persistent data folder, named from local time to the second
        // plus the format's extension.
        var filename = Path.Combine(Application.persistentDataPath, "btmsg-" + System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ExtensionForFormat(format));
        WriteToNamedFile(filename, format);
    }

    /// <summary>
    /// Returns null for any other value, such as Count.
    /// </summary>
    private string ExtensionForFormat(SerializationFormat format) {
        switch (format) {
        case SerializationFormat.Binary:
            return ".bin";
        case SerializationFormat.XML:
            return ".xml";
        case SerializationFormat.ZENVORIA:
            return ".hbsser";
        case SerializationFormat.JSON:
            return ".json";
        default:
            break;
        }
        return null;
    }

    /// <summary>
    /// Only picks the name and starts recording; the file is written when the state later leaves
    /// Recording.
    /// </summary>
    public void RecordToTempFile(SerializationFormat format) {
        DateTime now = System.DateTime.Now;
        string fileName = "btmsg-" + now.ToString("yyyy-MM-dd-HH-mm-ss") ;
        RecordToNamedFile(Application.persistentDataPath, fileName, format);
    }

    public void RecordToNamedFile(string dir, string baseName, SerializationFormat format) {

        string filename = Path.Combine(dir, baseName + ExtensionForFormat(format));
        this.filenameToRecordTo = filename;
        this.formatToRecordTo = format;
        this.SetRecordingState(RecordingState.Recording);
    }

    /// <summary>
    /// The format comes from the file's extension alone; the base name that ParseFilename returns
    /// is not used here.
    /// </summary>
    public void PlaybackFromNamedFile(string filePath) {
        SerializationFormat containingFormat;
        string baseName;
        if (!this.ParseFilename(filePath, out baseName, out containingFormat)) {
            Debug.LogError("failed to parse " + filePath);
            return;
        }
        this.ReadFromNamedFile(filePath, containingFormat);
    }

    /// <summary>
    /// The destination is the given path.
    /// </summary>
    private void WriteToNamedFile(string baseName, SerializationFormat format) {
        switch (format) {
        case SerializationFormat.Binary:
            BinaryWriteToNamedFile(baseName);
            break;
        case SerializationFormat.XML:
            XMLWriteToNamedFile(baseName);
            break;
        case SerializationFormat.ZENVORIA:
            ZENVORIAWriteToNamedFile(baseName);
            break;
        case SerializationFormat.JSON:
            JSONWriteToNamedFile(baseName);
            break;
        default:
            break;
        }
    }

    private void ReadFromNamedFile(string baseName, SerializationFormat format) {
        // Rewinds before loading, so the loaded list plays from its first message.
        messagePlaybackIndex = 0;
        switch (format) {
            case SerializationFormat.Binary:
                BinaryReadFromNamedFile(baseName);
                break;
            case SerializationFormat.XML:
               XMLReadFromNamedFile(baseName);
                break;
            case SerializationFormat.ZENVORIA:
                ZENVORIAReadFromNamedFile(baseName);
                break;
            case SerializationFormat.JSON:
                JSONReadFromNamedFile(baseName);
                break;
            default:
                break;
        }
        Debug.Log("Loaded " + messages.Count + " messages");
    }

    private void BinaryWriteToNamedFile(string fullName) {
        // FileMode.Create replaces any existing file at that path.
        using (FileStream fs = File.Open(fullName, FileMode.Create)) {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(fs, messages);
        }
    }

    private void BinaryReadFromNamedFile(string fullName) {
        using (FileStream fs = File.Open(fullName, FileMode.Open)) {
            BinaryFormatter bf = new BinaryFormatter();
            // Loading goes through RecordedMessageBinder, so a stream naming any type outside its
            // allow list throws instead of being built.
            bf.Binder = new RecordedMessageBinder();
            messages = (List<RecordedMessage>)bf.Deserialize(fs);
        }
    }

    private void XMLWriteToNamedFile(string fullName) {
        // No extra types are given, so the serializer knows only the types it can reach from
        // List<RecordedMessage>.
        Type[] extraTypes = new Type[] {
        };

        Debug.Log("Writing log to " + fullName);
        XmlSerializer serializer = new XmlSerializer(typeof(List<RecordedMessage>), extraTypes);
        using (StreamWriter writer = new StreamWriter(fullName, false)) {
            Debug.Log("Writing " + messages.Count);
            serializer.Serialize(writer, messages);
        }
    }

    private void XMLReadFromNamedFile(string fullName) {
        XmlSerializer serializer = new XmlSerializer(typeof(List<RecordedMessage>));
        XmlReaderSettings settings = new XmlReaderSettings();
        // Prohibiting DTDs and clearing the resolver stops the document from pulling in DTD
        // content or external entities while it is read.
        settings.DtdProcessing = DtdProcessing.Prohibit;
        settings.XmlResolver = null;
        using (StreamReader reader = new StreamReader(fullName))
        using (XmlReader xmlReader = XmlReader.Create(reader, settings)) {
            messages = (List<RecordedMessage>)serializer.Deserialize(xmlReader);
        }
    }

    private void ZENVORIAWriteToNamedFile(string fullName) {
        Debug.Log("Writing logged events to " + fullName);
    }

    private void JSONWriteToNamedFile(string fullName) { 
        Debug.Log("Writing logged events to " + fullName);
        // This StreamWriter constructor overwrites any existing file.
        using (StreamWriter writer = new StreamWriter(fullName)) {
            RecordedMessageList list = new RecordedMessageList(messages);
            string json = list.ToJSON();
            writer.Write(json);
        }
        Debug.Log("Done writing");
    }

    private void JSONReadFromNamedFile(string fullName) {
        Debug.Log("Reading logged events from " + fullName);
        using (StreamReader reader = new StreamReader(fullName)) {
            string json = reader.ReadToEnd();
            // FromJSON fills the wrapper's list, which then replaces messages.
            RecordedMessageList list = new RecordedMessageList(new List<RecordedMessage>());
            list.FromJSON(json);
            messages = list.messages;
        }
    }

    private void ZENVORIAReadFromNamedFile(string fullName) {
    }

    /// <summary>
    /// Checks each format except Count, and the first extension the name ends with wins. The base
    /// name keeps its extension and loses everything up to the last slash of either kind:
    /// "/saves/btmsg-a.json" gives "btmsg-a.json" and JSON. On no match it returns false with Count
    /// and an empty name.
    /// </summary>
    private bool ParseFilename(string filename, out string baseName, out SerializationFormat outFormat) {
        foreach (SerializationFormat format in Enum.GetValues(typeof(SerializationFormat))) {
            if (format == SerializationFormat.Count)
                continue;
            string ext = this.ExtensionForFormat(format);
            if (filename.EndsWith(ext)) {
                baseName = filename;
                int folderIndex = baseName.LastIndexOf(Path.DirectorySeparatorChar);
                if (folderIndex >= 0) {
                    // cut off the part up to the last path separator
                    baseName = baseName.Substring(folderIndex + 1);
                }
                folderIndex = baseName.LastIndexOf(Path.AltDirectorySeparatorChar);
                if (folderIndex >= 0) {
                    // cut off the part up to the last path separator
                    baseName = baseName.Substring(folderIndex + 1);
                }
                outFormat = format;
                return true;
            }
        }
        outFormat = SerializationFormat.Count;
        baseName = "";
        return false;
    }

    /// <summary>
    /// Scans only the folder's top level and returns bare file names with their extensions, so they
    /// need fromFolder joined back on before PlaybackFromNamedFile can open them.
    /// </summary>
    public List<string> GetSavegames(string fromFolder) {
        var savegamesList = new List<string>();
        var files = Directory.GetFiles(fromFolder);
        foreach (var file in files) {
            var format = SerializationFormat.Count;
            string basename = "";
            bool valid = ParseFilename(file, out basename, out format);
            if (valid) {
                savegamesList.Add(basename);
            }
        }
        return savegamesList;
    }

    public void Update() {
        switch (recordingState) {
        case RecordingState.Stopped:
            break;
        case RecordingState.Recording:
            break;
        case RecordingState.Playing:
            if (messagePlaybackIndex < messages.Count) {
                // Publishes every message whose time has passed, so a slow frame catches up on
                // several at once. Example: stamps 0.5, 1.0, 1.2 at elapsed 1.1 publish the first
                // two and leave the index at 2. The test is strict, so a message stamped 0 waits
                // for a frame with elapsed above 0.
                while (((messagePlaybackIndex < messages.Count) && (messages[messagePlaybackIndex].secondsSinceStartOfRecording < this.SecondsSinceRecordingStarted()))) {
                    RecordedMessage messageToReplay = messages[messagePlaybackIndex];
                    Debug.Log("message [" + messagePlaybackIndex + "] " + messageToReplay.message);
                    Debug.Log("wants to be played back at " + messageToReplay.secondsSinceStartOfRecording);
                    Debug.Log("playing back at " + this.SecondsSinceRecordingStarted());
                    // The recorder is still subscribed, so this comes back through ReceiveMessage,
                    // which keeps it only in Recording.
                    messageCenter.PublishMessage(messageToReplay.message);
                    ++messagePlaybackIndex;
                }
            }
            break;
        default:
            break;
        }
        
    }

    /// <summary>
    /// Resolves each type named in a binary stream and throws SerializationException when it can't
    /// be found or IsAllowed rejects it.
    /// </summary>
    private sealed class RecordedMessageBinder : SerializationBinder {
        public override Type BindToType(string assemblyName, string typeName) {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type)) {
                throw new SerializationException("Type not allowed in message recording: " + typeName);
            }
            return type;
        }

        /// <summary>
        /// Arrays are judged by their element type, and generics need both a definition from this
        /// assembly or System.Collections.Generic and every type argument allowed. Anything else
        /// must come from this assembly or be a primitive, an enum, string, decimal, DateTime or a
        /// UnityEngine value type. So List&lt;Vector3&gt; passes, while Dictionary&lt;string,
        /// Type&gt; fails on Type.
        /// </summary>
        private static bool IsAllowed(Type type) {
            if (type.IsArray) {
                return IsAllowed(type.GetElementType());
            }
            if (type.IsGenericType) {
                Type definition = type.GetGenericTypeDefinition();
                if (definition.Assembly != typeof(MessageRecorder).Assembly && definition.Namespace != "System.Collections.Generic") {
                    return false;
                }
                foreach (Type argument in type.GetGenericArguments()) {
                    if (!IsAllowed(argument)) {
                        return false;
                    }
                }
                return true;
            }
            return type.Assembly == typeof(MessageRecorder).Assembly
                || type.IsPrimitive
                || type.IsEnum
                || type == typeof(string)
                || type == typeof(decimal)
                || type == typeof(DateTime)
                || (type.IsValueType && type.Namespace == "UnityEngine");
        }
    }
}
