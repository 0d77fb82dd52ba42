// Stand-in for the Android API members that FileExport calls (Mono.Android is not served here).
// The context's cache folder lies under the personal folder; starting an activity prints the
// chooser's title, MIME type and file.
using System;
using System.IO;
using Stubs;

namespace Android.App
{
    public static class Application
    {
        public static Content.Context Context { get; } = new Content.Context();
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1,
        ClearTop = 0x4000000,
        NewTask = 0x10000000
    }

    public class Context
    {
        /// <summary>
        /// Android may give null when shared storage is missing; this stub always creates a folder
        /// and returns it.
        /// </summary>
        public Java.IO.File ExternalCacheDir
        {
            get
            {
                var path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "cache");
                Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }

        /// <summary>
        /// Nothing is launched here, unlike Android, which starts the chosen activity.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            var target = intent.Target ?? intent;
            Host.Current.Print($"[share] {intent.Title}: {target.Type} {target.Stream}");
        }
    }

    public class Intent
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";

        public Intent(string action)
        {
            Action = action;
        }

        public string Action { get; }
        public string Type { get; private set; }
        public string Title { get; private set; }
        public Intent Target { get; private set; }
        public Net.Uri Stream { get; private set; }
        public ActivityFlags Flags { get; private set; }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent PutExtra(string name, Net.Uri value)
        {
            if (name == ExtraStream)
            {
                Stream = value;
            }
            return this;
        }

        /// <summary>
        /// The value is dropped in this stub, unlike Android, which stores the text extra in the
        /// intent.
        /// </summary>
        public Intent PutExtra(string name, string value)
        {
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public static Intent CreateChooser(Intent target, string title)
        {
            return new Intent("android.intent.action.CHOOSER") { Target = target, Title = title };
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string _value;

        Uri(string value)
        {
            _value = value;
        }

        public static Uri Parse(string value)
        {
            return new Uri(value);
        }

        public override string ToString()
        {
            return _value;
        }
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }
}
