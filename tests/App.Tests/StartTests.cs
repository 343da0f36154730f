/*
 * Starts the app with no commands and checks that the first screen is the empty login form, not
 * the main tab bar.
 */
using Xunit;

namespace App.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheLoginScreen()
        {
            using (AppRun run = new AppRun())
            {
                string screen = run.Do();
                Assert.Contains("UIViewLogin/Team input=\"\"", screen);
                Assert.Contains("UIViewLogin/BtnLogin [button]", screen);
                Assert.DoesNotContain("UIViewMainTag", screen);
            }
        }
    }
}
