using System;
using Microsoft.SharePoint;

namespace Microsoft.MediaPlatform.ContentManager.SPGenericIO.FieldEntities
{
    /// <summary>
    /// Sample class extending SPGenericFieldType for a Single Line Of Text Field
    /// </summary>
    public class SPTextFieldType : SPGenericFieldType
    {
        /// <summary>
        /// CTor just calling the base class CTor
        /// </summary>
        /// <param name="genericList"></param>
        public SPTextFieldType(SPGenericList genericList)
            : base(genericList)
        {
        }

        /// <summary>
        /// Stores the string unchanged, so an empty string is written as is; null clears the field
        /// and returns false.
        /// </summary>
        public override Boolean ApplyValue(String value)
        {
            Parent.CurrentItem[Name] = value;

            return value != null;
        }
    }
}
