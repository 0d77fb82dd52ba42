using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using App.Forms;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the server stand-in on 127.0.0.1:5080 and the console host once, with HOME in a
    /// temporary folder; drives the app through the host's typed touch.
    /// </summary>
    public static class Phone
    {
        public const string Email = "staff@example.com";
        public const string Password = "secret1";

        static readonly Process Server;
        public static readonly Host Host;
        static readonly StringWriter Output = new StringWriter();
        static readonly TextWriter Writer = TextWriter.Synchronized(Output);
        public static readonly string Personal;

        static Phone()
        {
            var home = Directory.CreateTempSubdirectory("feedback-tests").FullName;
            Environment.SetEnvironmentVariable("HOME", home);
            Personal = Path.Combine(home, "Documents");
            var root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "App.sln")))
            {
                root = Path.GetDirectoryName(root);
            }
            var server = Path.Combine(root, "stubs", "Server");
            Server = Process.Start(new ProcessStartInfo("dotnet", $"run --no-build --project \"{server}\" -- http://127.0.0.1:5080") { RedirectStandardOutput = true });
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Server.Kill(true);
            Until(() => { try { return new HttpClient().GetAsync("http://127.0.0.1:5080/api/support").Result.IsSuccessStatusCode; } catch { return false; } }, 60000);
            Host = new Host(Writer);
        }

        /// <summary>
        /// All that the host printed so far.
        /// </summary>
        public static string Printed
        {
            get { lock (Writer) { return Output.ToString(); } }
        }

        /// <summary>
        /// Starts the app as the phone's host does; fresh forgets the saved sign-in and the uses
        /// counted for the rate prompt.
        /// </summary>
        public static void Start(bool fresh = true)
        {
            if (fresh)
            {
                File.Delete(Path.Combine(Personal, "securestorage.xml"));
                File.Delete(Path.Combine(Personal, "stat.xml"));
            }
            Host.Invoke(() => new FormsApp());
            // Returns once the screen shows the new app, not the last test's.
            Host.Invoke(Host.Refresh);
        }

        public static void Until(Func<bool> condition, int timeout = 15000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeout)
                {
                    Assert.Fail("Timed out; the screen shows:\n" + Host?.Screen + Host?.Dialog);
                }
                Thread.Sleep(20);
            }
        }

        public static void See(string text) => Until(() => Host.Screen.Contains(text));

        /// <summary>
        /// Waits for a dialog that says the text, and answers it.
        /// </summary>
        public static void Answer(string text, string answer = "OK")
        {
            Until(() => Host.Dialog?.Contains(text) == true);
            Host.Input(answer);
        }

        /// <summary>
        /// The number of the first control on the screen whose line holds the text.
        /// </summary>
        static int Number(string text)
        {
            See(text);
            var line = Host.Screen.Split('\n').First(l => l.Contains(". ") && l.Contains(text));
            return int.Parse(line.Substring(0, line.IndexOf('.')));
        }

        public static void Tap(string text) => Host.Input($"tap {Number(text)}");

        public static void Type(string field, string value) => Host.Input($"type {Number(field)} {value}");

        public static void SignIn()
        {
            Start();
            Type("(Email)", Email);
            Tap("Login");
            Type("(Password)", Password);
            Tap("Sign In");
            See("[tab] Settings");
        }
    }
}
