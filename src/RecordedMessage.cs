using BattleTech;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;

/// <summary>
/// One message taken by the MessageRecorder, with how many seconds after the start of recording it
/// was published. The parameterless constructor is for the XML and JSON readers.
/// </summary>
[Serializable]
public class RecordedMessage {
    public MessageCenterMessage message;
    public float secondsSinceStartOfRecording;

    public RecordedMessage() {
    }

    public RecordedMessage(MessageCenterMessage message, float secondsSinceStartOfRecording) {
        this.message = message;
        this.secondsSinceStartOfRecording = secondsSinceStartOfRecording;
    }
}

/// <summary>
/// The JSON form of a recording. Each message is written with its type name so playback rebuilds
/// the right message class; reading accepts named types of this assembly only, so a file cannot
/// make the reader create anything else.
/// </summary>
public class RecordedMessageList {
    public List<RecordedMessage> messages;

    private static readonly JsonSerializerSettings settings = new JsonSerializerSettings {
        TypeNameHandling = TypeNameHandling.Auto,
        ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
        SerializationBinder = new OwnTypesBinder(),
    };

    public RecordedMessageList(List<RecordedMessage> messages) {
        this.messages = messages;
    }

    public string ToJSON() {
        return JsonConvert.SerializeObject(messages, typeof(List<RecordedMessage>), Formatting.Indented, settings);
    }

    /// <summary>
    /// Replaces messages with the file's list; an empty file gives an empty list.
    /// </summary>
    public void FromJSON(string json) {
        messages = JsonConvert.DeserializeObject<List<RecordedMessage>>(json, settings) ?? new List<RecordedMessage>();
    }

    private sealed class OwnTypesBinder : DefaultSerializationBinder {
        public override Type BindToType(string assemblyName, string typeName) {
            Type type = base.BindToType(assemblyName, typeName);
            if (type.Assembly != typeof(RecordedMessage).Assembly) {
                throw new JsonSerializationException("Type not allowed in message recording: " + typeName);
            }
            return type;
        }
    }
}
