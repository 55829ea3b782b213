// Stand-in for Microsoft.SharePoint.SPFieldLookupValue, SPFieldLookupValueCollection and SPFieldUrlValue
// (SharePoint 2010 server object model): the field values in SharePoint's own string forms.
namespace Microsoft.SharePoint
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>A lookup value "id;#text".</summary>
    public partial class SPFieldLookupValue
    {
        /// <summary>Initializes a new instance of the <see cref="SPFieldLookupValue"/> class.</summary>
        public SPFieldLookupValue()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="SPFieldLookupValue"/> class.</summary>
        /// <param name="lookupId">The target item ID.</param>
        /// <param name="lookupValue">The target item text.</param>
        public SPFieldLookupValue(int lookupId, string lookupValue)
        {
            this.LookupId = lookupId;
            this.LookupValue = lookupValue;
        }

        /// <summary>Gets or sets the target item ID.</summary>
        public int LookupId { get; set; }

        /// <summary>Gets the target item text.</summary>
        public string LookupValue { get; private set; }

        /// <summary>Gives "id;#text".</summary>
        /// <returns>The field value.</returns>
        public override string ToString()
        {
            return this.LookupId.ToString(CultureInfo.InvariantCulture) + ";#" + this.LookupValue;
        }
    }

    /// <summary>Several lookup values "id;#text;#id;#text".</summary>
    public partial class SPFieldLookupValueCollection : List<SPFieldLookupValue>
    {
        /// <summary>Initializes a new instance of the <see cref="SPFieldLookupValueCollection"/> class.</summary>
        public SPFieldLookupValueCollection()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="SPFieldLookupValueCollection"/> class from "id;#text;#id;#text".</summary>
        /// <param name="fieldValue">The field value.</param>
        public SPFieldLookupValueCollection(string fieldValue)
        {
            string[] parts = (fieldValue ?? string.Empty).Split(new[] { ";#" }, StringSplitOptions.None);
            for (int i = 0; i + 1 < parts.Length; i += 2)
            {
                this.Add(new SPFieldLookupValue(int.Parse(parts[i], CultureInfo.InvariantCulture), parts[i + 1]));
            }
        }

        /// <summary>Gives "id;#text;#id;#text".</summary>
        /// <returns>The field value.</returns>
        public override string ToString()
        {
            return string.Join(";#", this.Select(v => v.ToString()));
        }
    }

    /// <summary>A hyperlink value "url, description".</summary>
    public partial class SPFieldUrlValue
    {
        /// <summary>Initializes a new instance of the <see cref="SPFieldUrlValue"/> class from "url, description".</summary>
        /// <param name="fieldValue">The field value.</param>
        public SPFieldUrlValue(string fieldValue)
        {
            if (string.IsNullOrEmpty(fieldValue))
            {
                return;
            }

            int comma = fieldValue.IndexOf(", ", StringComparison.Ordinal);
            this.Url = comma < 0 ? fieldValue : fieldValue.Substring(0, comma);
            this.Description = comma < 0 ? fieldValue : fieldValue.Substring(comma + 2);
        }

        /// <summary>Gets or sets the URL.</summary>
        public string Url { get; set; }

        /// <summary>Gets or sets the description.</summary>
        public string Description { get; set; }

        /// <summary>Gives "url, description" (empty without a URL).</summary>
        /// <returns>The field value.</returns>
        public override string ToString()
        {
            return string.IsNullOrEmpty(this.Url) ? string.Empty : this.Url + ", " + (this.Description ?? this.Url);
        }
    }
}
