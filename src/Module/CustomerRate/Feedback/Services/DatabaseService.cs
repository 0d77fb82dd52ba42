/*
 * Keeps a local SQLite queue of DbData rows in tamtam.db3 under the personal folder. It offers
 * insert, read-all and delete-by-id, each taken under one lock. The lock keeps the timer thread
 * and UI callers from using the shared connection at the same time.
 */
using System;
using SQLite;
using System.Collections.Generic;
using System.IO;
using App.Module.CustomerRate.Feedback.Models;

namespace App.Module.CustomerRate.Feedback.Services
{
    public class DatabaseService
    {
        #region Field
        private object _lock = new object();
        private SQLiteConnection _connection;
        #endregion

        #region Construct

        public DatabaseService()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string path = Path.Combine(folder, "tamtam.db3");

            // In sqlite-net the second argument makes DateTime values be stored as ticks.
            _connection = new SQLiteConnection(path, true);

            // Create tables
            _connection.CreateTable<DbData>();
        }
        #endregion

        public bool Save(DbData data)
        {
            lock (_lock)
            {
                // Returns true only when Insert reports at least one row written.
                return _connection.Insert(data) > 0;
            }
        }

        public List<DbData> All()
        {
            lock (_lock)
            {
                return _connection.Table<DbData>().ToList();
            }
        }

        public bool Delete(int itemId)
        {
            lock (_lock)
            {
                try
                {
                    // Deletes by primary key. An id that is not present gives 0 rows, and so
                    // false; any exception also yields false instead of being thrown.
                    return _connection.Delete<DbData>(itemId) > 0;
                } catch (Exception)
                {
                    return false;
                }
            }
        }

    }
}
