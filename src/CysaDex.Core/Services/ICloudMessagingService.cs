/*
 * Declares the push messaging client that GCMHelper fills with push ID, device ID, device type and
 * app name before calling Subscribe, TriggerNotification or Unsubscribe, each of which reports
 * success through a bool callback.
 */
using System;
using CysaDex.Core.BusinessLogic;

namespace CysaDex.Core.Services
{
    public interface APICloudMessagingService
    {
        bool Working { get; }
        APISettingsRequest SettingsRequest { get; set; }
        string PushID { get; set; }
        string DeviceID { get; set; }
        DeviceType Type { get; set; }
        AppName Name { get; set; }

        void Subscribe(Action<bool> callback, string systemVersion);
        void TriggerNotification(Action<bool> callback, int delayInSeconds = 0, String pushJobsNewerThan = "2015-12-12 10:00:00");
        void Unsubscribe(Action<bool> callback);
        void Cancel();
    }
}
