// Stand-in for Firebase Cloud Messaging and Firebase instance id: the messaging service that the
// app extends, the messages handed to it (data-only where no body is given), and this install's
// token. Nothing is sent or received over a network.
using System;
using System.Collections.Generic;

namespace Firebase.Iid
{
    public class FirebaseInstanceId
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        public string Token { get; } = Guid.NewGuid().ToString("N");
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessagingService : Android.App.Service
    {
        public virtual void OnNewToken(string token)
        {
        }

        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }

    public class RemoteMessage
    {
        readonly Notification notification;

        public RemoteMessage(string from, IDictionary<string, string> data, string body)
        {
            From = from;
            Data = data;
            notification = body == null ? null : new Notification { Body = body };
        }

        public string From { get; }
        public IDictionary<string, string> Data { get; }

        public Notification GetNotification()
        {
            return notification;
        }

        public class Notification
        {
            public string Body { get; internal set; }
        }
    }
}
