/*
 * Opens the app's SQLite file and makes sure the section and entry tables exist, each time a
 * connection is asked for.
 */
using System;
using System.IO;
using obnetra.Persistent.Entities;
using SQLite;

namespace obnetra.Persistent
{
    public class SqliteAndroid : ISqlite
    {
        /// <summary>
        /// Settable; the tests swap in a temp file before any connection opens.
        /// </summary>
        public static string DatabasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), "obnetra.db3");

        public SQLiteConnection GetConnection()
        {
            var connection = new SQLiteConnection(DatabasePath);
            connection.CreateTable<SectionModel>();
            // Tables and rows that already exist stay in place.
            connection.CreateTable<EntryModel>();
            return connection;
        }
    }
}
