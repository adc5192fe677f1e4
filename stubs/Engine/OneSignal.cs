// Stand-in for the OneSignal push SDK: starting it prints a line; no notification ever arrives.
using UnityEngine;

public class OSNotificationOpenedResult
{
}

public class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public static Builder StartInit(string appId) => new Builder { appId = appId };

    public class Builder
    {
        internal string appId;
        NotificationOpened opened;

        public Builder HandleNotificationOpened(NotificationOpened handler)
        {
            opened = handler;
            return this;
        }

        public void EndInit() => Debug.Log("push: OneSignal started for " + appId + (opened == null ? "" : " with a notification handler"));
    }
}

namespace OneSignalPush.MiniJSON
{
    public static class Json
    {
    }
}
