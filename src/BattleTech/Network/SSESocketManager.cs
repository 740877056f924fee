/*
 * Opens an authenticated server-sent event stream to the first server in a fetched server list,
 * and hands out SSESocket endpoints that share one HTTP pipeline, each with an identifier made
 * from the machine name and a GUID. The constructor builds the pipeline, enables auth on it and
 * registers the result callback. Initialize then requests the server list, and the callback opens
 * the stream, whose events are only logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Common.Events;
using BattleTech.Common.Models;
using BattleTech.Network.Services.Pipeline;
using BattleTech.Network.Services.Types;
using BestHTTP.ServerSentEvents;
using UnityEngine;

namespace BattleTech.Network
{
  public class SSESocketManager : ISocketEndpointManager
  {
    private readonly MessageCenter _messageCenter;
    private readonly BattleTech.Network.Services.Pipeline.IPipeline _socketPipeline;
    private readonly List<string> _takenIdentifiers = new List<string>();
    private readonly List<SSESocket> _runningSockets = new List<SSESocket>();

    protected Callback<GetBattleTechServersResult> m_GetBattleTechServersResult;
    private ServiceStackEventSource _sse;

    public SSESocketManager(
      MessageCenter messageCenter,
      BattleTech.Network.Services.ServicesServerPool serverPool)
    {
      this._messageCenter = messageCenter;
      this._socketPipeline = new HTTPPipeline("SSE API Pipeline", serverPool);
      BattleTechAuth.Enable(this._socketPipeline);
      this.m_GetBattleTechServersResult = Callback<GetBattleTechServersResult>.Create(new Action<GetBattleTechServersResult>(this.OnGetBattleTechserversResult));
    }

    public void Initialize()
    {
      BattleTech.Network.Services.BattleTechAPI.Client.GetBattleTechServers();
    }

    public IManagedSocketEndpoint GetSocket()
    {
      // Every socket gets a fresh identifier and the same pipeline, and is kept in
      // _runningSockets.
      SSESocket sseSocket = new SSESocket(this.CreateUniqueIdentifier(), this._socketPipeline);
      this._runningSockets.Add(sseSocket);
      return sseSocket;
    }

    private string CreateUniqueIdentifier()
    {
      string str = string.Concat(Environment.MachineName,":",  Guid.NewGuid());
      // A clash with a taken identifier retries with a new GUID.
      if (this._takenIdentifiers.Contains(str))
        return this.CreateUniqueIdentifier();
      return str;
    }

    private void SseOnOnStateChanged(EventSource eventSource, States oldState, States newState)
    {
      UnityEngine.Debug.Log(string.Format("State Changed {0} => {1}", oldState, newState));
    }

    private void SseOnOnClosed(EventSource eventSource)
    {
      UnityEngine.Debug.Log("SSE Closed...");
    }

    private void SseOnOnMessage(EventSource eventSource, Message message)
    {
      UnityEngine.Debug.Log("SSE Message Received: " + message.Data);
    }

    private void SseOnOnOpen(EventSource eventSource)
    {
      UnityEngine.Debug.Log("SSE Opened...");
    }

    private void OnGetBattleTechserversResult(GetBattleTechServersResult response)
    {
      // Only the first result opens a stream; later results are ignored while _sse is set.
      if (this._sse != null)
        return;
      // First throws when the server list is empty.
      ServicesServerInfo infoFromSorter = response.Servers.First<ServicesServerInfo>();
      this._sse = new ServiceStackEventSource(this._messageCenter, new Uri(string.Format("http{2}://{0}:{1}/event-stream", infoFromSorter.Hostname, infoFromSorter.Port, infoFromSorter.IsSecure ? "s" : string.Empty)));
      this._sse.OnOpen += new OnGeneralEventDelegate(this.SseOnOnOpen);
      this._sse.OnMessage += new OnMessageDelegate(this.SseOnOnMessage);
      this._sse.OnClosed += new OnGeneralEventDelegate(this.SseOnOnClosed);
      this._sse.OnStateChanged += new OnStateChangedDelegate(this.SseOnOnStateChanged);
      this._sse.AuthenticatedOpen();
    }
  }
}
