/*
 * Gates event logging on the Enabled flag and copies only entries whose key and value are both
 * non-null. Login wraps the email in a properties map and passes it to LogEvent.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Microsoft.ApplicationInsights.DataContracts;

namespace App.Module.Base.Services
{
    public static class IntercomService
    {
        public static bool Enabled { get; set; }
        
        public static void LogEvent(string appName, Dictionary<string, string> properties)
        {
            if (!Enabled) { return; }
            
            var eventProperties = new Dictionary<string, object>();
            foreach (var property in properties)
            {
                // Drops pairs with a null key or value.
                if (property.Key != null && property.Value!=null)
                    eventProperties.Add(property.Key, property.Value);
            }
        }
        
        public static void Login(string appName, string email)
        {
            // Does nothing when disabled or when either argument is null or empty.
            if (!Enabled || string.IsNullOrEmpty(appName) ||string.IsNullOrEmpty(email)) { return; }
           
            var properties = new Dictionary<string, string>()
            {
                {"email", email}
            };
            LogEvent(appName, properties);
        }
    }
}
