// Does SharePoint's part for the web parts: renders a page of a web holding web parts through ASP.NET run in-process
// (ApplicationHost + SimpleWorkerRequest). The web application's folder holds its web.config, its bin (this program and
// the assemblies it loads) and _CONTROLTEMPLATES (the TEMPLATE\CONTROLTEMPLATES the web part projects put beside this
// program). Every .aspx URL is a web part page whose zone renders each web part through its child controls, as
// SharePoint's chrome does; SPContext is the web (and list item) of the page's URL.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;

namespace SharePointHost
{
    public static class WebPartPages
    {
        /// <summary>The render command: the page URL, the web part types, then optionally "click" and a button's ID.</summary>
        public static string Render(string[] args)
        {
            int click = Array.IndexOf(args, "click");
            return click < 0 ? Render(args[0], args.Skip(1), null) : Render(args[0], args.Skip(1).Take(click - 1), args[click + 1]);
        }

        /// <summary>Renders the page at the URL (such as <c>web/SitePages/Live%20Dashboard.aspx</c>, or a list's
        /// <c>web/Lists/Assets/DispForm.aspx?ID=1</c>) holding the web parts; with a button's ID, posts the rendered
        /// form back through that button and gives the answer.</summary>
        public static string Render(string pageUrl, IEnumerable<string> webParts, string button)
        {
            Type[] types = webParts.Select(w => Type.GetType(w, false) ?? throw new ArgumentException("There is no web part type " + w + ".")).ToArray();
            PageHost host = (PageHost)ApplicationHost.CreateApplicationHost(typeof(PageHost), "/", Application(types));
            string[] names = types.Select(t => t.AssemblyQualifiedName).ToArray();
            string page = host.Process(pageUrl, names, null);
            return button == null ? page : host.Process(pageUrl, names, PostBack(page, button));
        }

        /// <summary>Writes the web application's folder: web.config, bin, _CONTROLTEMPLATES.</summary>
        private static string Application(IEnumerable<Type> webParts)
        {
            string source = AppDomain.CurrentDomain.BaseDirectory;
            string folder = Path.Combine(Path.GetTempPath(), "SharePointHost-" + source.GetHashCode().ToString("x8"));
            Directory.CreateDirectory(Path.Combine(folder, "bin"));
            var assemblies = new Queue<AssemblyName>(webParts.Select(t => t.Assembly.GetName()));
            assemblies.Enqueue(typeof(PageHost).Assembly.GetName());
            var copied = new HashSet<string>();
            while (assemblies.Count > 0)
            {
                AssemblyName name = assemblies.Dequeue();
                string file = new[] { ".dll", ".exe" }.Select(x => Path.Combine(source, name.Name + x)).FirstOrDefault(File.Exists);
                if (file != null && copied.Add(name.Name))
                {
                    Copy(file, Path.Combine(folder, "bin", Path.GetFileName(file)));
                    foreach (AssemblyName reference in Assembly.LoadFrom(file).GetReferencedAssemblies())
                    {
                        assemblies.Enqueue(reference);
                    }
                }
            }

            string templates = Path.Combine(source, "TEMPLATE", "CONTROLTEMPLATES");
            foreach (string file in Directory.Exists(templates) ? Directory.GetFiles(templates, "*", SearchOption.AllDirectories) : new string[0])
            {
                string target = Path.Combine(folder, "_CONTROLTEMPLATES", file.Substring(templates.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                Copy(file, target);
            }

            // The content folder is the variable's, which the application inherits. Every .aspx URL is a web part page.
            File.WriteAllText(Path.Combine(folder, "web.config"), string.Format(
                "<configuration><system.web><httpHandlers>" +
                "<remove verb=\"*\" path=\"*.aspx\" /><add verb=\"*\" path=\"*.aspx\" type=\"{0}, {1}\" /></httpHandlers></system.web></configuration>",
                typeof(WebPartPage).FullName,
                typeof(WebPartPage).Assembly.GetName().Name));
            return folder;
        }

        private static void Copy(string file, string target)
        {
            if (!File.Exists(target) || File.GetLastWriteTimeUtc(file) > File.GetLastWriteTimeUtc(target))
            {
                File.Copy(file, target, true);
            }
        }

        /// <summary>The form body posting a rendered page back: its hidden fields and the button.</summary>
        private static string PostBack(string page, string button)
        {
            Func<string, string, string> attribute = (tag, name) =>
                HttpUtility.HtmlDecode(Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"").Groups[1].Value);
            var fields = new List<string>();
            foreach (Match input in Regex.Matches(page, "<input\\s[^>]*>"))
            {
                string type = attribute(input.Value, "type");
                string name = attribute(input.Value, "name");
                if (type == "hidden" || (type == "submit" && (name == button || name.EndsWith("$" + button, StringComparison.Ordinal))))
                {
                    fields.Add(HttpUtility.UrlEncode(name) + "=" + HttpUtility.UrlEncode(attribute(input.Value, "value")));
                }
            }

            return string.Join("&", fields);
        }
    }

