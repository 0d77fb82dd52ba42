/*
 * Drives the Settings tab through the Phone helper: choosing and adding locations, sending a
 * support message, and handling a failed send. Each test starts with OpenSettings, which signs in
 * and opens the Settings tab. The location tests then reach the list through OpenLocations. The
 * support tests check the screen text and, after a successful send, what the helpdesk endpoint
 * received.
 */
using System;
using System.Net.Http;
using App.Forms;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        static void OpenSettings()
        {
            Phone.SignIn();
            Phone.Tap("[tab] Settings");
            Phone.See("Sam Staff");
        }

        /// <summary>
        /// The location button reads "No Location" or "Selected: name".
        /// </summary>
        static void OpenLocations()
        {
            // Either label leads to the same list, so the tap target is picked from what the
            // screen shows now; this keeps the helper working whether or not an earlier step
            // already selected a location.
            Phone.Tap(Phone.Host.Screen.Contains("No Location") ? "[button] No Location" : "[button] Selected: ");
            Phone.See("== Locations");
        }

        [Fact]
        public void ChoosingALocationSelectsItAndKeepsItsId()
        {
            OpenSettings();
            OpenLocations();
            Phone.Tap("[row] Front Desk");

            Phone.See("[button] Selected: Front Desk");
            Assert.Contains("staff@example.com", Phone.Host.Screen);
            // A new CustomerRateState is built here, so the check is on the id a newly made state
            // object reports, not only on the instance the page changed.
            Assert.Equal(1, new CustomerRateState().LocationId);
        }

        [Fact]
        public void AddingALocationNeedsAName()
        {
            OpenSettings();
            OpenLocations();
            Phone.See("[row] Front Desk");

            Phone.Tap("[button] Add");
            // An empty name is refused with a message, and answering Cancel on the next attempt
            // must not add a row named Cancel, which the last assertion checks.
            Phone.Answer("Please enter location name", "");
            Phone.Answer("Location name is empty.");
            Phone.Tap("[button] Add");
            Phone.Answer("Please enter location name", "Cancel");
            // A unique name keeps repeated runs from matching a row left by an earlier run.
            var name = $"Garden {Guid.NewGuid():N}";
            Phone.Tap("[button] Add");
            Phone.Answer("Please enter location name", name);

            Phone.See("[row] " + name);
            Assert.Null(Phone.Host.Dialog);
            Assert.DoesNotContain("[row] Cancel", Phone.Host.Screen);
        }

        [Fact]
        public void SupportMessageReachesTheHelpdesk()
        {
            OpenSettings();
            Phone.Tap("[button] Support");
            Phone.See("== Support");
            Assert.Contains("Support Form", Phone.Host.Screen);
            var message = $"Printer jam {Guid.NewGuid():N}";
            Phone.Type("(Name)", "Sam");
            Phone.Type("(Email)", "staff@example.com");
            Phone.Type("(Message)", message);
            Phone.Tap("[button] Send");

            Phone.Answer("Message has been sent successfully.");
            Phone.See("== Settings");
            // Reads back what the helpdesk endpoint stored, to prove the message left the app and
            // arrived intact.
            Assert.Contains(message, new HttpClient().GetStringAsync("http://127.0.0.1:5080/api/support").Result);

            // Afterwards the Forms tab must still work: Add shows the form details prompt and
            // Close returns to the list.
            Phone.Tap("[tab] Forms");
            Phone.Tap("[button] Add");
            Phone.See("Please provide your form details.");
            Phone.Tap("[button] Close");
            Phone.See("== Forms");
        }

        [Fact]
        public void SupportShowsAFailureWhenTheHelpdeskCannotBeReached()
        {
            OpenSettings();
            var supportUrl = typeof(AppState).GetProperty(nameof(AppState.SupportUrl));
            var url = AppState.Instance.SupportUrl;
            // The support URL is swapped through reflection and restored in finally, so later
            // tests use the real address even if an answer here fails.
            supportUrl.SetValue(AppState.Instance, "http://127.0.0.1:1/");
            try
            {
                Phone.Tap("[button] Support");
                Phone.Type("(Message)", "Hello");
                Phone.Tap("[button] Send");
                Phone.Answer("Something went wrong. Please contact technical support.");
            }
            finally
            {
                supportUrl.SetValue(AppState.Instance, url);
            }
            // After the failure the app stays on the Support page, and the back input returns to
            // Settings.
            Phone.See("== Support");
            Phone.Host.Input("back");
            Phone.See("== Settings");
        }
    }
}
