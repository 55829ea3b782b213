using Microsoft.SharePoint;

namespace Microsoft.MediaPlatform.ContentManager.SPGenericIO.FieldEntities
{
    /// <summary>The sp number field type.</summary>
    public class SPNumberFieldType : SPGenericFieldType
    {
        /// <summary>Initializes a new instance of the <see cref="SPNumberFieldType"/> class.</summary>
        /// <param name="genericList">The generic list.</param>
        public SPNumberFieldType(SPGenericList genericList)
            : base(genericList)
        {
        }

        /// <summary>The apply value.</summary>
        /// <param name="value">The value.</param>
        /// <returns>The System.Boolean.</returns>
        public override bool ApplyValue(string value)
        {
            // The raw string is stored without numeric parsing, and a null value is written too.
            this.Parent.CurrentItem[this.Name] = value;
            // True only means a value was supplied, not that the item accepted it.
            return value != null;
        }
    }
}
