using System;
using System.Collections.Generic;
using Microsoft.SharePoint;

namespace Microsoft.MediaPlatform.ContentManager.SPGenericIO.FieldEntities
{
    /// <summary>
    /// This class represents a SharePoint Lookup field type
    /// </summary>
    public class SPLookupValueFieldType : SPGenericFieldType
    {
        public SPLookupValueFieldType(SPGenericList genericList, SPList lookupList, string lookupColumn) : base(genericList)
        {
            LookupList = lookupList;
            LookupColumn = lookupColumn;
        }

        /// <summary>
        /// A list used to store lookup fields. To be able to used with multiple the field must be inside a SPField
        /// </summary>
        public SPGenericList GenericSubList { get; set; }

        /// <summary>
        /// The list when the lookups will be obtained. To get the Id and Titles. 
        /// </summary>
        public SPList LookupList { get; set; }

        /// <summary>
        /// Title is already provided in the schema.xml, so redundant
        /// </summary>
        public string LookupColumn { get; set; } // Title is already provided in the schema.xml, so redundant

        /// <summary>
        /// When the lookups are retrieved before adding the fields are added to this method.
        /// </summary>
        /// <param name="id">The id of the lookup within the LookupList</param>
        /// <param name="description">The description of the lookup within the LookupList</param>
        public virtual void StoreLookupResult(int id, string description)
        {
            // This always throws here, so a subtype must override it before lookups are stored.
            throw new NotImplementedException("This method cannot be executed at base class level");
        }

        /// <summary>
        /// Converts a string representing ids separated with ";#" to a list of Int
        /// </summary>
        /// <param name="plain">String containing a set of Ids separated with ";#"</param>
        /// <returns>A list of Int containing the values of Ids extracted from the string</returns>
        private static List<int> PlainToIds(string plain)
        {
            var ids = new List<int>();

            // Null yields an empty list, not an error.
            if (plain == null) return ids;

            // Entries alternate id and description, so only even positions are parsed, and the
            // halved count drops a trailing unpaired entry. For example, "3;#A;#7;#B" gives [3,
            // 7], while "3;#A;#7" gives only [3]. An empty string splits into one entry and yields
            // an empty list.
            string[] id = plain.Split(new[] { ";#" }, StringSplitOptions.None);

            // Each pair is a (Id,Description)
            for (int i = 0; i < id.Length / 2; i++)
            {
                int val;
                // A non-numeric id aborts the whole conversion rather than skipping that pair.
                if (!int.TryParse(id[i * 2], out val))
                {
                    throw new Exception("Id error!");
                };

                ids.Add(val);
            }

            return ids;
        }
    }
}
