using System;
using System.IO;
using System.Web;

namespace LanraVex.Modules.LanraVexGallery
{
    /// <summary>
    /// dnngallerydownload.aspx: decrypts "mid" with the control's download key and sends that media file as an attachment;
    /// 404 Not Found when the media path is not a file of the site (a video's URL).
    /// </summary>
    public class GalleryDownload : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            byte[] encrypted = Convert.FromBase64String(context.Request.QueryString["mid"]);
            string file = StringHelpers.Decryption(encrypted, LanraVexGale.eXVal("845030202.320389597", "-2144603897.53384629"));
            string path;
            try
            {
                path = context.Server.MapPath(file);
            }
            catch (HttpException)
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
            context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + Path.GetFileName(file) + "\"");
            context.Response.TransmitFile(path);
        }
    }
}
