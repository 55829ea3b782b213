using System;
using System.Linq;
using Microsoft.SharePoint;

namespace Microsoft.MediaPlatform.ContentManager.SPGenericIO.FieldEntities
{
    /// <summary>
    /// Sample class extending SPGenericFieldType for a Multiline Text field
    /// </summary>
    public class SPMultilineTextFieldType : SPGenericFieldType
    {
        /// <summary>
        /// CTor just calling the base class CTor
        /// </summary>
        /// <param name="genericList"></param>
        public SPMultilineTextFieldType(SPGenericList genericList)
            : base(genericList)
        {
        }

        /// <summary>
        /// We can make a moderate condition setter checking whether the cell is null or not
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override Boolean ApplyValue(String value)
        {
            // A null value is still written, which clears the field; the return value only reports
            // whether a value was present.
            Parent.CurrentItem[Name] = value;
            return value != null;
        }
    }

    /// <summary>
    /// Content Type must be translated by itself; it uses a lookup based on the Content Type name
    /// </summary>
    public class SPContentTypeFieldType : SPGenericFieldType
    {
        /// <summary>
        /// CTor just calling the base class CTor
        /// </summary>
        /// <param name="genericList"></param>
        public SPContentTypeFieldType(SPGenericList genericList)
            : base(genericList)
        {
        }

        /// <summary>
        /// The value is a content type name and is resolved against the item's own list, not the
        /// web.
        /// </summary>
        public override Boolean ApplyValue(String value)
        {
            // Remember the Content Type must exist in the list
            // Obtain the Content Type from the collection of Content Types of the parent list
            SPContentType contentType = Parent.CurrentItem.ParentList.ContentTypes[value];

            // Assign the Id to the field
            if (contentType != null)
            {
                // If the name is not found, nothing is assigned and the field keeps its previous
                // content type.
                Parent.CurrentItem[Name] = contentType.Id;
            }

            // Just check if it's not null
            return contentType != null;
        }

        /// <summary>
        /// Method used to retrieve the current Content Type value from the list
        /// </summary>
        /// <returns></returns>
        public override String GetCurrentValue()
        {
            // This is the reverse of ApplyValue: the stored id is turned back into the content
            // type name, so exported values can be imported again.
            SPContentTypeId contentTypeId = (SPContentTypeId)Parent.CurrentItem[Name];
            SPContentType contentType = Parent.CurrentItem.ParentList.ContentTypes[contentTypeId];

            // The name is the field value
            return contentType == null ? null : contentType.Name;
        }
    }
}
