using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.SharePoint;

namespace Microsoft.MediaPlatform.ContentManager.SPGenericIO
{
    /// <summary>
    /// Represents the Name of each column that will be polled from the repository XML file. (OMC = OutputModuleConnector node inside the XML)
    /// </summary>
    public class SPGenericFieldType
    {
        ///<summary>
        /// CTOR!
        ///</summary>
        ///<param name="parent">The List parent of the FieldType</param>
        public SPGenericFieldType(SPGenericList parent)
        {
            Parent       = parent;
            StoredValues = new List<string>();
        }

        /// <summary>
        /// The field dictionary to apply values in XmlBasedGenericList
        /// </summary>
        public Dictionary<string, string> Dictionary { get; set; }

        /// <summary>
        /// Keeps track of how many values have been used during tests. Very important to correctly test the list add multiple times.
        /// </summary> 
        public int Cursor { get; set; }

        /// <summary>
        /// The field Name - E.g.: MarkerOutIn
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The field Name in the source file- E.g.: MarkerOutIn this field maps directly or indirectly (throw Dictionary) to the field name in SharePoint list
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// The List owner of this non-primitive field
        /// </summary>
        public SPGenericList Parent { get; set; }

        /// <summary>
        /// The value is a string regardless of the original format because to SharePoint String == Lookup == SPFieldLookupValue
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// The field end of non-primitive basic data when populating list items.
        /// </summary>
        public List<string> StoredValues { get; set; }

        protected string PoppedValue { get; set; }

        /// <summary>
        /// This methods reads the list item "Data" from a stream and saves this value of type Value to be added by ApplyValue
        /// </summary>
        /// <param name="data">A dictionary containing all values in the current item to be added on the list</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="data"/> is <c>null</c>.</exception>
        public virtual void StoreValue(Dictionary<string, string> data)
        {
            if (data == null) throw new ArgumentNullException("data");

            // The indexer throws KeyNotFoundException when the row has no Source column.
            var sourceValue = data[Source];

            // Null cells skip the dictionary, so an empty cell never fails translation.
            if (Dictionary == null || sourceValue == null)
            {
                // Allow direct copy if no dictionary
                // was provided, or of an empty cell            
                StoredValues.Add(sourceValue);              
            }
            else
            {
                // Get the key from the dictionary
                if (Dictionary.ContainsKey(sourceValue))
                    StoredValues.Add(Dictionary[sourceValue]);
                else
                    throw new InvalidDataException(
                        string.Format(CultureInfo.InvariantCulture, "The entry {0} was not found in Dictionary", sourceValue));
            }
        }

        /// <summary>
        /// Gets the value mapped to be generic (unlikely override: E.g.: LevelsPath) that required to execute OutputModuleConnector for a single FieldType. Informantion is captured from the current item and translated to the Source format.
        /// </summary>
        public virtual Dictionary<string, string> GetCurrentValueAsDictionary()
        {
            // One entry keyed by Source, so exported rows use the source column names.
            return new Dictionary<string, string> { { Source, GetCurrentValue() } };
        }

        /// <summary>
        /// Every time a cycle is completed this should be executed to restart all fields inside the lists. Pre-requiste Stored Values execution.
        /// </summary>
        public void Reset()
        {
            // Rewinds to the first stored value for the next pass; StoredValues itself is kept.
            Cursor = 0;
        }

        /// <summary>
        /// Collect the last value Stored from the Data Storage and copies it to Value (for primitive types it does not translate it from dictionary - usually apply to lookups)
        /// </summary>
        public void Pop()
        {
            // Values are read in the order they were stored. Popping past the last one throws
            // ArgumentOutOfRangeException.
            PoppedValue = StoredValues[Cursor++];
        }

        /// <summary>
        /// Apply the last stored value
        /// </summary>
        public virtual bool ApplyValue()
        {
            // Must run before the overload, because overrides read their per-row lists at Cursor -
            // 1.
            Pop();
            // The call to an overridden method
            return ApplyValue(PoppedValue);
        }

        /// <summary>
        /// Apply an specific value (MUST BE OVERRIDED) to a SharePoint 2010  List
        /// </summary>
        /// <param name="value">The value to be applied in the SharePoint list</param>
        /// <returns>true if the value will change, false if SharePoint already contains it</returns>
        public virtual bool ApplyValue(string value)
        {
            // No action taken on the base although this method can be ovveride for string based operations
            throw new NotImplementedException("Apply Value must not be called at base class level");
        }

        /// <summary>
        /// Reads the information stored in the CurrentItem of the OutputModuleConnector and returns an string that represents the content of the list
        /// </summary>
        public virtual string GetCurrentValue()
        {
            // Null stays null. Anything else is converted to a string, with newlines and spaces
            // trimmed from both ends.
            var res = Parent.CurrentItem[Name];

            // Converts the result so it can be returned as string if possible
            return res != null ? res.ToString().Trim('\n', '\r', ' ') : null;
        }

    }
}
