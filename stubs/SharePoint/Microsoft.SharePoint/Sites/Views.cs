// Stand-in for Microsoft.SharePoint.SPView and SPViewCollection (SharePoint 2010 server object model): a view is a
// <View Id Name RowLimit Paged DefaultView> element of a List in the content file, holding <ViewFields> and <Query>.
namespace Microsoft.SharePoint
{
    using System;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>A view of a list.</summary>
    public partial class SPView
    {
        /// <summary>Initializes a new instance of the <see cref="SPView"/> class.</summary>
        /// <param name="element">The View element.</param>
        internal SPView(XElement element)
        {
            this.Element = element;
        }

        /// <summary>Gets the view id.</summary>
        public Guid ID
        {
            get { return ContentStore.ToGuid(ContentStore.Attr(this.Element, "Id")); }
        }

        /// <summary>Gets the CAML query (the Where clause and ordering).</summary>
        public string Query
        {
            get { return string.Concat(this.Element.Elements("Query").Nodes()); }
        }

        /// <summary>Gets the View element.</summary>
        internal XElement Element { get; private set; }
    }

    /// <summary>The views of a list.</summary>
    public partial class SPViewCollection
    {
        private readonly XElement list;

        /// <summary>Initializes a new instance of the <see cref="SPViewCollection"/> class.</summary>
        /// <param name="list">The List element.</param>
        internal SPViewCollection(XElement list)
        {
            this.list = list;
        }

        /// <summary>Gets a view by position.</summary>
        /// <param name="index">The index.</param>
        /// <returns>The view.</returns>
        public SPView this[int index]
        {
            get { return new SPView(this.list.Elements("View").ElementAt(index)); }
        }

        /// <summary>Gets a view by name.</summary>
        /// <param name="strDisplayName">The name.</param>
        /// <returns>The view.</returns>
        public SPView this[string strDisplayName]
        {
            get
            {
                XElement view = this.list.Elements("View").FirstOrDefault(v => ContentStore.Attr(v, "Name") == strDisplayName);
                if (view == null)
                {
                    throw new ArgumentException("Value does not fall within the expected range. View: " + strDisplayName);
                }

                return new SPView(view);
            }
        }

        /// <summary>Creates a view and stores it.</summary>
        /// <param name="strViewName">The name.</param>
        /// <param name="strCollViewFields">The internal names of the shown fields.</param>
        /// <param name="strQuery">The CAML query.</param>
        /// <param name="iRowLimit">The number of rows a page shows.</param>
        /// <param name="bPaged">Whether the view pages.</param>
        /// <param name="bMakeViewDefault">Whether it becomes the list's default view (the callers' views do not).</param>
        /// <returns>The view.</returns>
        public SPView Add(string strViewName, StringCollection strCollViewFields, string strQuery, uint iRowLimit, bool bPaged, bool bMakeViewDefault)
        {
            XElement view = new XElement(
                "View",
                new XAttribute("Id", Guid.NewGuid()),
                new XAttribute("Name", strViewName),
                new XAttribute("RowLimit", iRowLimit),
                new XAttribute("Paged", bPaged ? "TRUE" : "FALSE"),
                new XElement("ViewFields", strCollViewFields.Cast<string>().Select(f => new XElement("FieldRef", new XAttribute("Name", f)))),
                new XElement("Query", XElement.Parse("<Query>" + strQuery + "</Query>").Nodes()));
            this.list.Add(view);
            ContentStore.Save(this.list);
            return new SPView(view);
        }
    }

    /// <summary>A list: its views.</summary>
    public partial class SPList
    {
        /// <summary>Gets the views.</summary>
        public SPViewCollection Views
        {
            get { return new SPViewCollection(this.Element); }
        }
    }
}
