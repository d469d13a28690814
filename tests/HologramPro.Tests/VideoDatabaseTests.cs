/*
 * Exercises VideoitemDatabase by saving rows with IDs above 9000, reading them back through its
 * query methods, and deleting them in a finally block so the row count returns to its starting
 * value.
 */
using System.Linq;
using System.Threading.Tasks;
using HologramPro.Models;
using SQLite;
using Xunit;

namespace HologramPro.Tests
{
    public class VideoDatabaseTests
    {
        readonly VideoitemDatabase database = new VideoitemDatabase();

        static VideoDetails Video(int id, string category, bool isfav = false)
        {
            return new VideoDetails { ID = id, category = category, Title = "Video " + id, isfav = isfav };
        }

        [Fact]
        public async Task SavedVideosAreFoundByCategoryAllSectionAndFavourites()
        {
            // The store may already hold rows, so the count is taken first and both count checks
            // are made relative to it.
            int before = await database.getitemcount();
            await database.SaveItemAsync(Video(9001, "UnderWater"));
            await database.SaveItemAsync(Video(9002, "All", isfav: true));
            try
            {
                Assert.Equal(before + 2, await database.getitemcount());
                // The test expects the query "Under Water" to find the category "UnderWater",
                // while the next line expects lowercase "underwater" to find nothing.
                Assert.Equal(new[] { 9001 }, (await database.GetItemsAsync("Under Water")).Select(v => v.ID));
                Assert.Empty(await database.GetItemsAsync("underwater"));
                Assert.Contains(9002, (await database.GetAllItemAsync()).Select(v => v.ID));
                Assert.DoesNotContain(9001, (await database.GetAllItemAsync()).Select(v => v.ID));
                // Keeping only IDs above 9000 ignores favourites already in the store, so 9002
                // must be the only one left.
                Assert.Equal(new[] { 9002 }, (await database.GetFavItemAsync()).Select(v => v.ID).Where(id => id > 9000));
                Assert.Contains(9001, (await database.GetItemsNotDoneAsync()).Select(v => v.ID));
                Assert.Equal("UnderWater", (await database.GetItemAsync(9001)).category);
            }
            finally
            {
                // Only the ID is set here, and the null check after the finally block confirms the
                // row is still removed.
                await database.DeleteItemAsync(Video(9001, ""));
                await database.DeleteItemAsync(Video(9002, ""));
            }
            Assert.Null(await database.GetItemAsync(9001));
            Assert.Equal(before, await database.getitemcount());
        }

        [Fact]
        public async Task UpdateRewritesTheRowAndARepeatedIdFailsToSave()
        {
            var video = Video(9003, "fitness");
            await database.SaveItemAsync(video);
            try
            {
                video.isfav = true;
                // The update is expected to report exactly one changed row.
                Assert.Equal(1, await database.UpdateItemAsync(video));
                Assert.True((await database.GetItemAsync(9003)).isfav);
                // A second save with ID 9003 must throw, and the next line checks that the stored
                // row still has the category "fitness".
                await Assert.ThrowsAsync<SQLiteException>(() => database.SaveItemAsync(Video(9003, "health")));
                Assert.Equal("fitness", (await database.GetItemAsync(9003)).category);
            }
            finally
            {
                await database.DeleteItemAsync(video);
            }
        }
    }
}
