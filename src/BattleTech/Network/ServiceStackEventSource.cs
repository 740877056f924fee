/*
 * Opens a server-sent event stream with the session ticket set in the X-Authentication header,
 * either when the message center reports a successful profile login or when AuthenticatedOpen
 * finds an active session holding a non-empty ticket.
 */
using System;
using BestHTTP.ServerSentEvents;
using UnityEngine;
using BattleTech.Save.Profiles;
using BattleTech.Save;

namespace BattleTech.Network
{
    public class ServiceStackEventSource : EventSource
    {
        readonly MessageCenter _messageCenter;
        public ServiceStackEventSource(MessageCenter messageCenter, Uri uri) : base(uri)
        {
            _messageCenter = messageCenter;
            // Subscribing in the constructor means each later successful login reaches
            // OnLoginUpdate.
            _messageCenter.AddSubscriber(MessageCenterMessageType.OnProfileLoginUpdate, OnLoginUpdate);
        }


        void OnLoginUpdate(MessageCenterMessage message)
        {
            var loginMessage = (ProfileLoginUpdateMessage)message;
            if (loginMessage.LoginSuccessful)
            {
                InternalRequest.SetHeader("X-Authentication", loginMessage.ForProfile.BattleTechSessionTicket);
                Open();
            }
        }

        public void AuthenticatedOpen()
        {
            // Returns without opening when the profile manager or its session is missing or the
            // ticket is empty.
            if (ProfileManager.Instance == null || ProfileManager.Instance.ActiveSession == null || String.IsNullOrEmpty(ProfileManager.Instance.ActiveSession.BattleTechSessionTicket))
            {
                return;
            }
            InternalRequest.SetHeader("X-Authentication", ProfileManager.Instance.ActiveSession.BattleTechSessionTicket);
            Open();
        }

    }
}
