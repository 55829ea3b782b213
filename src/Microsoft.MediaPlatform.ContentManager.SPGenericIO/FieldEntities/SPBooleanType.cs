using System;
using Microsoft.SharePoint;
using System.Globalization;

namespace Microsoft.MediaPlatform.ContentManager.SPGenericIO.FieldEntities
{
    /// <summary>
    /// Sample class extending SPGenericFieldType
    /// This class receive the boolean value as "1" or "0"
    /// </summary>
    public class SPBooleanType : SPGenericFieldType
    {
        /// <summary>
        /// CTor just calling the base class CTor
        /// </summary>
        /// <param name="genericList"></param>
        public SPBooleanType(SPGenericList genericList)
            : base(genericList)
        {
        }

        /// <summary>
        /// Used to set the property field to the stored value
        /// When null, just delete the field
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override Boolean ApplyValue(String value)
        {
            // If it's null, do not have to update
            if (value == null)
            {
                // Null still writes to the item: the field is cleared, and false tells the caller
                // nothing was set.
                Parent.CurrentItem[Name] = null;
                return false;
            }

            // Invariant uppercasing makes matching case-insensitive, so "true", "Yes" and "si" all
            // store 1.
            switch (value.ToUpper(CultureInfo.InvariantCulture))
            {
                case "1":
                case "TRUE":
                case "YES":
                case "SI":
                case "VERDADERO":
                    Parent.CurrentItem[Name] = 1;
                    break;
                // Any other text, including an empty string, stores 0 rather than being rejected.
                default:
                    Parent.CurrentItem[Name] = 0;
                    break;
            }

            return true;
        }
    }
}
