/*
 * Drives the module through the running example site as visitors would, checking rendered HTML,
 * the addresses that redirects end on, and files written under the site folder. All tests share
 * one site and database, so any change stays for later tests. The helper that adds galleries 6 and
 * 7 uses INSERT OR IGNORE, so calling it again is harmless, and tests check the seeded data before
 * calling it. A login query value picks the signed-in user.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using Xunit;

namespace LanraVexGallery.Tests
{
    /// <summary>The module's jobs, through the running example site (user 2 owns galleries 1-3; 3 is a member of group 10, 4 is not).</summary>
    [Collection("site")]
    public class GalleryJobTests
    {
        private readonly ExampleSite site;

        public GalleryJobTests(ExampleSite site)
        {
            this.site = site;
        }

        private Browser Visit(string path)
        {
            return new Browser(site).Get(path);
        }

        /// <summary>Gives user 4 gallery 6: an image whose description has quotes, and a YouTube video given as embed markup; and gallery 7, whose image file is gone.</summary>
        private void AddCarlsGallery()
        {
            // Writes straight into the site's SQLite file under App_Data. The video row keeps full
            // iframe markup as its media path, and gallery 7's image row points to a file that
            // does not exist.
            using (var connection = new SqliteConnection("Data Source=" + Path.Combine(site.Folder, "App_Data", "LanraVexGallery.db")))
            using (var command = new SqliteCommand("INSERT OR IGNORE INTO Galleries (GalleryID, UserID, Title) VALUES (6, 4, 'Bay'), (7, 4, 'Gone');"
                + "INSERT OR IGNORE INTO Media (MediaID, GalleryID, UserID, TypeCode, MediaTypeName, Title, Description, MediaPath, UnsafeThumbPath) VALUES"
                + " (9, 6, 4, 2, 'Image', 'Bay', 'Carl''s \"favourite\" view', '/Portals/0/images/lake.jpg', '/Portals/0/images/lake.jpg'),"
                + " (10, 6, 4, 3, 'YouTubeVideo', 'Embed', '', '<iframe width=\"560\" height=\"315\" src=\"https://www.youtube.com/embed/aqz-KE-bpKQ\"></iframe>', '/Portals/0/images/youtube.jpg'),"
                + " (11, 7, 4, 2, 'Image', 'Gone', '', '/Portals/0/images/gone.jpg', '/Portals/0/images/gone.jpg');", connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        private static string[] MediaTitles(Browser page)
        {
            // Takes the text after each lvgItemTitle element's opening tag, trimmed, in page
            // order.
            MatchCollection matches = Regex.Matches(page.Html, @"lvgItemTitle"">\s*([^<]*?)\s*<");
            var titles = new string[matches.Count];
            for (int i = 0; i < titles.Length; i++) titles[i] = matches[i].Groups[1].Value;
            return titles;
        }

        [Fact]
        public void UsersNestedGalleryListShowsCoverNameCountAndOwner()
        {
            Browser page = Visit("/Default.aspx?userImages=2");
            // The cover is gallery 1's nested-gallery thumbnail, and rendering the list writes
            // that file to disk.
            Assert.Contains("src='/Portals/0/gallery/10/NestedGalleries/1/peak.jpg'", page.Html);
            Assert.True(File.Exists(Path.Combine(site.Folder, "Portals/0/gallery/10/NestedGalleries/1/peak.jpg")));
            Assert.Contains("Mountains", page.Html);
            Assert.Contains("Images: 3", page.Html);
            Assert.Contains("Anna Berg", page.Html);
            // A group's gallery does not appear among user 3's own galleries.
            Assert.DoesNotContain("Club Meeting", Visit("/Default.aspx?userImages=3&login=4").Html);
            // A plain client with no cookies or user agent gets the same list.
            Assert.Contains("Mountains", new WebClient().DownloadString(site.Url + "/Default.aspx?userImages=2"));
            AddCarlsGallery();
            // Gallery 7 is still listed although its image file is missing; the failure is written
            // to App_Data/EventLog.txt under GetGalleryThumbPath.
            Assert.Contains("Gone", Visit("/Default.aspx?userImages=4").Html);
            Assert.Contains("GetGalleryThumbPath", File.ReadAllText(Path.Combine(site.Folder, "App_Data", "EventLog.txt")));
        }

        [Fact]
        public void OpeningAGalleryShowsItsOwnMediaAndHandsThemToTheLightbox()
        {
            // Posting the first item's open link redirects to an address that carries galleryID
            // and module.
            Browser page = Visit("/Default.aspx?userImages=2").PostBack("dlNestedCategory$ctl00$lbOpenGallery");
            Assert.Equal("/Default.aspx?userImages=2&galleryID=1&module=10", page.Address);
            // The grid shows two items here, yet the lightbox script below also lists Forest from
            // page two.
            Assert.Equal(new[] { "Peak", "Lake" }, MediaTitles(page));
            Assert.Contains("smb.init({moduleID: 10", page.Html);
            Assert.Contains("title: \"Forest\"", page.Html);
            Assert.Contains("backURL: \"/Default.aspx?userImages=2&galleryID=1&module=10&mid=10&mediaid=1\"", page.Html);
            AddCarlsGallery();
            Assert.Contains("type: \"video\", videoType: \"3\", resource: \"\\u003ciframe width=\\\"560\\\" height=\\\"315\\\" src=\\\"https://www.youtube.com/embed/aqz-KE-bpKQ\\\"\\u003e\\u003c/iframe\\u003e\", width: \"560\", height: \"315\"", Visit("/Default.aspx?userImages=4&galleryID=6&module=10").Html);
        }

        [Fact]
        public void NextAndThePagerMoveToPageTwo()
        {
            // The extra query value, which contains an escaped ampersand, must survive each
            // redirect unchanged.
            Browser page = Visit("/Default.aspx?userImages=2&galleryID=1&module=10&q=a+b%26c");
            Assert.Equal(new[] { "Forest" }, MediaTitles(page.PostBack("btnNext")));
            Assert.Equal("/Default.aspx?userImages=2&galleryID=1&module=10&q=a+b%26c&pg=2", page.Address);
            // Page$2 is the GridView's own page command; PagerGridView raises PageIndexChanged for
            // it, so the gallery moves to page two.
            page.Get("/Default.aspx?userImages=2&galleryID=1&module=10").PostBack("gvTGPagination", "Page$2");
            Assert.Equal(new[] { "Forest" }, MediaTitles(page));
            Assert.Contains("pg=2", page.Address);
            // Prev from the first page still writes pg=1.
            Assert.EndsWith("&pg=1", page.Get("/Default.aspx?userImages=2&galleryID=1&module=10").PostBack("btnPrev").Address);
        }

        [Fact]
        public void BackAndTheBreadcrumbReturnToTheGalleryList()
        {
            // Both links drop galleryID, module and pg, and land on the gallery list.
            foreach (string target in new[] { "btnBack", "lbBCTOPGallery" })
            {
                Browser page = Visit("/Default.aspx?userImages=2&galleryID=1&module=10&pg=2").PostBack(target);
                Assert.Equal("/Default.aspx?userImages=2", page.Address);
                Assert.Contains("lbOpenGallery", page.Html);
            }
        }

        [Fact]
        public void MyGalleriesLeadsTheOwnerToHisGalleryList()
        {
            // The signed-in owner viewing his own gallery sees the link; user 4 viewing that
            // owner's list does not.
            Browser page = Visit("/Default.aspx?userImages=2&galleryID=3&module=10&login=2");
            Assert.Contains("My galleries", page.Html);
            page.PostBack("lbMyGalleries");
            Assert.Equal("/Default.aspx?module=10&userImages=2", page.Address);
            Assert.Contains("Mountains", page.Html);
            Assert.DoesNotContain("lbMyGalleries", Visit("/Default.aspx?userImages=2&login=4").Html);
        }

        [Fact]
        public void NonPublicGroupGalleriesShowForMembersOnly()
        {
            // Group 10 is not public, so its member sees its gallery, while user 4 sees neither
            // the gallery nor the display block. Group 11's gallery does show to user 4.
            Assert.Contains("Club Meeting", Visit("/Default.aspx?groupImages=10&login=3").Html);
            Browser outsider = Visit("/Default.aspx?groupImages=10&login=4");
            Assert.DoesNotContain("Club Meeting", outsider.Html);
            Assert.DoesNotContain("edsUserDisplayMain", outsider.Html);
            Assert.Contains("Open Day", Visit("/Default.aspx?groupImages=11&login=4").Html);
        }

        [Fact]
        public void DownloadSendsTheMediaFile()
        {
            // Posting the first item's download link ends on the handler, whose body matches the
            // example's peak.jpg byte for byte.
            Browser page = Visit("/Default.aspx?userImages=2&galleryID=1&module=10").PostBack("dlTableGallery$ctl00$lbDownload");
            Assert.StartsWith("/DesktopModules/LanraVexGallery/Controls/dnngallerydownload.aspx?mid=", page.Address);
            Assert.Equal(File.ReadAllBytes(Path.Combine(ExampleSite.Root, "example/Portals/0/images/peak.jpg")), page.Body);
            // The mid value is kept as raw bytes so a shortened link can be built below.
            byte[] link = Convert.FromBase64String(WebUtility.UrlDecode(page.Address.Split('=')[1]));
            page = Visit("/Default.aspx?userImages=2&galleryID=2&module=10");
            // Gallery 2's first item is a video URL rather than a site file, so the handler
            // answers 404, which HttpWebRequest raises as WebException.
            var video = Assert.Throws<WebException>(() => page.PostBack("dlTableGallery$ctl00$lbDownload"));
            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)video.Response).StatusCode);
            // Dropping the last 16 bytes, one AES block, leaves a link that no longer leads to a
            // file, so the handler returns 404 again.
            var cutShort = Assert.Throws<WebException>(() => Visit("/DesktopModules/LanraVexGallery/Controls/dnngallerydownload.aspx?mid=" + WebUtility.UrlEncode(Convert.ToBase64String(link, 0, link.Length - 16))));
            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)cutShort.Response).StatusCode);
            AddCarlsGallery();
            // An embedded video gets an empty downloadUrl, even for its signed-in owner.
            Assert.Contains("10youtube.jpg\", downloadUrl: \"\"", Visit("/Default.aspx?userImages=4&galleryID=6&module=10&login=4").Html);
        }

        [Fact]
        public void ReturnFromTheItemViewOpensThePageHoldingTheImageThenPagesNormally()
        {
            // Item 3 lies on page two, so the return redirects there with pg=2, and Prev then
            // shows page one.
            Browser page = Visit("/Default.aspx?userImages=2&galleryID=1&module=10&lightboximage=3");
            Assert.Equal("/Default.aspx?userImages=2&galleryID=1&pg=2&module=10", page.Address);
            Assert.Equal(new[] { "Forest" }, MediaTitles(page));
            Assert.Equal(new[] { "Peak", "Lake" }, MediaTitles(page.PostBack("btnPrev")));
        }

        [Fact]
        public void GermanShowsTheLocalizedTitles()
        {
            // de-DE swaps in the German gallery and media titles. Lake has no German title and
            // keeps its own, and the default language shows no German.
            Assert.Contains("Berge", Visit("/Default.aspx?userImages=2&language=de-DE").Html);
            Browser gallery = Visit("/Default.aspx?userImages=2&galleryID=1&module=10&language=de-DE");
            Assert.Equal(new[] { "Gipfel", "Lake" }, MediaTitles(gallery));
            Assert.DoesNotContain("Berge", Visit("/Default.aspx?userImages=2").Html);
        }

        [Fact]
        public void MediaItemsCarryTheSocialButtons()
        {
            string html = Visit("/Default.aspx?userImages=2&galleryID=1&module=10&q=a+b%26c").Html;
            Assert.Contains("class=\"twitter-share-button\"", html);
            Assert.Contains("facebook.com/plugins/like.php", html);
            Assert.Contains("<g:plusone", html);
            Assert.Contains("class='pin-it-button'", html);
            // The share URL is the current address with mctl=lightbox and the module's ids
            // appended.
            Assert.Contains("data-url=\"/Default.aspx?userImages=2&galleryID=1&module=10&q=a+b%26c&mctl=lightbox&mid=10&ModuleId=1/\"", html);
            Assert.Contains("backURL: \"/Default.aspx?userImages=2&galleryID=1&module=10&q=a+b%26c&mid=10&mediaid=1\"", html);
            // Pinterest's media parameter is an absolute, URL-encoded address on the site's host.
            Assert.Contains("%2f&media=http%3a%2f%2f127.0.0.1", html);
            AddCarlsGallery();
            // The description is form-encoded: the apostrophe becomes %27, quotes become %22, and
            // spaces become +.
            Assert.Contains("&description=Carl%27s+%22favourite%22+view' class='pin-it-button'", Visit("/Default.aspx?userImages=4&galleryID=6&module=10").Html);
        }

        [Fact]
        public void NonNumericUserShowsNothing()
        {
            // A user value that is not a number renders no user display at all.
            Assert.DoesNotContain("edsUserDisplayMain", Visit("/Default.aspx?userImages=abc").Html);
        }

        [Fact]
        public void MissingViewerThumbIsMadeFromTheMediasOwnThumbnail()
        {
            Browser page = Visit("/Default.aspx?userImages=2&galleryID=3&module=10");
            // Gallery 3 has no viewer thumb recorded, so the page makes one from the item's own
            // thumbnail and writes it under NestedGalleries at 160 x 120.
            Assert.Contains("<img src='/Portals/0/gallery/10/NestedGalleries/6city_thumb.jpg'", page.Html);
            using (var thumb = new Bitmap(Path.Combine(site.Folder, "Portals/0/gallery/10/NestedGalleries/6city_thumb.jpg")))
            {
                Assert.Equal(new Size(160, 120), thumb.Size);
            }
        }

        [Fact]
        public void ReturnFromTheItemViewWritesTheJQueryName()
        {
            Browser page = Visit("/Default.aspx?userImages=2&galleryID=2&module=10&lightboximage=1");
            // The script that runs after the return uses the jQuery name from edsJquery.jQVersion.
            Assert.Contains("<script type='text/javascript'>jQuery(window).load(", page.Html);
        }
    }
}
