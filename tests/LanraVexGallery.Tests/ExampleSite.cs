/*
 * Runs the example site as a child process and provides a small cookie-keeping HTTP client to
 * drive it. ExampleSite picks a free loopback port, starts example/run with PORT and SITE in its
 * environment, and waits until a gallery page answers. The "site" collection shares that one
 * instance among its test classes. Browser keeps the last page's address, text and bytes, so
 * PostBack can build the next request from the page it holds.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace LanraVexGallery.Tests
{
    /// <summary>The example site, started as the README starts it (example/run), in a fresh folder on a free loopback port.</summary>
    public sealed class ExampleSite : IDisposable
    {
        /// <summary>
        /// Static, so the walk up from the test binaries runs once, and DataAndThumbnailTests can
        /// read the schema files without starting the site.
        /// </summary>
        public static readonly string Root = FindRoot();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "lvg-site-" + Guid.NewGuid().ToString("N"));
        public readonly string Url;
        private readonly Process process;

        public ExampleSite()
        {
            // Port 0 lets the system choose a free port; the listener is stopped at once so the
            // site can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "http://127.0.0.1:" + port;
            var start = new ProcessStartInfo("bash", Path.Combine(Root, "example", "run")) { UseShellExecute = false };
            start.EnvironmentVariables["PORT"] = port.ToString();
            start.EnvironmentVariables["SITE"] = Folder;
            process = Process.Start(start);
            // Polls every 500 ms for up to three minutes.
            for (DateTime until = DateTime.UtcNow.AddMinutes(3); ; Thread.Sleep(500))
            {
                try
                {
                    // A WebException is swallowed and retried while time remains and the script is
                    // alive. After the deadline, or once the script has exited, it leaves the
                    // constructor and fails the fixture.
                    new Browser(this).Get("/Default.aspx?userImages=2");
                    return;
                }
                catch (WebException) when (DateTime.UtcNow < until && !process.HasExited)
                {
                }
            }
        }

        public void Dispose()
        {
            // SIGTERM lets the script stop the server; the wait is capped at 20 seconds before the
            // folder is deleted.
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
            process.WaitForExit(20000);
            Directory.Delete(Folder, true);
        }

        private static string FindRoot()
        {
            // BaseDirectory ends with a slash, so the path is trimmed before each
            // GetDirectoryName; otherwise the walk would not climb. Reaching the filesystem root
            // without a match leaves dir null, and Path.Combine then throws.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "example", "run"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }
    }

    /// <summary>
    /// xUnit creates one ExampleSite for every class marked [Collection("site")] and disposes it
    /// after the last of them finishes.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<ExampleSite>
    {
    }

    /// <summary>A visitor with cookies: GETs pages and posts back as the page's __doPostBack would, following redirects.</summary>
    public class Browser
    {
        private readonly ExampleSite site;
        /// <summary>
        /// All requests of one Browser share this container, so session and login cookies carry
        /// over from a page to its postback.
        /// </summary>
        private readonly CookieContainer cookies = new CookieContainer();
        public string Address;
        public string Html;
        public byte[] Body;

        public Browser(ExampleSite site)
        {
            this.site = site;
        }

        public Browser Get(string path)
        {
            return Send(path, null);
        }

        /// <summary>Posts the current page back with __EVENTTARGET set to the first control whose unique name contains target.</summary>
        public Browser PostBack(string target, string argument = "")
        {
            // ASP.NET writes quotes inside href attributes as &#39;, so the control name is read
            // between them; [^&]* keeps the match inside one call.
            Match control = Regex.Match(Html, @"__doPostBack\(&#39;([^&]*" + Regex.Escape(target) + @"[^&]*)&#39;");
            Assert.True(control.Success, "no postback target " + target);
            var form = new StringBuilder("__EVENTTARGET=" + Uri.EscapeDataString(control.Groups[1].Value) + "&__EVENTARGUMENT=" + Uri.EscapeDataString(argument));
            // Hidden inputs are matched with name either before or after id. Their values are
            // HTML-decoded and then URL-escaped, and the two event fields are skipped because they
            // were added above.
            foreach (Match field in Regex.Matches(Html, @"<input type=""hidden"" (?:name=""([^""]+)"" id=""[^""]*""|id=""[^""]*"" name=""([^""]+)"") value=""([^""]*)"""))
            {
                string name = field.Groups[1].Value + field.Groups[2].Value;
                if (name != "__EVENTTARGET" && name != "__EVENTARGUMENT") form.Append("&" + Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(WebUtility.HtmlDecode(field.Groups[3].Value)));
            }
            // The form's action is relative and writes & as &amp;, so it is decoded and given a
            // leading slash.
            string action = WebUtility.HtmlDecode(Regex.Match(Html, @"<form method=""post"" action=""([^""]*)""").Groups[1].Value);
            return Send("/" + action, Encoding.ASCII.GetBytes(form.ToString()));
        }

        private Browser Send(string path, byte[] form)
        {
            var request = (HttpWebRequest)WebRequest.Create(site.Url + path);
            request.CookieContainer = cookies;
            request.UserAgent = "Mozilla/5.0 (X11; Linux) LanraVexGallery.Tests";
            if (form != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (Stream stream = request.GetRequestStream()) stream.Write(form, 0, form.Length);
            }
            // HttpWebRequest follows redirects, so Address is the final URL. A 404 or other error
            // status raises WebException, which the download tests expect.
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var body = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(body);
                Address = response.ResponseUri.PathAndQuery;
                Body = body.ToArray();
                // Body keeps the raw bytes for file downloads; Html holds the same bytes read as
                // UTF-8.
                Html = Encoding.UTF8.GetString(Body);
            }
            return this;
        }
    }
}
