using System;
using System.Linq;
using Microsoft.SharePoint;

namespace Microsoft.MediaPlatform.ContentManager.SPGenericIO.FieldEntities
{
    /// <summary>
    /// Sample class extending SPGenericFieldType for a TAG field
    /// </summary>
    public class SPTagFieldType : SPGenericFieldType
    {
        /// <summary>
        /// CTor just calling the base class CTor
        /// </summary>
        /// <param name="genericList"></param>
        public SPTagFieldType(SPGenericList genericList)
            : base(genericList)
        {
        }

        public override Boolean ApplyValue(String value)
        {
            // Tags are only written when the parent commits changes, because SetSPFieldTag may
            // create terms and commit the term store.
            if (Parent.CommitChanges) SPDataTranslator.SetSPFieldTag(Parent.Site, Parent.Web, Parent.CurrentItem, Name, value);

            return value != null;
        }

        /// <summary>
        /// Method used to retrieve the current tag value from a list of TAGS using the internal TAG id
        /// value example:other|0b03a9e7-5046-4169-92ba-394de16ccc27;games|eaadeded-7413-48d6-9a47-7a10b528e75d
        /// equivalent example: other; games
        /// </summary>
        /// <returns></returns>
        public override String GetCurrentValue()
        {
            String currentValue = base.GetCurrentValue();

            if (currentValue == null)
                return null;

            String value = String.Empty;

            //By default the TAG value returns as: other|0b03a9e7-5046-4169-92ba-394de16ccc27;games|eaadeded-7413-48d6-9a47-7a10b528e75d;vfvfvfvfv|7ff1ffcf-9b1d-447a-880d-84b9b5b8853a
            if (!String.IsNullOrEmpty(currentValue))
            {
                String[] tags = currentValue.Split(';');

                Int32 indexOfSeparator;
                foreach (String tag in tags)
                {
                    indexOfSeparator = tag.IndexOf('|');
                    // The label before '|' is kept. For "other|id;games|id" this builds "other;
                    // games; ".
                    value += tag.Substring(0, indexOfSeparator) + "; ";
                }
            }

            // The trailing "; " is dropped, so "other; games; " becomes "other; games", the same
            // separator SetSPFieldTag splits on.
            return String.IsNullOrEmpty(value) ? null : value.Substring(0, value.Length - 2);
        }
    }
}
