/*
 * Holds the SQLite file name, open flags and full path that VideoitemDatabase uses to open its
 * connection.
 */
using SQLite;
using System;
using System.IO;

namespace HologramPro.Models
{
    public class DBConstants
    {
        public const string DatabaseFilename = "TodoSQLite.db3";

        public const SQLiteOpenFlags Flags =
            SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.SharedCache;

        /// <summary>
        /// Recomputed on each read by joining the file name onto the local application data folder.
        /// </summary>
        public static string DatabasePath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), DatabaseFilename);
    }
}
