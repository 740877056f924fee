// Stand-in for the vendored HTTP library's BestHTTP.ServerSentEvents.EventSource: one GET of the event stream, whose events are raised when it ends.
using System;
using System.Collections.Generic;
using System.IO;

namespace BestHTTP.ServerSentEvents
{
    /// <summary>
    /// States run Initial, then Connecting on Open, then Open and Closed when the request finishes.
    /// Close leads to Closing and then, once the request finishes, to Closed.
    /// </summary>
    public class EventSource
    {
        public Uri Uri { get; private set; }
        public States State { get; private set; }
        public HTTPRequest InternalRequest { get; private set; }

        public event OnGeneralEventDelegate OnOpen;
        public event OnMessageDelegate OnMessage;
        public event OnErrorDelegate OnError;
        public event OnGeneralEventDelegate OnClosed;
        public event OnStateChangedDelegate OnStateChanged;

        public EventSource(Uri uri)
        {
            Uri = uri;
            // The same request object is sent on every Open. Its finish callback is the only path
            // that moves the state past Connecting.
            InternalRequest = new HTTPRequest(uri, HTTPMethods.Get, OnRequestFinished);
            InternalRequest.SetHeader("Accept", "text/event-stream");
            InternalRequest.SetHeader("Cache-Control", "no-cache");
        }

        public void Open()
        {
            // Open is ignored while Connecting, Open or Closing. Only a new or closed source sends
            // again.
            if (State != States.Initial && State != States.Closed)
                return;
            SetState(States.Connecting);
            InternalRequest.Send();
        }

        public void Close()
        {
            if (State == States.Closed)
                return;
            // If the finish callback runs after the abort, the Closing state keeps it from raising
            // OnError.
            SetState(States.Closing);
            InternalRequest.Abort();
        }

        private void OnRequestFinished(HTTPRequest request, HTTPResponse response)
        {
            if (response == null || !response.IsSuccess)
            {
                // The error text is the status code and message when there is a response, e.g. 404
                // with message "Not Found" gives "404 Not Found". Without a response it is the
                // request exception's message, or else the request state's name.
                if (OnError != null && State != States.Closing)
                    OnError(this, response == null ? (request.Exception == null ? request.State.ToString() : request.Exception.Message) : response.StatusCode + " " + response.Message);
            }
            else
            {
                // On success the source enters Open and then goes straight to Closed. OnOpen is
                // raised before any OnMessage.
                SetState(States.Open);
                if (OnOpen != null)
                    OnOpen(this);
                foreach (Message message in Parse(response.DataAsText))
                {
                    if (OnMessage != null)
                        OnMessage(this, message);
                }
            }
            // Reached on both paths, so OnClosed follows every finished request, failed ones
            // included.
            SetState(States.Closed);
            if (OnClosed != null)
                OnClosed(this);
        }

        /// <summary>
        /// Splits an event stream into its events: "field: value" lines, ended by a blank line.
        /// </summary>
        public static List<Message> Parse(string text)
        {
            List<Message> messages = new List<Message>();
            // current collects id, event and retry until a blank line. data holds the data lines
            // apart from it, so that several of them can be joined.
            Message current = new Message();
            List<string> data = new List<string>();
            using (StringReader reader = new StringReader(text ?? string.Empty))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length == 0)
                    {
                        // A block without data lines is dropped, together with its id, event and
                        // retry.
                        if (data.Count > 0)
                        {
                            // Two lines "data: a" and "data: b" become the Data "a\nb".
                            current.Data = string.Join("\n", data.ToArray());
                            messages.Add(current);
                        }
                        current = new Message();
                        data.Clear();
                        continue;
                    }
                    // Lines starting with a colon are comments and are skipped.
                    if (line[0] == ':')
                        continue;
                    int colon = line.IndexOf(':');
                    string field = colon < 0 ? line : line.Substring(0, colon);
                    // Only leading spaces after the colon are trimmed: "data:  x" gives "x". A
                    // line without a colon is a field with an empty value, so a bare "data" adds
                    // an empty line.
                    string value = colon < 0 ? string.Empty : line.Substring(colon + 1).TrimStart(' ');
                    // Field names are matched case-sensitively, and unknown ones are ignored.
                    switch (field)
                    {
                        case "id": current.Id = value; break;
                        case "event": current.Event = value; break;
                        case "data": data.Add(value); break;
                        case "retry":
                            int ms;
                            // A retry value that is not an int leaves Retry at its previous value,
                            // which is zero for a new event.
                            if (int.TryParse(value, out ms))
                                current.Retry = TimeSpan.FromMilliseconds(ms);
                            break;
                    }
                }
            }
            // A last event that is not ended by a blank line is still returned.
            if (data.Count > 0)
            {
                current.Data = string.Join("\n", data.ToArray());
                messages.Add(current);
            }
            return messages;
        }

        private void SetState(States newState)
        {
            States oldState = State;
            State = newState;
            // Listeners hear only real changes, so setting the same state twice raises nothing.
            if (oldState != newState && OnStateChanged != null)
                OnStateChanged(this, oldState, newState);
        }
    }

    /// <summary>
    /// One parsed event. Id, Event and Retry keep their defaults when the block lacks those fields.
    /// </summary>
    public sealed class Message
    {
        public string Id { get; internal set; }
        public string Event { get; internal set; }
        public string Data { get; internal set; }
        public TimeSpan Retry { get; internal set; }

        public override string ToString()
        {
            // Prints the event name and data, e.g. "update": "42". A null Event prints as empty
            // quotes.
            return string.Format("\"{0}\": \"{1}\"", Event, Data);
        }
    }
}
