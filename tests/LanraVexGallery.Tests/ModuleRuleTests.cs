/*
 * Checks, through xUnit, the helper rules the gallery pages rely on: rejecting hostile query
 * values, reading YouTube and Vimeo codes and sizes, reversing download links only with the
 * matching key, failing on an unknown string-table lookup, and building the lightbox script. Each
 * test calls static helpers or a fresh controller directly, with no shared state between tests.
 */
using System;
using LanraVex.Modules.LanraVexGallery;
using LanraVex.Modules.LanraVexGallery.Common;
using Xunit;

namespace LanraVexGallery.Tests
{
    /// <summary>The rules the pages rest on: query safety, video codes, the download key, the lightbox script.</summary>
    public class ModuleRuleTests
    {
        [Theory]
        [InlineData("userImages", false)]
        [InlineData("2", false)]
        [InlineData("<script>alert(1)</script>", true)]
        [InlineData("x\" onmouseover=\"alert(1)", true)]
        [InlineData("JavaScript:alert(1)", true)]
        public void XssDetectionTellsCleanFromHostileQueryParts(string value, bool hostile)
        {
            Assert.Equal(hostile, StringHelpers.IsXSSAttack(value));
        }

        /// <summary>
        /// Bare URLs carry no size, so the expected 854 by 480 is the helper's default, while an
        /// iframe's width and height attributes are read as given.
        /// </summary>
        [Theory]
        [InlineData("https://www.youtube.com/watch?v=aqz-KE-bpKQ&t=10", "aqz-KE-bpKQ", "854", "480")]
        [InlineData("https://youtu.be/aqz-KE-bpKQ", "aqz-KE-bpKQ", "854", "480")]
        [InlineData("<iframe width=\"560\" height=\"315\" src=\"https://www.youtube.com/embed/aqz-KE-bpKQ\"></iframe>", "aqz-KE-bpKQ", "560", "315")]
        public void YouTubeCodeComesFromUrlsAndEmbeds(string mediaPath, string id, string width, string height)
        {
            VideoIDSize video = StringHelpers.GetYouTubeCode(mediaPath);
            Assert.Equal(new[] { id, width, height }, new[] { video.videoID, video.videoWidth, video.videoHeight });
        }

        [Fact]
        public void VimeoCodeComesFromPageAndPlayerUrls()
        {
            // A page URL is checked only for its ID.
            Assert.Equal("76979871", StringHelpers.GetVimeoCode("https://vimeo.com/76979871").videoID);
            VideoIDSize embed = StringHelpers.GetVimeoCode("<iframe src=\"https://player.vimeo.com/video/76979871\" width=\"640\" height=\"360\"></iframe>");
            Assert.Equal(new[] { "76979871", "640", "360" }, new[] { embed.videoID, embed.videoWidth, embed.videoHeight });
        }

        [Fact]
        public void DownloadLinkDecryptsOnlyWithTheControlsKey()
        {
            byte[] link = StringHelpers.Encryption("/Portals/0/images/peak.jpg", "p2Lq9");
            Assert.Equal("/Portals/0/images/peak.jpg", StringHelpers.Decryption(link, "p2Lq9"));
            // Encrypting the same path with the same key twice must give different bytes, so
            // stored links cannot be compared byte for byte.
            Assert.NotEqual(link, StringHelpers.Encryption("/Portals/0/images/peak.jpg", "p2Lq9"));
            // With the wrong key, either the decryption throws or the wrong text makes
            // Assert.Equal throw; both outcomes pass.
            Assert.ThrowsAny<Exception>(() => Assert.Equal("/Portals/0/images/peak.jpg", StringHelpers.Decryption(link, "other")));
        }

        [Fact]
        public void UnknownStringTableKeyIsAnError()
        {
            // Asserts that these arguments raise KeyNotFoundException rather than returning a
            // fallback value.
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => LanraVexGale.eXVal("1", "2"));
        }

        [Fact]
        public void LightboxScriptHoldsEveryItemEscaped()
        {
            var box = new SocialMediaBoxController();
            var options = new SmbScriptInitOptions { moduleID = 10, containerID = "ctl01_dlTableGallery" };
            // The whole script is built as the init fragment, then the item objects joined by a
            // comma, then the closing fragment.
            string script = box.GenerateScriptInit(options, false, null)
                + box.GenerateItemScript(new SmbItemInitOptions { mediaID = 1, type = "image", title = "Say \"hi\"</script>", itemResource = "/a.jpg" }) + ","
                + box.GenerateItemScript(new SmbItemInitOptions { mediaID = 2, type = "video", videoType = "3", itemResource = "aqz-KE-bpKQ", mWidth = "854", mHeight = "480" })
                + box.GenerateScriptEnd(options);
            Assert.StartsWith("<script type=\"text/javascript\">smb.init({moduleID: 10, containerID: \"ctl01_dlTableGallery\"", script);
            Assert.Contains("{mediaID: 1, position: 0, type: \"image\"", script);
            Assert.Contains("title: \"Say \\\"hi\\\"\\u003c/script\\u003e\"", script);
            Assert.Contains("{mediaID: 2, position: 0, type: \"video\", videoType: \"3\", resource: \"aqz-KE-bpKQ\", width: \"854\", height: \"480\"", script);
            // The closing fragment ends the item array and the init call before the tag.
            Assert.EndsWith("}]});</script>", script);
            // Exactly one closing tag may appear, the final one, which shows the item text added
            // none.
            Assert.Equal(1, script.Split(new[] { "</script>" }, StringSplitOptions.None).Length - 1);
        }
    }
}
