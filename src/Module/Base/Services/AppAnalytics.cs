using System;
using System.Collections.Generic;
using App.Forms;
using Xamarin.Forms;

namespace App.Module.Base.Services
{
    public static class AppAnalytics
    {
        private static readonly string _appName;
        private static readonly string _platform;
        private static System.Timers.Timer _searchEventTimer;
        private static string _searchValue;
        
        static AppAnalytics()
        {
            _appName = Forms.AppState.Instance.AppKey ?? "";
            #if __IOS__
                _platform = "ios";
            #else
                _platform = "droid";
            #endif
        }

        public static void Login(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return;
            }

            IntercomService.Login(_appName, email);
            Module.UI.Base.Services.ApplicationInsightsService.Instance.RegisterUserId(email);
            var eventName = "login";
            var properties = new Dictionary<string, string>()
            {
                {"email", email}
            };
            TrackEvent(eventName, properties);
        }

        public static void BuyClick(string message = "")
        {
            var eventName = "buyclick";
            var properties = new Dictionary<string, string>()
            {
                {"reason", message}
            };
            TrackEvent(eventName, properties);
        }

        public static void TrackPurchaseWithError(PurchaseType type, string message = "")
        {
            var eventName = "purchase";
            var properties = new Dictionary<string, string>()
            {
                {"type", type.ToString()},
                {"status", "failed"},
                {"reason", message}
            };
            TrackEvent(eventName, properties);
        }

        public static void TrackUpgrade()
        {
            var eventName = "upgrade";
            TrackEvent(eventName);
        }

        public static void TrackPurchase(PurchaseType type, string name="")
        {
            var eventName = "purchase";
            var properties = new Dictionary<string, string>()
            {
                {"type", type.ToString()},
                {"status", "success"},
                {"name", name}
            };
            TrackEvent(eventName, properties);
        }

        public static void TrackKeyMetric()
        {
            var eventName = "keymetric";
            TrackEvent(eventName);
        }

        public static void Register(string email)
        {
            var properties = new Dictionary<string, string>()
            {
                {"email", email}
            };
            var eventName = "register";
            TrackEvent(eventName, properties);
        }

        public static void TrackSearch(string eventName, string searchValue)
        {
        }
      
        public static void TrackCrash(Exception ex)
        {
            var eventName = "crash";

            var properties = new Dictionary<string, string>
            {
                {"message", ex.Message},
                {"source", ex.Source},
                {"stacktrace", ex.StackTrace}
            };

            TrackEvent(eventName, properties);
        }
        
        public static void TrackEvent(string eventName, Dictionary<string, string> eventProperties = null, Dictionary<string, double> eventMetrics = null)
        {
            if (string.IsNullOrEmpty(eventName)) { return; }
            var properties = new Dictionary<string, string>
            {
                {"platform", _platform},
                {"appkey", _appName},
            };

            // user related info
            if (Forms.AppState.Instance.CurrentUser != null)
            {
                properties.Add("username", AppState.Instance.CurrentUser?.Email);
                properties.Add("appid", AppState.Instance.CurrentUser?.AppId.ToString());
                properties.Add("facilityid", AppState.Instance.CurrentUser?.FacilityId.ToString());
                properties.Add("projectid", AppState.Instance.CurrentUser?.ProjectId.ToString());
                properties.Add("userid", AppState.Instance.CurrentUser?.Id.ToString());
            }

            #region Track AppInsights Event
            if (eventProperties != null)
            {
                foreach (var property in eventProperties)
                {
                    properties.Add(property.Key, property.Value);
                }
            }

            // set up intercom event
            IntercomService.LogEvent(_appName, properties);
            var telemetry = new Microsoft.ApplicationInsights.DataContracts.EventTelemetry(eventName);
            foreach (var keyValuePair in properties)
            {
                telemetry.Properties.Add(keyValuePair);
            }

            if (eventMetrics != null)
            {
                foreach (var x in eventMetrics) telemetry.Metrics.Add(x);
            }
            
            Module.UI.Base.Services.ApplicationInsightsService.Instance.TrackEvent(telemetry);
            #endregion
        }
        
        public static void SelectView(object view)
        {
            if (view == null) { return; }
            var objectName = view.GetType().ToString();
            if (objectName.Contains("."))
            {
                var nameStart = objectName.LastIndexOf('.') + 1;
                objectName = objectName.Remove(0, nameStart);
            }

            var properties = new Dictionary<string, string>
            {
                {"event", objectName}
            };
            
            var eventName = "view-selection";
            TrackEvent(eventName, properties);
        }
    }
}
