using System.Collections.Generic;
using Microsoft.SharePoint;

namespace Microsoft.MediaPlatform.ContentManager.SPGenericIO.FieldEntities
{
    /// <summary>
    /// This class represents a SharePoint Lookup field type that accepts a single entry as value.
    /// Solves the occuring need
    /// </summary>
    public class SPLookupValueSingleFieldType : SPLookupValueFieldType
    {
        /// <summary>
        /// CTOR!
        /// </summary>
        /// <param name="genericList">The generic list being generated</param>
        /// <param name="lookupList">The list being probed to find the field</param>
        /// <param name="lookupColumn">Unused: Title is already provided in the schema.xml, so redundant.</param>
        public SPLookupValueSingleFieldType(SPGenericList genericList, SPList lookupList, string lookupColumn) 
                                    :   base(genericList, lookupList, lookupColumn)
        {
            // LookupResults gets one entry per stored row, while PlannedLookups only gets entries
            // for rows that were sent to the sub-list.
            LookupResults = new List<SPFieldLookupValue>();
            PlannedLookups = new List<SPFieldLookupValue>();
            _plannedIndex = 0;
        }

        /// <summary>
        /// Each time a Lookup has to be confirmed in the repository caching the result here allows to bypass the checkup at the time. 
        /// </summary>
        public List<SPFieldLookupValue> LookupResults { get; set; }

        private int _plannedIndex;

        /// <summary>
        /// Every time a lookup is requierd it is add here
        /// </summary>
        private List<SPFieldLookupValue> PlannedLookups { get; set; }

        /// <summary>
        /// Takes a list of field Lookups and Set the ID based on the indexing of the PlannedLookups
        /// </summary>
        public override void StoreLookupResult(int id, string description)
        {
            // Ids arrive in the order the sub-rows were stored, and the index walks PlannedLookups
            // in that same order.
            PlannedLookups[_plannedIndex].LookupId = id;
            _plannedIndex++;
        }

        /// <summary>
        /// Applyes the value on a ProgrammingItem
        /// </summary>
        public override bool ApplyValue(string value)
        {
            // Pop has already advanced Cursor before this overload runs, so the current row is at
            // Cursor - 1.
            Parent.CurrentItem[Name] = LookupResults[Cursor - 1];

            return value != null;
        }

        /// <summary>
        /// Store when value is Null
        /// </summary>
        public override void  StoreValue(Dictionary<string, string> data)
        {
            base.StoreValue(data);

            // This is the value base.StoreValue just appended for this row.
            string value = StoredValues[StoredValues.Count - 1];

            if (value == null)
            {
                // Store null (without probing)
                LookupResults.Add(null);
            }
            else
            {
                // Only non-null values reach the sub-list, so null rows never use up a lookup
                // result.
                GenericSubList.StoreRow(data); // Store the subrow
                var lookupValue = new SPFieldLookupValue();
                // The same object is held in both lists, so setting its id through PlannedLookups
                // also fills the entry that ApplyValue writes.
                LookupResults.Add(lookupValue);
                PlannedLookups.Add(lookupValue); // Plans the addition of a future value that will be probed later

                // Value is not setup here, value (id,description) will be setup after lookup is evaluated
            }
        }
    }
}
