using System;
using Microsoft.SharePoint;

namespace Microsoft.MediaPlatform.ContentManager.SPGenericIO.FieldEntities
{
    /// <summary>
    /// Sample class extending SPGenericFieldType for a Url Field
    /// </summary>
    public class SPUrlFieldType : SPGenericFieldType
    {
        /// <summary>
        /// CTor just calling the base class CTor
        /// </summary>
        /// <param name="genericList"></param>
        public SPUrlFieldType(SPGenericList genericList)
            : base(genericList)
        {
        }

        public override Boolean ApplyValue(String value)
        {
            // The translator's result is stored even for null input; the return value only reports
            // whether any input was given.
            Parent.CurrentItem[Name] = SPDataTranslator.ToSPFieldUrl(value);

            return value != null;
        }
    }
}
