/*
 * Signs in through LoginModel against the API in a fresh Workspace and checks what each outcome
 * leaves behind: the IsLogged flag, the ErrorEvent property change, the error text, the saved
 * token and credentials, and the auth file in the working folder.
 */
using System.IO;
using VPN_Client_WPF.Properties;
using Xunit;

namespace VPN_Client_WPF.Tests
{
    public class LoginTests
    {
        [Fact]
        public void SignInWithAGoodUserSavesTheTokenTheUserItsProtectedPasswordAndTheAuthFile()
        {
            using (var ws = new Workspace())
            {
                var login = ws.SignIn("alice", "correct horse");

                Assert.Equal(1, login.IsLogged);
                Assert.False(ws.Raised("ErrorEvent"));
                // Reload rereads the saved settings, so the checks below see what was stored and
                // not only values still in memory.
                Settings.Default.Reload();
                // The API issues tokens with Guid.ToString("N"), which gives 32 lowercase hex
                // digits.
                Assert.Matches("^[0-9a-f]{32}$", Settings.Default.OAUTH_TOKEN);
                Assert.Equal("alice", Settings.Default.vpn_username);
                Assert.NotEqual("", Settings.Default.vpn_password);
                Assert.DoesNotContain("correct horse", Settings.Default.vpn_password);
                // The file holds the username and then the password, one per line, which is the
                // layout OpenVPN's --auth-user-pass reads.
                Assert.Equal(new[] { "alice", "correct horse" }, File.ReadAllLines(Resources.PATH_AUTHFILE));
            }
        }

        [Fact]
        public void AWrongPasswordIsRefusedAndASpaceInTheNameAddsAHint()
        {
            using (var ws = new Workspace())
            {
                var login = ws.SignIn("alice", "wrong");

                Assert.True(ws.Raised("ErrorEvent"));
                Assert.Equal(0, login.IsLogged);
                Assert.Equal("Invalid/Suspended user or password!", login.ErrorMessage);
                // A refused sign-in must save no token and write no auth file.
                Assert.Equal("", Settings.Default.OAUTH_TOKEN);
                Assert.False(File.Exists(Resources.PATH_AUTHFILE));

                // The API compares names exactly, so the trailing space is refused as well, and
                // the message gains a hint after the usual text.
                login = ws.SignIn("alice ", "correct horse");
                Assert.Equal(0, login.IsLogged);
                Assert.StartsWith("Invalid/Suspended user or password! \n Please make sure there are no trailing white spaces!",
                    login.ErrorMessage);
            }
        }

        [Fact]
        public void WithNoApiListeningTheUserIsToldToCheckTheNetwork()
        {
            using (var ws = new Workspace(api: false))
            {
                var login = ws.SignIn("alice", "correct horse");

                Assert.True(ws.Raised("ErrorEvent"));
                Assert.Equal(0, login.IsLogged);
                Assert.Equal("Please Check Your Network Connection and try again.", login.ErrorMessage);
            }
        }

        [Fact]
        public void ASignInIsRememberedOnlyWhileRememberIsOn()
        {
            using (var ws = new Workspace())
            {
                ws.SignIn("alice", "correct horse");

                var remembered = new LoginModel();
                Assert.Equal(1, remembered.IsRemember);
                Assert.Equal("alice", remembered.UserName);
                Assert.Equal("correct horse", remembered.UserPassword);

                // Turning IsRemember off is expected to save at once and clear the stored name and
                // password, which the next LoginModel then reads as empty.
                remembered.IsRemember = 0;
                Settings.Default.Reload();
                var forgotten = new LoginModel();
                Assert.Equal("", forgotten.UserName);
                Assert.Equal("", forgotten.UserPassword);
            }
        }
    }
}
