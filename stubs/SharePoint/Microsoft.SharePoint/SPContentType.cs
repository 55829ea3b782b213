// Stand-in for Microsoft.SharePoint.SPContentType, SPContentTypeId and SPContentTypeCollection (SharePoint 2010
// server object model): <ContentType Id="0x01..." Name="..."/> elements of a list in a content file.
namespace Microsoft.SharePoint
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>A content type id, a hexadecimal string such as 0x0100....</summary>
    public partial struct SPContentTypeId : IEquatable<SPContentTypeId>
    {
        private readonly string id;

        /// <summary>Initializes a new instance of the <see cref="SPContentTypeId"/> struct.</summary>
        /// <param name="id">The hexadecimal id.</param>
        public SPContentTypeId(string id)
        {
            this.id = id.ToUpperInvariant().Replace("0X", "0x");
        }

        /// <summary>Compares two ids.</summary>
        /// <param name="left">The left id.</param>
        /// <param name="right">The right id.</param>
        /// <returns>True when equal.</returns>
        public static bool operator ==(SPContentTypeId left, SPContentTypeId right)
        {
            return left.Equals(right);
        }

        /// <summary>Compares two ids.</summary>
        /// <param name="left">The left id.</param>
        /// <param name="right">The right id.</param>
        /// <returns>True when different.</returns>
        public static bool operator !=(SPContentTypeId left, SPContentTypeId right)
        {
            return !left.Equals(right);
        }

        /// <summary>Tells whether this id is the given one or inherits from it.</summary>
        /// <param name="id">The parent id.</param>
        /// <returns>True when a child or the same.</returns>
        public bool IsChildOf(SPContentTypeId id)
        {
            return (this.id ?? string.Empty).StartsWith(id.id ?? string.Empty, StringComparison.Ordinal);
        }

        /// <summary>Compares two ids.</summary>
        /// <param name="other">The other id.</param>
        /// <returns>True when equal.</returns>
        public bool Equals(SPContentTypeId other)
        {
            return this.id == other.id;
        }

        /// <summary>Compares with an object.</summary>
        /// <param name="obj">The object.</param>
        /// <returns>True when an equal id.</returns>
        public override bool Equals(object obj)
        {
            return obj is SPContentTypeId && this.Equals((SPContentTypeId)obj);
        }

        /// <summary>Hashes the id.</summary>
        /// <returns>The hash.</returns>
        public override int GetHashCode()
        {
            return (this.id ?? string.Empty).GetHashCode();
        }

        /// <summary>Gives the hexadecimal id.</summary>
        /// <returns>The id.</returns>
        public override string ToString()
        {
            return this.id ?? string.Empty;
        }
    }

    /// <summary>A content type of a list.</summary>
    public partial class SPContentType
    {
        /// <summary>Initializes a new instance of the <see cref="SPContentType"/> class.</summary>
        /// <param name="element">The ContentType element.</param>
        internal SPContentType(XElement element)
        {
            this.Element = element;
        }

        /// <summary>Gets the id.</summary>
        public SPContentTypeId Id
        {
            get { return new SPContentTypeId(ContentStore.Attr(this.Element, "Id")); }
        }

        /// <summary>Gets the name.</summary>
        public string Name
        {
            get { return ContentStore.Attr(this.Element, "Name"); }
        }

        /// <summary>Gets the ContentType element.</summary>
        internal XElement Element { get; private set; }
    }

    /// <summary>The content types of a list.</summary>
    public partial class SPContentTypeCollection : IEnumerable<SPContentType>
    {
        /// <summary>Initializes a new instance of the <see cref="SPContentTypeCollection"/> class.</summary>
        /// <param name="owner">The List (or Web) element holding ContentType elements.</param>
        internal SPContentTypeCollection(XElement owner)
        {
            this.Owner = owner;
        }

        /// <summary>Gets the element holding the ContentType elements.</summary>
        internal XElement Owner { get; private set; }

        /// <summary>Gets a content type by name.</summary>
        /// <param name="name">The name.</param>
        /// <returns>The content type, or null.</returns>
        public SPContentType this[string name]
        {
            get { return this.FirstOrDefault(c => c.Name == name); }
        }

        /// <summary>Gets a content type by id.</summary>
        /// <param name="id">The id.</param>
        /// <returns>The content type, or null.</returns>
        public SPContentType this[SPContentTypeId id]
        {
            get { return this.FirstOrDefault(c => c.Id == id); }
        }

        /// <summary>Enumerates the content types.</summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<SPContentType> GetEnumerator()
        {
            return this.Owner.Elements("ContentType").Select(c => new SPContentType(c)).ToList().GetEnumerator();
        }

        /// <summary>Enumerates the content types.</summary>
        /// <returns>The enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