    /// <summary>The ASP.NET application: serves one request at a time.</summary>
    public class PageHost : MarshalByRefObject
    {
        /// <summary>Serves a GET of the URL, or a POST of the form body, for a page holding the web parts.</summary>
        public string Process(string url, string[] webParts, string form)
        {
            WebPartPage.WebParts = webParts;
            using (var output = new StringWriter())
            {
                var request = new PageRequest(new Uri(url), form, output);
                HttpRuntime.ProcessRequest(request);
                request.Done.WaitOne();
                return output.ToString();
            }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// <summary>A request for a page URL of a web, as SharePoint's web application would receive it.</summary>
    internal class PageRequest : SimpleWorkerRequest
    {
        private readonly Uri url;

        private readonly byte[] body;

        public PageRequest(Uri url, string form, TextWriter output)
            : base(Uri.UnescapeDataString(url.AbsolutePath).TrimStart('/'), url.Query.TrimStart('?'), output)
        {
            this.url = url;
            this.body = form == null ? null : Encoding.UTF8.GetBytes(form);
        }

        public ManualResetEvent Done { get; } = new ManualResetEvent(false);

        public override string GetUriPath()
        {
            return Uri.UnescapeDataString(this.url.AbsolutePath);
        }

        public override string GetFilePath()
        {
            return this.GetUriPath();
        }

        public override string GetPathInfo()
        {
            return string.Empty;
        }

        public override string GetRawUrl()
        {
            return this.url.PathAndQuery;
        }

        public override string GetServerName()
        {
            return this.url.Host;
        }

        public override int GetLocalPort()
        {
            return this.url.Port;
        }

        public override string GetHttpVerbName()
        {
            return this.body == null ? "GET" : "POST";
        }

        public override string GetKnownRequestHeader(int index)
        {
            switch (index)
            {
                case HeaderHost:
                    return this.url.Authority;
                case HeaderContentType:
                    return this.body == null ? null : "application/x-www-form-urlencoded";
                case HeaderContentLength:
                    return this.body == null ? null : this.body.Length.ToString();
                default:
                    return base.GetKnownRequestHeader(index);
            }
        }

        public override byte[] GetPreloadedEntityBody()
        {
            return this.body;
        }

        public override bool IsEntireEntityBodyIsPreloaded()
        {
            return this.body != null;
        }

        public override void EndOfRequest()
        {
            base.EndOfRequest();
            this.Done.Set();
        }
    }

    /// <summary>A web part page: a form with one zone holding the web parts.</summary>
    public class WebPartPage : Page
    {
        /// <summary>Gets or sets the assembly-qualified type names of the web parts of the pages.</summary>
        internal static string[] WebParts { get; set; }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            var zone = new Zone { ID = "Main" };
            for (int i = 0; i < WebParts.Length; i++)
            {
                var webPart = (WebPart)Activator.CreateInstance(Type.GetType(WebParts[i], true));
                webPart.ID = "WebPartWPQ" + (i + 1);
                zone.Controls.Add(webPart);
            }

            var form = new HtmlForm { ID = "aspnetForm" };
            form.Controls.Add(zone);
            this.Controls.Add(new LiteralControl("<!DOCTYPE html>\n<html><head><title>" + HttpUtility.HtmlEncode(this.Request.Url.AbsolutePath) + "</title></head><body>\n"));
            this.Controls.Add(form);
            this.Controls.Add(new LiteralControl("\n</body></html>\n"));
        }

        /// <summary>A web part zone with SharePoint's chrome: a div for each web part around its child controls.</summary>
        private class Zone : Control
        {
            protected override void Render(HtmlTextWriter writer)
            {
                foreach (WebPart webPart in this.Controls)
                {
                    writer.Write("<div class=\"ms-WPBody\" id=\"" + webPart.ClientID + "\">");
                    foreach (Control control in webPart.Controls)
                    {
                        control.RenderControl(writer);
                    }

                    writer.Write("</div>\n");
                }
            }
        }
    }
}
