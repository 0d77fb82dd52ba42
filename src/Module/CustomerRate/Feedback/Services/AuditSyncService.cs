/*
 * Uploads queued audits from the local database to the audit service on a 60-second timer. The
 * constructor starts the timer. Each tick stops it, reads every DbData row, turns its JSON into a
 * CreateAuditRequest and sends it. It deletes the row on success and then restarts the timer. The
 * public Process() only restarts the timer.
 */
using System;
using System.Timers;
using App.Module.CustomerRate.Feedback.Models;
using Newtonsoft.Json;
using TalvoNex.Core.Models.AuditMetadata;
using TalvoNex.Core.Services.Audit;
using Xamarin.Forms;

namespace App.Module.CustomerRate.Feedback.Services
{
    public class AuditSyncService
    {
        /// <summary>
        /// The interval is in milliseconds: 60000 ms is one minute between passes. System.Timers
        /// raises Elapsed on a thread-pool thread, not on the UI thread.
        /// </summary>
        private Timer _timer = new Timer(60000);
        private AuditMetadataService _auditMetadataService = new AuditMetadataService();

        public AuditSyncService()
        {
            _timer.Elapsed += (sender, args) =>
            {
                Process(sender, args);
            };
            _timer.Start();
        }

        public void Process()
        {
            _timer.Start();
        }

        /// <summary>
        /// A null response counts as a failed upload, the same as an unsuccessful one.
        /// </summary>
        public bool SendToCloud(CreateAuditRequest request)
        {
            var response = _auditMetadataService.Create(request);
            if (response == null)
                return false;

            return response.Success;
        }

        private void Process(object sender, EventArgs args)
        {
            Console.WriteLine("Sync called");
            // The timer is stopped first so that a pass longer than a minute is not entered again
            // by the next tick. It restarts only after every row has been tried.
            _timer.Stop();

            var databaseService = DependencyService.Get<DatabaseService>();
            var items = databaseService.All();
            Console.WriteLine("Files to sync: {0}", items.Count);

            foreach (DbData item in items)
            {
                var success = false;
                // Each row has its own try. Bad JSON or an exception thrown while sending is
                // logged, the row is left in place, and the loop moves on to the next row.
                try
                {
                    Console.WriteLine("upload started");
                    var request = JsonConvert.DeserializeObject<CreateAuditRequest>(item.Data);
                    success = SendToCloud(request);
                    // The row is deleted only after a successful upload; a failed one stays queued
                    // for the next pass.
                    if (success)
                        databaseService.Delete(item.Id);
                    Console.WriteLine("upload completed");
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }

                if (success)
                    Console.WriteLine(" -> Sync Success");
                else
                    Console.WriteLine(" -> Sync ERROR");
            }

            Console.WriteLine("Sync ended");
            _timer.Start();
        }
    }
}
