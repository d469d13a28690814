/*
 * Defines the video record stored in SQLite and the class that reads and writes it.
 * VideoitemDatabase shares one lazily opened async connection across all its instances, so the
 * view models can create a new instance per operation. Its constructor blocks until the
 * VideoDetails table exists. Rows are queried by category or by the favourite flag, and updates
 * and deletes locate rows by ID.
 */
using System;
using System.Collections.Generic;
using SQLite;
using System.Linq;
using System.Threading.Tasks;

namespace HologramPro.Models
{
    public class VideoDetails
    {
        /// <summary>
        /// ID is the primary key but is not auto-incremented, so callers must supply distinct IDs.
        /// Inserting a duplicate fails on the key constraint, and UpdateAsync and DeleteAsync find
        /// the row through this key.
        /// </summary>
        [PrimaryKey]
        public int ID { get; set; }
        public string pos { get; set; }      
        public string Content { get; set; }
        public string Thumbnail { get; set; }
        public string Thumbnail_Large { get; set; }
        public string Title { get; set; }
        public string isPremium { get; set; }
        public string Description { get; set; }
        public string Duration { get; set; }
        public string Regdate { get; set; }
        public string PlayCount { get; set; }
        public string isfavicon { get; set; }
        public string avrate { get; set; }
        /// <summary>
        /// Compared exactly by the queries below, so stored values must match the space-stripped
        /// argument and its case.
        /// </summary>
        public string category { get; set; }
        public bool islike { get; set; }
        public string islikeicon { get; set; }
        public string ownrate { get; set; }
        public string Type { get; set; }
        public bool isfav { get; set; }

    }
    public class Root
    {
        public List<VideoDetails> Items { get; set; }
    }
    public class Videosmodel
    {

        public List<VideoDetails> all { get; set; }
        public List<VideoDetails> comedy { get; set; }
        public List<VideoDetails> cooking { get; set; }
        public List<VideoDetails> sports { get; set; }
        public List<VideoDetails> magicshows { get; set; }
        public List<VideoDetails> motogp { get; set; }
        public List<VideoDetails> nature { get; set; }
        public List<VideoDetails> animals { get; set; }
        public List<VideoDetails> touristic { get; set; }
        public List<VideoDetails> underWater { get; set; }
        public List<VideoDetails> beauty { get; set; }
        public List<VideoDetails> fitness { get; set; }
        public List<VideoDetails> health { get; set; }
        public List<VideoDetails> nutrition { get; set; }
        public List<VideoDetails> lifestyle { get; set; }
    }

    public static class TaskExtensions
    {
        /// <summary>
        /// Being async void, it cannot be awaited by the caller. When onException is null, the
        /// filter is false and the exception escapes onto the captured context.
        /// </summary>
        public static async void SafeFireAndForget(this Task task, bool returnToCallingContext, Action<Exception> onException = null)
        {
            try
            {
                await task.ConfigureAwait(returnToCallingContext);
            }
            catch (Exception ex) when (onException != null)
            {
                onException(ex);
            }
        }
    }
    public class VideoitemDatabase
    {

        /// <summary>
        /// Static, so every VideoitemDatabase shares one connection, opened on first access with
        /// the DBConstants path and flags.
        /// </summary>
        static readonly Lazy<SQLiteAsyncConnection> lazyInitializer = new Lazy<SQLiteAsyncConnection>(() =>
        {
            return new SQLiteAsyncConnection(DBConstants.DatabasePath, DBConstants.Flags);
        });

        static SQLiteAsyncConnection Database => lazyInitializer.Value;
        /// <summary>
        /// Also static, so the table check runs once per process rather than once per instance.
        /// </summary>
        static bool initialized = false;

        public VideoitemDatabase()
        {
            // Waited for, so the table exists before a query issued right after construction.
            InitializeAsync().Wait();


        }

        async Task InitializeAsync()
        {
            if (!initialized)
            {
                // Skips creation when the connection already maps VideoDetails; otherwise
                // CreateTablesAsync creates the table if it is missing.
                if (!Database.TableMappings.Any(m => m.MappedType.Name == typeof(VideoDetails).Name))
                {
                    await Database.CreateTablesAsync(CreateFlags.None, typeof(VideoDetails)).ConfigureAwait(false);
                }
                initialized = true;
            }
        }


        public Task<List<VideoDetails>> GetItemsAsync(string category)
        {
            string Query = "SELECT * FROM [VideoDetails] where category=? ";
            // Spaces are removed from the argument before matching, e.g. "under water" becomes
            // "underwater"; otherwise the comparison is exact.
            return Database.QueryAsync<VideoDetails>(Query, category.Replace(" ", ""));
        }
        public Task<int> getitemcount()
        {
            string Query = "SELECT count(*) FROM [VideoDetails]";
            return Database.ExecuteScalarAsync<int>(Query);
        }



        public Task<List<VideoDetails>> GetItemsNotDoneAsync()
        {
            string Query = "SELECT * FROM [VideoDetails]";
            return Database.QueryAsync<VideoDetails>(Query);
        }



        public Task<VideoDetails> GetItemAsync(int id)
        {
            // Resolves to null when no row has this ID.
            return Database.Table<VideoDetails>().Where(i => i.ID == id).FirstOrDefaultAsync();
        }
        // used for all section
        public Task<List<VideoDetails>> GetAllItemAsync()
        {
            // Matches the literal "All" as stored, unlike GetItemsAsync, which takes the category
            // from its caller.
            return Database.Table<VideoDetails>().Where(i => i.category == "All").ToListAsync();
        }
        public Task<List<VideoDetails>> GetFavItemAsync()
        {
            return Database.Table<VideoDetails>().Where(i => i.isfav == true).ToListAsync();
        }
        public Task<int> SaveItemAsync(VideoDetails item)
        {
            // Resolves to the inserted row count; it throws when the ID already exists.
            return Database.InsertAsync(item);
        }

        public Task<int> UpdateItemAsync(VideoDetails item)
        {
            // Rewrites the row with the item's ID and resolves to the number of rows changed,
            // which is 0 when no row matches.
            return Database.UpdateAsync(item);
        }

        public Task<int> DeleteItemAsync(VideoDetails item)
        {
            return Database.DeleteAsync(item);
        }
    }
}
