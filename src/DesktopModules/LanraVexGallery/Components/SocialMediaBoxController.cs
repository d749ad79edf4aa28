/*
 * Turns a module's settings and the viewer's rights into script text for the client lightbox.
 * loadSettingsAndPermissions reads the settings row through DataAcess and stores locale and
 * control path, which GenerateDataInit later emits. GenerateScriptInit, one GenerateItemScript per
 * item and GenerateScriptEnd together build one smb.init call. Every string passes through Js,
 * which escapes it and wraps it in double quotes.
 */
using System.Globalization;
using System.Web;
using LanraVex.Modules.LanraVexGallery.Common;

namespace LanraVex.Modules.LanraVexGallery
{
    /// <summary>
    /// Only ShowUploaderInfo is emitted by GenerateDataInit; the other flags are filled for callers
    /// to read.
    /// </summary>
    public class SmbMainSettings
    {
        public bool ShowTitle;
        public bool ShowDescription;
        public bool ShowUploaderInfo;
        public bool ShowTwitter;
        public bool ShowGooglePlus;
        public bool ShowLinkedin;
        public bool ShowPinterst;
    }

    public class SmbPermissions
    {
        public bool AllowToDownload;
    }

    /// <summary>
    /// The lightbox's server side: loads the module's lightbox settings and the viewer's permissions, and writes the
    /// script that hands the gallery's items to js/smb.js.
    /// </summary>
    public class SocialMediaBoxController
    {
        private readonly string applicationRoot;
        private readonly string applicationUrl;
        private string locale = "";
        private string controlPath = "";
        /// <summary>
        /// Callers set this before GenerateDataInit. Otherwise an empty string is emitted.
        /// </summary>
        public string pageURL = "";
        public SmbMainSettings smbMainSettings = new SmbMainSettings();
        public SmbPermissions smbPermissions = new SmbPermissions();

        /// <summary>
        /// Defaults to the application root "/" and an empty application URL.
        /// </summary>
        public SocialMediaBoxController() : this("/", "")
        {
        }

        public SocialMediaBoxController(string applicationRoot, string applicationUrl)
        {
            this.applicationRoot = applicationRoot;
            this.applicationUrl = applicationUrl;
        }

        /// <summary>
        /// Must run before GenerateDataInit. Until then locale and controlPath stay empty and the
        /// settings flags stay false.
        /// </summary>
        public void loadSettingsAndPermissions(int portalId, int moduleId, int userId, bool isAdmin, string locale, string controlPath)
        {
            GalleryModuleSettings settings = DataAcess.GetGalleryModuleSettings(moduleId);
            smbMainSettings = new SmbMainSettings
            {
                ShowTitle = settings.ShowTitle,
                ShowDescription = settings.ShowDescription,
                ShowUploaderInfo = settings.ShowUploaderInfo,
                ShowTwitter = settings.ShowTwitter,
                ShowGooglePlus = settings.ShowGooglePlus,
                ShowLinkedin = settings.ShowLinkedin,
                ShowPinterst = settings.ShowPinterest
            };
            // admins have every permission; others download when the module allows it to registered users
            smbPermissions = new SmbPermissions { AllowToDownload = isAdmin || (settings.AllowDownload && userId != -1) };
            this.locale = locale;
            this.controlPath = controlPath;
        }

        /// <summary>The lightbox's settings for this module on the page.</summary>
        public string GenerateDataInit(int moduleId)
        {
            // Here moduleId is written as a bare number. Every string is JSON-quoted, so a quote
            // in pageURL cannot end the literal early.
            return "<script type=\"text/javascript\">smb.data(" + moduleId + ", {locale: " + Js(locale)
                + ", applicationRoot: " + Js(applicationRoot) + ", applicationUrl: " + Js(applicationUrl)
                + ", controlPath: " + Js(controlPath) + ", pageURL: " + Js(pageURL)
                + ", showUploaderInfo: " + Js(smbMainSettings.ShowUploaderInfo) + ", allowToDownload: " + Js(smbPermissions.AllowToDownload)
                + "});</script>";
        }

        /// <summary>Opens the script; the items follow, joined by ",", then GenerateScriptEnd.</summary>
        public string GenerateScriptInit(SmbScriptInitOptions options, bool autoOpen, object openPosition)
        {
            // A null openPosition is written as the bare number 0. Any other value is written as a
            // quoted string of its ToString text.
            return "<script type=\"text/javascript\">smb.init({moduleID: " + options.moduleID + ", containerID: " + Js(options.containerID)
                + ", requireAuthorInfo: " + Js(options.requireAuthorInfo) + ", notifySocialGroup: " + Js(options.notifySocialGroup)
                + ", autoOpen: " + Js(autoOpen) + ", openPosition: " + (openPosition == null ? "0" : Js(openPosition.ToString())) + ", items: [";
        }

        public string GenerateItemScript(SmbItemInitOptions item)
        {
            // The short date pattern follows the server thread's current culture, so the same item
            // can show a different date text on another server.
            return "{mediaID: " + item.mediaID + ", position: " + item.mediaPosition + ", type: " + Js(item.type)
                + ", videoType: " + Js(item.videoType) + ", resource: " + Js(item.itemResource)
                + ", width: " + Js(item.mWidth) + ", height: " + Js(item.mHeight)
                + ", title: " + Js(item.title) + ", description: " + Js(item.description)
                + ", uploaded: " + Js(item.DateUploaded == default(System.DateTime) ? "" : item.DateUploaded.ToString("d", CultureInfo.CurrentCulture))
                + ", thumbnail: " + Js(item.thumbnailPath) + ", downloadUrl: " + Js(item.downloadUrl)
                + ", rating: " + Js(item.ratingValue) + ", userRating: " + Js(item.isRatedByCurrentUser)
                + ", backURL: " + Js(item.mediaBackURL) + "}";
        }

        /// <summary>
        /// Closes the items array and the init call opened by GenerateScriptInit.
        /// </summary>
        public string GenerateScriptEnd(SmbScriptInitOptions options)
        {
            return "]});</script>";
        }

        private static string Js(string value)
        {
            // A null value is emitted as "", and the true argument adds the surrounding double
            // quotes.
            return HttpUtility.JavaScriptStringEncode(value ?? "", true);
        }

        private static string Js(bool value)
        {
            return value ? "true" : "false";
        }
    }
}
