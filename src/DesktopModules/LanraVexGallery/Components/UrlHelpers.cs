using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace LanraVex.Modules.LanraVexGallery
{
    public static class UrlHelpers
    {
        /// <summary>Redirects without aborting the thread, so the caller's try/catch sees no ThreadAbortException.</summary>
        public static void Redirect(HttpResponse response, string url)
        {
            response.Redirect(url, false);
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }
    }

    public static class edsJquery
    {
        /// <summary>The name of the jQuery object written into emitted scripts.</summary>
        public const string jQVersion = "jQuery";
    }

    /// <summary>Puts style sheets into the page's head and scripts into its form, each once.</summary>
    public class ResourceManager
    {
        private readonly Page page;

        public ResourceManager(Page page)
        {
            this.page = page;
        }

        public void RegisterStyleSheet(string url)
        {
            if (page.Items["css:" + url] != null) return;
            page.Items["css:" + url] = true;
            var link = new HtmlLink { Href = url };
            link.Attributes["rel"] = "stylesheet";
            link.Attributes["type"] = "text/css";
            page.Header.Controls.Add(link);
        }

        public void RegisterScript(string url)
        {
            page.ClientScript.RegisterClientScriptInclude(typeof(ResourceManager), url, url);
        }

        public void ExplicitlyRegisterScript(string url)
        {
            RegisterScript(url);
        }
    }
}
