using System;
using System.IO;
using System.Web;

namespace LanraVex.Modules.LanraVexGallery
{
    /// <summary>
    /// dnngallerydownload.aspx: decrypts "mid" with the control's download key and sends that media file as an attachment.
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
            context.Response.ContentType = "application/octet-stream";
            context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + Path.GetFileName(file) + "\"");
            context.Response.TransmitFile(context.Server.MapPath(file));
        }
    }
}
