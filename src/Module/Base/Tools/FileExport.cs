/*
 * Shares a file through Android's chooser. Show picks a MIME type from the extension, moves the
 * file into the external cache under a fixed name, and starts a send intent whose stream extra
 * points at it.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Java.IO;
using App.Module.Base.Tools;
using File = System.IO.File;

namespace App.Module.Base.Tools
{
    public class FileExport
    {
        readonly Context _context;

        public FileExport()
        {
            _context = global::Android.App.Application.Context;
        }

        public Task Show(string title, string message, string filePath)
        {
            var ext = Path.GetExtension(filePath);
            string mimetype;
            // Only .pdf and .png are matched, case-sensitively; other extensions, such as ".PDF",
            // fall back to application/octet-stream.
            switch (ext)
            {
                case ".pdf":
                    mimetype = "application/pdf";
                    break;
                case ".png":
                    mimetype = "image/png";
                    break;
                default:
                    mimetype = "application/octet-stream";
                    break;
            }

            var externalCacheDir = _context.ExternalCacheDir.Path;
            // The name is always "audit" plus the extension, so each export replaces the previous
            // one; report.pdf becomes audit.pdf.
            var newFile = Path.Combine(externalCacheDir, "audit" + ext);
            if (File.Exists(newFile))
            {
                File.Delete(newFile);
            }

            // Moves rather than copies, so the file no longer exists at filePath afterwards.
            File.Move(filePath, newFile);

            var intent = new Intent(Intent.ActionSend);
            intent.SetType(mimetype);

            intent.PutExtra(Intent.ExtraStream, global::Android.Net.Uri.Parse("file://" + newFile));
            intent.PutExtra(Intent.ExtraText, string.Empty);
            intent.PutExtra(Intent.ExtraSubject, message ?? string.Empty);

            var chooserIntent = Intent.CreateChooser(intent, title ?? string.Empty);

            chooserIntent.SetFlags(ActivityFlags.GrantReadUriPermission);
            chooserIntent.SetFlags(ActivityFlags.ClearTop);
            chooserIntent.SetFlags(ActivityFlags.NewTask);

            _context.StartActivity(chooserIntent);

            // Completes as soon as the chooser starts, without waiting for the user's choice.
            return Task.FromResult(true);
        }
    }
}
