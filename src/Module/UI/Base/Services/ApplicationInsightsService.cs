/*
 * Wraps one Application Insights TelemetryClient in a lazily created shared instance. Setup must
 * run with an instrumentation key before anything is sent. Until then, RegisterUserId, AddProperty
 * and TrackEvent return without effect.
 */
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;

namespace App.Module.UI.Base.Services
{
    public class ApplicationInsightsService
    {
        private static ApplicationInsightsService _instance;
        private TelemetryClient _telemetryClient;

        public static ApplicationInsightsService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ApplicationInsightsService();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Each call replaces the client, dropping context properties and the user id set earlier.
        /// </summary>
        public void Setup(string instrumentationKey)
        {
            var configuration = new TelemetryConfiguration(instrumentationKey);
            _telemetryClient = new TelemetryClient(configuration);
        }

        public void RegisterUserId(string userId)
        {
            if (_telemetryClient == null) { return; }
            // The same value fills all three user fields, so events can be matched by any of them.
            _telemetryClient.Context.User.AuthenticatedUserId = userId;
            _telemetryClient.Context.User.AccountId = userId;
            _telemetryClient.Context.User.Id = userId;
        }

        public void AddProperty(string key, string value)
        {
            if (_telemetryClient == null) { return; }
            // Context properties are added to all later telemetry; adding an existing key throws.
            _telemetryClient.Context.Properties.Add(key, value);
        }
        
        public void TrackEvent(EventTelemetry eventTelemetry)
        {
            if (_telemetryClient == null) { return; }
            _telemetryClient.TrackEvent(eventTelemetry);
        }
    }
}
