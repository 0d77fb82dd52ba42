/*
 * Covers sign-in from the first screen: a known email with its password, an unknown email that
 * leads to registration, a restart with saved credentials, sign-out, and validation messages.
 * Phone.Start begins at the sign-in page. Start(fresh: false) restarts and keeps what was saved,
 * and the saved-credentials and sign-out tests depend on that.
 */
using System;
using App.Forms;
using Xunit;

namespace Tests
{
    public class SignInTests
    {
        [Fact]
        public void SignInReachesTheTabs()
        {
            Phone.SignIn();

            Phone.See("[row] Visitor Survey");
            Assert.Equal(Phone.Email, AppState.Instance.CurrentUser.Email);
            // The known account belongs to company 1, and the registration test expects any
            // company but 1 after registering.
            Assert.Equal(1, CustomerRateState.Instance.CompanyId);
        }

        [Fact]
        public void UnknownEmailRegistersAndReachesTheTabs()
        {
            var email = $"new{Guid.NewGuid():N}@example.com";
            Phone.Start();
            Phone.Type("(Email)", email);
            Phone.Tap("Login");
            Phone.See("== Register");
            Phone.Type("(Name)", "Nora New");
            Phone.Type("(Password)", "pass1");
            Phone.Tap("[button] Register");

            Phone.See("[tab] Settings");
            Phone.Tap("[tab] Settings");
            Phone.See("Nora New");
            Assert.Contains(email, Phone.Host.Screen);
            Assert.NotEqual(1, CustomerRateState.Instance.CompanyId);
        }

        [Fact]
        public void SavedCredentialsSignInAtStart()
        {
            Phone.SignIn();

            Phone.Start(fresh: false);

            Phone.See("[tab] Settings");
            Assert.DoesNotContain("(Email)", Phone.Host.Screen);
        }

        [Fact]
        public void SignOutReturnsToTheFirstStepWithTheEmail()
        {
            Phone.SignIn();
            Phone.Tap("[tab] Settings");
            Phone.Tap("Sign Out");

            // The current user is cleared, but the email stays in the entry after sign-out and
            // again after a restart.
            Phone.See($"[entry] {Phone.Email}");
            Assert.Null(AppState.Instance.CurrentUser);
            Phone.Start(fresh: false);
            Phone.See($"[entry] {Phone.Email}");
        }

        [Fact]
        public void WrongInputShowsMessagesAndStays()
        {
            Phone.Start();
            Phone.Tap("Login");
            Phone.Answer("Email cannot be empty");
            Phone.Type("(Email)", "not-an-email");
            Phone.Tap("Login");
            Phone.Answer("Please enter a valid email");

            // The entry is found by the text it now holds, and that text is replaced with the
            // valid email.
            Phone.Type("not-an-email", Phone.Email);
            Phone.Tap("Login");
            Phone.Type("(Password)", "wrong");
            // A wrong password shows a message and leaves the Sign In button on screen.
            Phone.Tap("Sign In");
            Phone.Answer("Wrong password");
            Phone.See("[button] Sign In");
        }
    }
}
