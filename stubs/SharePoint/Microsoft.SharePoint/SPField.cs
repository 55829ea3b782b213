// Stand-in for Microsoft.SharePoint.SPField, SPFieldLookup and SPFieldCollection (SharePoint 2010 server object
// model): a <Field> element of a list (or a web's site columns) in a site collection's content file.
namespace Microsoft.SharePoint
{
    using System;
    using System.Reflection;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>A field (column).</summary>
    public partial class SPField
    {
        /// <summary>Initializes a new instance of the <see cref="SPField"/> class.</summary>
        /// <param name="fields">The owning collection.</param>
        /// <param name="element">The Field element.</param>
        internal SPField(SPFieldCollection fields, XElement element)
        {
            this.ParentFields = fields;
            this.Element = element;
        }

        /// <summary>Gets the internal name.</summary>
        public string InternalName
        {
            get { return this.GetProperty("Name"); }
        }

        /// <summary>Gets or sets the static name (the internal name unless set).</summary>
        public string StaticName
        {
            get { return this.GetProperty("StaticName") ?? this.InternalName; }
            set { this.Element.SetAttributeValue("StaticName", value); }
        }

        /// <summary>Gets the type name, e.g. Text, Lookup, LookupMulti, TaxonomyFieldTypeMulti.</summary>
        public string TypeAsString
        {
            get { return this.GetProperty("Type"); }
        }

        /// <summary>Gets the Field element.</summary>
        internal XElement Element { get; private set; }

        /// <summary>Gets the owning collection.</summary>
        internal SPFieldCollection ParentFields { get; private set; }

        /// <summary>Reads an attribute of the field schema.</summary>
        /// <param name="propertyName">The attribute name, e.g. List, WebId, ShowField.</param>
        /// <returns>The value, or null.</returns>
        public string GetProperty(string propertyName)
        {
            return ContentStore.Attr(this.Element, propertyName);
        }

        /// <summary>Writes the field's changes.</summary>
        public void Update()
        {
            ContentStore.Save(this.ParentFields.Owner);
        }
    }

    /// <summary>A lookup field into another list.</summary>
    public partial class SPFieldLookup : SPField
    {
        /// <summary>Initializes a new instance of the <see cref="SPFieldLookup"/> class.</summary>
        /// <param name="fields">The owning collection.</param>
        /// <param name="element">The Field element.</param>
        internal SPFieldLookup(SPFieldCollection fields, XElement element)
            : base(fields, element)
        {
        }

        /// <summary>Gets or sets the target list id, as a string.</summary>
        public string LookupList
        {
            get { return this.GetProperty("List"); }
            set { this.Element.SetAttributeValue("List", value); }
        }

        /// <summary>Gets or sets the shown field of the target list.</summary>
        public string LookupField
        {
            get { return this.GetProperty("ShowField") ?? "Title"; }
            set { this.Element.SetAttributeValue("ShowField", value); }
        }

        /// <summary>Gets or sets a value indicating whether the field holds several lookups.</summary>
        public bool AllowMultipleValues
        {
            get { return this.TypeAsString.EndsWith("Multi", StringComparison.Ordinal); }
            set { this.Element.SetAttributeValue("Type", value ? "LookupMulti" : "Lookup"); }
        }
    }

    /// <summary>The fields of a list or the site columns of a web.</summary>
    public partial class SPFieldCollection
    {
        /// <summary>Initializes a new instance of the <see cref="SPFieldCollection"/> class.</summary>
        /// <param name="web">The web.</param>
        /// <param name="list">The list, or null for the web's site columns.</param>
        internal SPFieldCollection(SPWeb web, SPList list)
        {
            this.Web = web;
            this.List = list;
        }

        /// <summary>Gets the web.</summary>
        public SPWeb Web { get; private set; }

        /// <summary>Gets the list, null for site columns.</summary>
        public SPList List { get; private set; }

        /// <summary>Gets the List or Web element holding the Field elements.</summary>
        internal XElement Owner
        {
            get { return this.List != null ? this.List.Element : this.Web.Element; }
        }

        /// <summary>Gets a field by display or internal name.</summary>
        /// <param name="strDisplayName">The name.</param>
        /// <returns>The field.</returns>
        public SPField this[string strDisplayName]
        {
            get
            {
                XElement field = ContentStore.Field(this.Owner, strDisplayName);
                if (field == null)
                {
                    throw new ArgumentException("Value does not fall within the expected range. Field: " + strDisplayName);
                }

                return this.Create(field);
            }
        }

        /// <summary>Makes the field object of the element's type (taxonomy fields come from Microsoft.SharePoint.Taxonomy).</summary>
        /// <param name="field">The Field element.</param>
        /// <returns>The field.</returns>
        internal SPField Create(XElement field)
        {
            string type = ContentStore.Attr(field, "Type") ?? string.Empty;
            if (type.StartsWith("TaxonomyFieldType", StringComparison.Ordinal))
            {
                Type taxonomyField = Type.GetType("Microsoft.SharePoint.Taxonomy.TaxonomyField, Microsoft.SharePoint.Taxonomy", true);
                return (SPField)Activator.CreateInstance(
                    taxonomyField, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { this, field }, null);
            }

            return type.StartsWith("Lookup", StringComparison.Ordinal) ? new SPFieldLookup(this, field) : new SPField(this, field);
        }
    }
}
