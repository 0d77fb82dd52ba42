/*
 * Checks that a fresh start shows the sign-in page with its email entry and Login button.
 */
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheSignInPage()
        {
            Phone.Start();

            Phone.See("[button] Login");
            Assert.Contains("[entry] (Email)", Phone.Host.Screen);
        }
    }
}
