// Stand-in for Microsoft.SharePoint.Navigation (SharePoint 2010 server object model): a web's quick launch is a
// <QuickLaunch NextNodeId="..."> element of the Web in the content file, holding <Node Id Title Url> elements
// (children nest). The host writes the template's navigation bars (ids below 2000); added nodes number on from 2001.
namespace Microsoft.SharePoint.Navigation
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>The navigation of a web.</summary>
    public class SPNavigation
    {
        /// <summary>Initializes a new instance of the <see cref="SPNavigation"/> class.</summary>
        /// <param name="web">The Web element.</param>
        internal SPNavigation(XElement web)
        {
            this.Root = web.Element("QuickLaunch");
        }

        /// <summary>Gets the top nodes of the quick launch.</summary>
        public SPNavigationNodeCollection QuickLaunch
        {
            get { return new SPNavigationNodeCollection(this, this.Root); }
        }

        /// <summary>Gets the QuickLaunch element.</summary>
        internal XElement Root { get; private set; }

        /// <summary>Finds a node anywhere in the navigation.</summary>
        /// <param name="id">The node id.</param>
        /// <returns>The node, or null.</returns>
        public SPNavigationNode GetNodeById(int id)
        {
            XElement node = this.Root.Descendants("Node").FirstOrDefault(n => ContentStore.ToInt(ContentStore.Attr(n, "Id")) == id);
            return node == null ? null : new SPNavigationNode(this, node);
        }

        /// <summary>Gives the next free node id.</summary>
        /// <returns>The id.</returns>
        internal int NextId()
        {
            int next = Math.Max(2001, ContentStore.ToInt(ContentStore.Attr(this.Root, "NextNodeId")));
            this.Root.SetAttributeValue("NextNodeId", next + 1);
            return next;
        }
    }

    /// <summary>A navigation link.</summary>
    public class SPNavigationNode
    {
        private readonly SPNavigation navigation;

        /// <summary>Initializes a new instance of the <see cref="SPNavigationNode"/> class, not yet in a navigation.</summary>
        /// <param name="title">The title.</param>
        /// <param name="url">The link.</param>
        /// <param name="isExternal">Whether the link leaves the site collection (the callers' links do not).</param>
        public SPNavigationNode(string title, string url, bool isExternal)
        {
            this.Element = new XElement("Node", new XAttribute("Title", title), new XAttribute("Url", url));
        }

        /// <summary>Initializes a new instance of the <see cref="SPNavigationNode"/> class over a stored node.</summary>
        /// <param name="navigation">The navigation.</param>
        /// <param name="element">The Node element.</param>
        internal SPNavigationNode(SPNavigation navigation, XElement element)
        {
            this.navigation = navigation;
            this.Element = element;
        }

        /// <summary>Gets the title.</summary>
        public string Title
        {
            get { return ContentStore.Attr(this.Element, "Title"); }
        }

        /// <summary>Gets the child nodes of an added node.</summary>
        public SPNavigationNodeCollection Children
        {
            get { return new SPNavigationNodeCollection(this.navigation, this.Element); }
        }

        /// <summary>Gets the Node element.</summary>
        internal XElement Element { get; private set; }
    }

    /// <summary>The nodes under a navigation node (or the quick launch's top nodes).</summary>
    public class SPNavigationNodeCollection : IEnumerable<SPNavigationNode>
    {
        private readonly XElement parent;

        /// <summary>Initializes a new instance of the <see cref="SPNavigationNodeCollection"/> class.</summary>
        /// <param name="navigation">The navigation.</param>
        /// <param name="parent">The QuickLaunch or Node element.</param>
        internal SPNavigationNodeCollection(SPNavigation navigation, XElement parent)
        {
            this.Navigation = navigation;
            this.parent = parent;
        }

        /// <summary>Gets the navigation the nodes belong to.</summary>
        public SPNavigation Navigation { get; private set; }

        /// <summary>Adds a new node first and stores it.</summary>
        /// <param name="node">The new node.</param>
        /// <returns>The stored node.</returns>
        public SPNavigationNode AddAsFirst(SPNavigationNode node)
        {
            XElement element = new XElement(node.Element);
            element.SetAttributeValue("Id", this.Navigation.NextId());
            this.parent.AddFirst(element);
            ContentStore.Save(this.parent);
            return new SPNavigationNode(this.Navigation, element);
        }

        /// <summary>Removes a stored node (with its children) and stores the change.</summary>
        /// <param name="node">The node.</param>
        public void Delete(SPNavigationNode node)
        {
            node.Element.Remove();
            ContentStore.Save(this.parent);
        }

        /// <summary>Enumerates the nodes.</summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<SPNavigationNode> GetEnumerator()
        {
            return this.parent.Elements("Node").Select(n => new SPNavigationNode(this.Navigation, n)).ToList().GetEnumerator();
        }

        /// <summary>Enumerates the nodes.</summary>
        /// <returns>The enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}

namespace Microsoft.SharePoint
{
    using Microsoft.SharePoint.Navigation;

    /// <summary>A web: its navigation.</summary>
    public partial class SPWeb
    {
        /// <summary>Gets the navigation.</summary>
        public SPNavigation Navigation
        {
            get { return new SPNavigation(this.Element); }
        }
    }
}
