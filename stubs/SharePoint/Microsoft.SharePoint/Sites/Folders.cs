// Stand-in for Microsoft.SharePoint.SPFolder and SPFile (SharePoint 2010 server object model): a web's root folder
// keeps its welcome page as the WelcomePage attribute of the Web; a library item's file is named by its FileLeafRef
// value and lies under the library's Url.
namespace Microsoft.SharePoint
{
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>A folder: the root folder of a web.</summary>
    public partial class SPFolder
    {
        private readonly XElement web;

        /// <summary>Initializes a new instance of the <see cref="SPFolder"/> class.</summary>
        /// <param name="web">The Web element.</param>
        internal SPFolder(XElement web)
        {
            this.web = web;
        }

        /// <summary>Gets or sets the page the folder's URL opens, relative to the folder.</summary>
        public string WelcomePage
        {
            get { return ContentStore.Attr(this.web, "WelcomePage") ?? string.Empty; }
            set { this.web.SetAttributeValue("WelcomePage", value); }
        }

        /// <summary>Writes the folder's changes.</summary>
        public void Update()
        {
            ContentStore.Save(this.web);
        }
    }

    /// <summary>The file of a library item.</summary>
    public partial class SPFile
    {
        /// <summary>Initializes a new instance of the <see cref="SPFile"/> class.</summary>
        /// <param name="name">The file name.</param>
        internal SPFile(string name)
        {
            this.Name = name;
        }

        /// <summary>Gets the file name.</summary>
        public string Name { get; private set; }
    }

    /// <summary>A web: its root folder.</summary>
    public partial class SPWeb
    {
        /// <summary>Gets the root folder.</summary>
        public SPFolder RootFolder
        {
            get { return new SPFolder(this.Element); }
        }
    }

    /// <summary>An item of a list: its file and URL.</summary>
    public partial class SPListItem
    {
        /// <summary>Gets the file of a library item; null for a list item.</summary>
        public SPFile File
        {
            get
            {
                string name = ContentStore.GetValue(this.Element, "FileLeafRef");
                return name == null ? null : new SPFile(name);
            }
        }

        /// <summary>Gets the item's URL relative to the web: the file's, or the list's display form's.</summary>
        public string Url
        {
            get
            {
                string list = ContentStore.Attr(this.ParentList.Element, "Url");
                string name = ContentStore.GetValue(this.Element, "FileLeafRef");
                return name != null ? list + "/" + name : list + "/DispForm.aspx?ID=" + this.ID;
            }
        }
    }
}
