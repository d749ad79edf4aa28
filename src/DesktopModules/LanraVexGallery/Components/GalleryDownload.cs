using System;
using System.IO;
using System.Security.Cryptography;
using System.Web;

namespace LanraVex.Modules.LanraVexGallery
{
    /// <summary>
    /// dnngallerydownload.aspx: decrypts "mid" with the site's download key and sends that media file as an attachment;
    /// 404 Not Found, as for a missing file, when "mid" does not decrypt with that key or the media path is not a file of the site (a video's URL).
    /// </summary>
    public class GalleryDownload : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            // Request.QueryString has already URL-decoded "mid", which turns the encoded "+" and
            // "/" back into Base64 characters.
            byte[] encrypted = Convert.FromBase64String(context.Request.QueryString["mid"]);
            string file = null;
            string path;
            try
            {
                // A wrong key or damaged data throws CryptographicException when the padding is
                // checked, and data shorter than one IV throws ArgumentException; both end in 404.
                file = StringHelpers.Decryption(encrypted, StringHelpers.DownloadKey);
                // MapPath throws HttpException for an absolute URL such as a video link, so those
                // also end in 404.
                path = context.Server.MapPath(file);
            }
            catch (Exception e) when (e is HttpException || e is ArgumentException || e is CryptographicException)
            {
                path = null;
            }
            if (path == null || !File.Exists(path))
            {
                context.Response.StatusCode = 404;
                context.Response.StatusDescription = "Not Found";
                return;
            }
            context.Response.ContentType = "application/octet-stream";
            // The download name comes from the decrypted virtual path, not from the mapped disk
            // path.
            context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + Path.GetFileName(file) + "\"");
            context.Response.TransmitFile(path);
        }
    }
}
