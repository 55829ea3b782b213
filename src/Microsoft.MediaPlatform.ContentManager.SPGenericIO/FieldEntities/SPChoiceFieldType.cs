using System;
using Microsoft.SharePoint;

namespace Microsoft.MediaPlatform.ContentManager.SPGenericIO.FieldEntities
{
    /// <summary>
    /// Class to manage a Dropdown Choice
    /// </summary>
    public class SPChoiceFieldType : SPGenericFieldType
    {
        /// <summary>
        /// CTor just calling the base class CTor
        /// </summary>
        /// <param name="genericList"></param>
        public SPChoiceFieldType(SPGenericList genericList)
            : base(genericList)
        {
        }

        /// <summary>
        /// The string is stored unchanged; null clears the field and returns false, and any other
        /// value returns true.
        /// </summary>
        public override Boolean ApplyValue(String value)
        {
            Parent.CurrentItem[Name] = value;

            return value != null;
        }
    }
}
