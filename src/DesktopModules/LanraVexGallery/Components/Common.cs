/*
 * Holds the page-number query key, builds thumbnail alt text, and defines plain data carriers that
 * callers fill and SocialMediaBoxController turns into lightbox script.
 */
using System.Web;

namespace LanraVex.Modules.LanraVexGallery.Common
{
    public static class UGQSIdentifier
    {
        /// <summary>The page-number query key the redirects write.</summary>
        public const string pgKey = "pg";
    }

    public static class MediaMethods
    {
        /// <summary>The thumbnail's alt text, safe for an HTML attribute: the title, else the media type.</summary>
        public static string GetAlt(string title, string mediaTypeName)
        {
            // A null or empty title falls back to the media type name. For example, the title A
            // "B" comes out as A &quot;B&quot;.
            return HttpUtility.HtmlAttributeEncode(string.IsNullOrEmpty(title) ? mediaTypeName : title);
        }
    }

    public class VideoIDSize
    {
        public string videoID;
        public string videoWidth;
        public string videoHeight;
    }

    public class SmbScriptInitOptions
    {
        public int moduleID;
        public string containerID;
        public bool requireAuthorInfo;
        public bool notifySocialGroup;
    }

    /// <summary>
    /// GenerateItemScript reads the fields it emits from this object and serialises each string
    /// through JavaScript string encoding.
    /// </summary>
    public class SmbItemInitOptions
    {
        public int moduleID;
        public int portalID;
        public int tabID;
        public int userIDVisitor;
        public int mediaID;
        public int userIDUploader;
        public int mediaPosition;
        public string thumbnailPath;
        public string title;
        public string description;
        /// <summary>
        /// The default DateTime value is emitted as an empty uploaded date rather than a formatted
        /// one.
        /// </summary>
        public System.DateTime DateUploaded;
        public string downloadUrl;
        public string itemResource;
        public string type;
        public string videoType;
        public string mWidth;
        public string mHeight;
        public string ratingValue;
        public string isRatedByCurrentUser;
        public int journaID;
        public string mediaBackURL;
    }
}
