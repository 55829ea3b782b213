using System;
using System.Linq;
using Microsoft.SharePoint;

namespace Microsoft.MediaPlatform.ContentManager.SPGenericIO.FieldEntities
{
    /// <summary>
    /// Sample class extending SPGenericFieldType for a Date Time Field
    /// </summary>
    public class SPDateTimeFieldType : SPGenericFieldType
    {
        /// <summary>
        /// CTor just calling the base class CTor
        /// </summary>
        /// <param name="genericList"></param>
        public SPDateTimeFieldType(SPGenericList genericList)
            : base(genericList)
        {
        }

        public override Boolean ApplyValue(String value)
        {
            //The value to translate from the xls cell to the SP Field
            Object translatedValue = SPDataTranslator.ToSPFieldDateTime(value);

            Parent.CurrentItem[Name] = translatedValue;

            // Success depends on the raw cell text, not on translatedValue, so any non-null input
            // returns true.
            return value != null;
        }
    }
}
