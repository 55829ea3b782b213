// Stand-in for Microsoft.SharePoint.Taxonomy (SharePoint 2010 managed metadata): TaxonomySession, TermStore,
// TermSet, Term, TaxonomyField and its values, over the <TermStore> elements of a site collection's content file
// (see ../Microsoft.SharePoint/Store/ContentStore.cs). A taxonomy value is stored as "label|term guid;...".
namespace Microsoft.SharePoint.Taxonomy
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>The term stores a site collection reaches.</summary>
    public partial class TaxonomySession
    {
        /// <summary>Initializes a new instance of the <see cref="TaxonomySession"/> class.</summary>
        /// <param name="site">The site collection.</param>
        public TaxonomySession(SPSite site)
        {
            this.TermStores = new TermStoreCollection(site.Element);
        }

        /// <summary>Gets the term stores.</summary>
        public TermStoreCollection TermStores { get; private set; }
    }

    /// <summary>The term stores of a session.</summary>
    public partial class TermStoreCollection : IEnumerable<TermStore>
    {
        private readonly XElement site;

        /// <summary>Initializes a new instance of the <see cref="TermStoreCollection"/> class.</summary>
        /// <param name="site">The Site element.</param>
        internal TermStoreCollection(XElement site)
        {
            this.site = site;
        }

        /// <summary>Gets a term store by id.</summary>
        /// <param name="id">The id (a taxonomy field's SspId).</param>
        /// <returns>The term store.</returns>
        public TermStore this[Guid id]
        {
            get
            {
                TermStore store = Enumerable.FirstOrDefault(this, s => s.Id == id);
                if (store == null)
                {
                    throw new ArgumentOutOfRangeException("id", "There is no term store " + id);
                }

                return store;
            }
        }

        /// <summary>Enumerates the term stores.</summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<TermStore> GetEnumerator()
        {
            return this.site.Elements("TermStore").Select(e => new TermStore(e)).ToList().GetEnumerator();
        }

        /// <summary>Enumerates the term stores.</summary>
        /// <returns>The enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>A term store.</summary>
    public partial class TermStore
    {
        /// <summary>Initializes a new instance of the <see cref="TermStore"/> class.</summary>
        /// <param name="element">The TermStore element.</param>
        internal TermStore(XElement element)
        {
            this.Element = element;
        }

        /// <summary>Gets the id.</summary>
        public Guid Id
        {
            get { return ContentStore.ToGuid(ContentStore.Attr(this.Element, "Id")); }
        }

        /// <summary>Gets the TermStore element.</summary>
        internal XElement Element { get; private set; }

        /// <summary>Gets a term set by id.</summary>
        /// <param name="termSetId">The id.</param>
        /// <returns>The term set, or null.</returns>
        public TermSet GetTermSet(Guid termSetId)
        {
            XElement set = ContentStore.ById(this.Element, "TermSet", termSetId);
            return set == null ? null : new TermSet(set);
        }

        /// <summary>Writes the created terms.</summary>
        public void CommitAll()
        {
            ContentStore.Save(this.Element);
        }
    }

    /// <summary>A term set.</summary>
    public partial class TermSet
    {
        /// <summary>Initializes a new instance of the <see cref="TermSet"/> class.</summary>
        /// <param name="element">The TermSet element.</param>
        internal TermSet(XElement element)
        {
            this.Element = element;
        }

        /// <summary>Gets the terms.</summary>
        public TermCollection Terms
        {
            get { return new TermCollection(this.Element.Elements("Term").Select(t => new Term(t))); }
        }

        /// <summary>Gets the TermSet element.</summary>
        internal XElement Element { get; private set; }

        /// <summary>Creates a term; the term store's CommitAll writes it.</summary>
        /// <param name="name">The label.</param>
        /// <param name="lcid">The label's language.</param>
        /// <returns>The term.</returns>
        public Term CreateTerm(string name, int lcid)
        {
            if (string.IsNullOrEmpty(name) || name.IndexOfAny(new[] { ';', '|', '"', '<', '>', '\t' }) >= 0)
            {
                throw new ArgumentException("Invalid term label: " + name);
            }

            XElement term = new XElement("Term", new XAttribute("Id", Guid.NewGuid()), new XAttribute("Name", name), new XAttribute("Lcid", lcid));
            this.Element.Add(term);
            return new Term(term);
        }
    }

    /// <summary>The terms of a term set.</summary>
    public partial class TermCollection : IEnumerable<Term>
    {
        private readonly List<Term> terms;

        /// <summary>Initializes a new instance of the <see cref="TermCollection"/> class.</summary>
        /// <param name="terms">The terms.</param>
        internal TermCollection(IEnumerable<Term> terms)
        {
            this.terms = terms.ToList();
        }

        /// <summary>Enumerates the terms.</summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<Term> GetEnumerator()
        {
            return this.terms.GetEnumerator();
        }

        /// <summary>Enumerates the terms.</summary>
        /// <returns>The enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>A term.</summary>
    public partial class Term
    {
        /// <summary>Initializes a new instance of the <see cref="Term"/> class.</summary>
        /// <param name="element">The Term element.</param>
        internal Term(XElement element)
        {
            this.Element = element;
        }

        /// <summary>Gets the id.</summary>
        public Guid Id
        {
            get { return ContentStore.ToGuid(ContentStore.Attr(this.Element, "Id")); }
        }

        /// <summary>Gets the label.</summary>
        public string Name
        {
            get { return ContentStore.Attr(this.Element, "Name"); }
        }

        /// <summary>Gets the Term element.</summary>
        internal XElement Element { get; private set; }
    }

    /// <summary>A managed metadata field (Type TaxonomyFieldType or TaxonomyFieldTypeMulti; SspId and TermSetId attributes).</summary>
    public partial class TaxonomyField : SPFieldLookup
    {
        /// <summary>Initializes a new instance of the <see cref="TaxonomyField"/> class (made by SPFieldCollection).</summary>
        /// <param name="fields">The owning collection.</param>
        /// <param name="element">The Field element.</param>
        internal TaxonomyField(SPFieldCollection fields, XElement element)
            : base(fields, element)
        {
        }

        /// <summary>Gets the term store id.</summary>
        public Guid SspId
        {
            get { return ContentStore.ToGuid(this.GetProperty("SspId")); }
        }

        /// <summary>Gets the term set id.</summary>
        public Guid TermSetId
        {
            get { return ContentStore.ToGuid(this.GetProperty("TermSetId")); }
        }

        /// <summary>Sets a single term on the item.</summary>
        /// <param name="item">The item.</param>
        /// <param name="taxValue">The value.</param>
        public void SetFieldValue(SPListItem item, TaxonomyFieldValue taxValue)
        {
            item[this.InternalName] = taxValue.ToString();
        }

        /// <summary>Sets several terms on the item.</summary>
        /// <param name="item">The item.</param>
        /// <param name="taxValueCollection">The values.</param>
        public void SetFieldValue(SPListItem item, TaxonomyFieldValueCollection taxValueCollection)
        {
            item[this.InternalName] = taxValueCollection.ToString();
        }
    }

    /// <summary>A term on an item: "label|term guid".</summary>
    public partial class TaxonomyFieldValue
    {
        /// <summary>Initializes a new instance of the <see cref="TaxonomyFieldValue"/> class.</summary>
        /// <param name="field">The field.</param>
        public TaxonomyFieldValue(SPField field)
        {
        }

        /// <summary>Gets or sets the term id, as a string.</summary>
        public string TermGuid { get; set; }

        /// <summary>Gets or sets the label.</summary>
        public string Label { get; set; }

        /// <summary>Gives "label|term guid".</summary>
        /// <returns>The value.</returns>
        public override string ToString()
        {
            return this.Label + "|" + this.TermGuid;
        }
    }

    /// <summary>Terms on an item: "label|guid;label|guid".</summary>
    public partial class TaxonomyFieldValueCollection : List<TaxonomyFieldValue>
    {
        /// <summary>Initializes a new instance of the <see cref="TaxonomyFieldValueCollection"/> class.</summary>
        /// <param name="field">The field.</param>
        public TaxonomyFieldValueCollection(SPField field)
        {
        }

        /// <summary>Gives "label|guid;label|guid".</summary>
        /// <returns>The value.</returns>
        public override string ToString()
        {
            return string.Join(";", this.Select(v => v.ToString()));
        }
    }
}
