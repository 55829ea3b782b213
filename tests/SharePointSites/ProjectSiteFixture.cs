/*
 * Gives the test class one root site of its own under a random eight-hex-digit name, so that runs
 * never share a URL, content file or RCE folder. The host Farm creates the site with that RCE
 * folder and then one project web beneath it. Root and Web open a new SPSite on each read. Dispose
 * removes the content file and the RCE folder with all it holds.
 */
namespace ContentManager.Tests.SharePointSites
{
    using System;
    using System.IO;
    using Microsoft.SharePoint;
    using SharePointHost;

    /// <summary>A root site of its own (unique URL and RCE magic folder) with one project web, made by the SharePoint host.</summary>
    public sealed class ProjectSiteFixture : IDisposable
    {
        private readonly string contentFile;

        public ProjectSiteFixture()
        {
            string name = "mmpcm-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            this.SiteUrl = "http://localhost/sites/" + name;
            this.WebUrl = this.SiteUrl + "/project1";
            this.RceFolder = Path.Combine(Path.GetTempPath(), name);
            // Called before the Farm calls, because it creates the content folder and sets the
            // SharePointContentFolder variable for the site about to be made.
            this.contentFile = SharePointContent.ContentFile(name);
            // The folder must exist before NewSite, which is given its path for the root site.
            Directory.CreateDirectory(this.RceFolder);
            Farm.NewSite(this.SiteUrl, "MMPCM", this.RceFolder);
            Farm.NewWeb(this.SiteUrl, "project1", "Project 1", "First project");
        }

        public string SiteUrl { get; private set; }

        public string WebUrl { get; private set; }

        public string RceFolder { get; private set; }

        public SPWeb Root
        {
            get { return new SPSite(this.SiteUrl).RootWeb; }
        }

        public SPWeb Web
        {
            get { return new SPSite(this.WebUrl).OpenWeb(); }
        }

        /// <summary>
        /// The recursive delete also removes any XML files the approval workflow saved into the RCE
        /// folder.
        /// </summary>
        public void Dispose()
        {
            File.Delete(this.contentFile);
            Directory.Delete(this.RceFolder, true);
        }
    }
}
