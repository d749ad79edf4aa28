/*
 * Tests DataAcess queries against a SQLite database and the three thumbnail makers against
 * generated pictures. xUnit builds a new instance for each test, so every test gets its own
 * temporary folder and a fresh database; Dispose deletes the folder afterwards.
 * DataAcess.ConnectionString is static, so the constructor points it at this test's database
 * before any test code runs.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using LanraVex.Modules.LanraVexGallery;
using Mono.Data.Sqlite;
using Xunit;

namespace LanraVexGallery.Tests
{
    /// <summary>DataAcess over a fresh database built from the module's schema and the example's seed; ImageCreation on temporary pictures.</summary>
    public class DataAndThumbnailTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps the folders of different test instances apart.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lvg-test-" + Guid.NewGuid().ToString("N"));

        public DataAndThumbnailTests()
        {
            Directory.CreateDirectory(folder);
            DataAcess.ConnectionString = "Data Source=" + Path.Combine(folder, "gallery.db");
            // The schema text and the seed text are joined and run as one command on the new
            // database file, schema first.
            using (var connection = new SqliteConnection(DataAcess.ConnectionString))
            using (var command = new SqliteCommand(File.ReadAllText(Path.Combine(ExampleSite.Root, "src/DesktopModules/LanraVexGallery/Schema.sql"))
                + File.ReadAllText(Path.Combine(ExampleSite.Root, "example/seed.sql")), connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private static string[] Titles(DataSet data, string column = "Title")
        {
            // Reads one column of the first result table as strings, in row order.
            return data.Tables[0].Rows.Cast<DataRow>().Select(row => row[column].ToString()).ToArray();
        }

        [Fact]
        public void UsersMediaArePagedSortedBothWaysAndFilteredByType()
        {
            // The same query is run sorted by "Title" ascending and then descending, with
            // different trailing page arguments; each returns a two-title page.
            Assert.Equal(new[] { "Big Buck Bunny", "Forest" }, Titles(DataAcess.GetRandomAllUserImagesSortingByUserIDProc(0, 2, 10, 0, 3, false, "Title", "ASC", 1, 2, "3")));
            Assert.Equal(new[] { "Peak", "Old Town" }, Titles(DataAcess.GetRandomAllUserImagesSortingByUserIDProc(0, 2, 10, 0, 3, false, "Title", "DESC", 2, 3, "3")));
            Assert.Equal(new[] { "Big Buck Bunny", "Vimeo short" }, Titles(DataAcess.GetRandomAllUserImagesSortingByUserIDProc(0, 2, 10, 0, 3, false, "Position", "ASC", 1, 9, "1")));
            // The titles are sorted here before comparing, so the check holds whatever row order
            // the call returns when its flag is true.
            Assert.Equal(new[] { "Forest", "Lake", "Peak" }, Titles(DataAcess.GetRandomAllUserImagesSortingByUserIDProc(0, 2, 10, 1, 3, true, "Position", "ASC", 1, 9, "3")).OrderBy(t => t));
            // These are the counts per type code: "3" gives 6, "0" gives 4 and "1" gives 2.
            Assert.Equal(new[] { 6, 4, 2 }, new[] { "3", "0", "1" }.Select(type => DataAcess.GetRandomAllUserImagesSortingByUserIDProcCount(0, 2, 10, 0, 3, type)));
            // A fourth argument of 4 returns no rows rather than failing.
            Assert.Empty(Titles(DataAcess.GetRandomAllUserImagesSortingByUserIDProc(0, 2, 10, 4, 3, false, "Title", "ASC", 1, 9, "3")));
        }

        [Fact]
        public void GroupMediaAndGalleriesAreTheGroupsOnly()
        {
            // Group 10 returns only its own media and gallery, and the count agrees with the
            // single title.
            Assert.Equal(new[] { "Club Photo" }, Titles(DataAcess.GetImagesByGroupIDProc(0, 10, 10, 0, 3, false, "Title", "ASC", 1, 9, "3")));
            Assert.Equal(1, DataAcess.GetCountImagesByGroupIDProc(0, 10, 10, 0, 3, "3"));
            Assert.Equal(new[] { "Club Meeting" }, Titles(DataAcess.GetAllGalleriesWithSortingAndImageByGroupID(0, 0, "Title", "ASC", 3, 10, 10, "3")));
            // These are user 2's galleries in descending title order; type "1" leaves only the
            // gallery titled Videos.
            Assert.Equal(new[] { "Videos", "Mountains", "City" }, Titles(DataAcess.GetAllGalleriesWithSortingAndImageByUserID(0, 2, "Title", "DESC", 3, 10, "3")));
            Assert.Equal(new[] { "Videos" }, Titles(DataAcess.GetAllGalleriesWithSortingAndImageByUserID(0, 2, "Title", "DESC", 3, 10, "1")));
            // Ben's "Club Meeting" belongs to group 10: not among his own galleries and media
            Assert.Empty(Titles(DataAcess.GetAllGalleriesWithSortingAndImageByUserID(0, 3, "Title", "ASC", 4, 10, "3")));
            // User 3 also has no media of his own, and the count query agrees with zero.
            Assert.Empty(Titles(DataAcess.GetRandomAllUserImagesSortingByUserIDProc(0, 3, 10, 0, 4, false, "Title", "ASC", 1, 9, "3")));
            Assert.Equal(0, DataAcess.GetRandomAllUserImagesSortingByUserIDProcCount(0, 3, 10, 0, 4, "3"));
        }

        [Fact]
        public void RatingsAndViewerThumbMarksComeBackAsTheControlReadsThem()
        {
            DataRow peak = DataAcess.GetRandomAllUserImagesSortingByUserIDProc(0, 2, 10, 1, 3, false, "Position", "ASC", 1, 1, "3").Tables[0].Rows[0];
            // SQLite integers come back as long, so the first column is compared with 1L.
            Assert.Equal(1L, peak[0]);
            Assert.Equal(4.5m, (decimal)peak["AvgRating"]);
            Assert.Equal(4m, (decimal)peak["UserRating"]);
            Assert.Equal(DBNull.Value, peak["Image"]);
            // Records a viewer thumb for media 1 and marks it as created under 10. After that, the
            // row read with 10 carries Image, ThumbPath and a rating of 5, while reading with 11
            // in the same place still gives DBNull.
            DataAcess.UpdateViewerThumb(1, "peak.jpg");
            DataAcess.InsertUserThumbDataCreated(10, 1);
            DataRow marked = DataAcess.GetRandomAllUserImagesSortingByUserIDProc(0, 2, 10, 1, 4, false, "Position", "ASC", 1, 1, "3").Tables[0].Rows[0];
            Assert.Equal(new object[] { "/Portals/0/images/peak.jpg", "peak.jpg", 5m }, new[] { marked["Image"], marked["ThumbPath"], marked["UserRating"] });
            Assert.Equal(DBNull.Value, DataAcess.GetRandomAllUserImagesSortingByUserIDProc(0, 2, 11, 1, 4, false, "Position", "ASC", 1, 1, "3").Tables[0].Rows[0]["Image"]);
        }

        [Fact]
        public void MediaAreCountedPerTypeCode()
        {
            // Gallery 1 holds three items of code "2" and none of codes "3" to "5"; gallery 2
            // holds two items of code "3".
            Assert.Equal(new[] { 3, 0, 0, 0 }, new[] { "2", "3", "4", "5" }.Select(code => DataAcess.GetNumberOfMediaInGallery(1, code)));
            Assert.Equal(2, DataAcess.GetNumberOfMediaInGallery(2, "3"));
        }

        [Fact]
        public void LocalizedContentIsFoundPerCultureOnly()
        {
            // A de-DE translation exists for media 1 and for gallery 1 under 0 only. fr-FR, media
            // 2, and gallery 1 under 1 find none.
            Assert.True(DataAcess.CheckForMediaContentLocalization(1, "de-DE", 0));
            Assert.Equal("Gipfel", DataAcess.SelectLocalizedTitle(1, "de-DE", 0));
            Assert.False(DataAcess.CheckForMediaContentLocalization(1, "fr-FR", 0));
            Assert.False(DataAcess.CheckForMediaContentLocalization(2, "de-DE", 0));
            Assert.True(DataAcess.CheckForGalleryContentLocalization(1, "de-DE", 0));
            Assert.Equal("Berge", DataAcess.SelectLocalizedGalleryTitle(1, "de-DE", 0));
            Assert.False(DataAcess.CheckForGalleryContentLocalization(1, "de-DE", 1));
        }

        [Fact]
        public void ModuleSettingsFallBackToDefaults()
        {
            // Module 10 has stored settings. Module 99 has none, so it gets the field defaults of
            // GalleryModuleSettings.
            Assert.True(DataAcess.GetGalleryModuleSettings(10).EnableCommunityMode);
            GalleryModuleSettings none = DataAcess.GetGalleryModuleSettings(99);
            Assert.False(none.EnableCommunityMode);
            Assert.True(none.ShowTitle);
        }

        [Theory]
        [InlineData(400, 200)]
        [InlineData(200, 400)]
        public void ThumbnailsHaveTheirSizesAndLieWhereGalleryThumbPathLooks(int width, int height)
        {
            string source = Path.Combine(folder, "source.jpg");
            // A blank picture of the theory's width and height is saved as the source file.
            using (var picture = new Bitmap(width, height)) picture.Save(source);
            var made = new[]
            {
                ImageCreation.GenerateViewerThumb(folder + "/", "/Portals/0/", source, 10, "NestedGalleries", 160, 120, "9/", 80, false, 95),
                ImageCreation.SmartResizeAndCrop(folder + "/", "/Portals/0/", source, 10, "Smart", 160, 120, "9/", 80, false, 95),
                ImageCreation.CropVerticalImage(folder + "/", "/Portals/0/", source, 10, "Crop", 160, 120, "9/", 80, false, 95)
            };
            // Each maker returns the name relative to its gallery folder: the "9/" prefix plus the
            // source file name.
            Assert.All(made, name => Assert.Equal("9/source.jpg", name));
            // Fitting keeps the aspect ratio. 400 x 200 scales by min(160/400, 120/200) = 0.4 to
            // 160 x 80, and 200 x 400 scales by min(0.8, 0.3) = 0.3 to 60 x 120. The smart and
            // crop makers fill 160 x 120 exactly.
            var fit = width > height ? new Size(160, 80) : new Size(60, 120);
            foreach (var expected in new[] { Tuple.Create("NestedGalleries", fit), Tuple.Create("Smart", new Size(160, 120)), Tuple.Create("Crop", new Size(160, 120)) })
            {
                // Files are written under gallery/{module}/{kind}/ plus the returned name, inside
                // the home folder passed as the first argument.
                using (var thumb = new Bitmap(Path.Combine(folder, "gallery/10", expected.Item1, "9/source.jpg")))
                {
                    Assert.Equal(expected.Item2, thumb.Size);
                }
            }
        }
    }
}
