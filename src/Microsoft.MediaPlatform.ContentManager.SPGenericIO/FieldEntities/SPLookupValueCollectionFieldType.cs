/*
 * Splits a multi-valued lookup cell into one lookup per element, and later writes the row's
 * lookups as one collection. StoreValue splits each row source column on "; ", requires equal
 * element counts, queues an empty SPFieldLookupValue per element, and passes one single-element
 * row per element to GenericSubList. StoreLookupResult then fills the queued ids in that same
 * order, and ApplyValue assigns a row's collection by Cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.SharePoint;

namespace Microsoft.MediaPlatform.ContentManager.SPGenericIO.FieldEntities
{
    public class SPLookupValueCollectionFieldType : SPLookupValueFieldType
    {
        /// <summary>
        /// Every lookup created in StoreValue, across all rows, in the order their ids are expected
        /// back.
        /// </summary>
        private List<SPFieldLookupValue> plannedLookups;
        private Int32 plannedIndex;

        /// <summary>
        /// One entry per StoreValue call: the row's collection, or null when its value was null.
        /// </summary>
        public List<SPFieldLookupValueCollection> LookupResults { get; set; }

        public SPLookupValueCollectionFieldType(SPGenericList genericList, SPList lookupList, String lookupColumn)
            : base(genericList, lookupList, lookupColumn)
        {
            LookupResults = new List<SPFieldLookupValueCollection>();
            plannedLookups = new List<SPFieldLookupValue>();
            plannedIndex = 0;
        }

        public override void StoreLookupResult(int id, string description)
        {
            // Ids are matched by position, not by description; more results than queued lookups
            // throws ArgumentOutOfRangeException.
            plannedLookups[plannedIndex].LookupId = id;
            plannedIndex++;
        }

        public override void StoreValue(Dictionary<string, string> data)
        {
            base.StoreValue(data);

            String value = StoredValues[StoredValues.Count - 1];

            if (value != null)
            {
                //Splits and separates the lists
                Dictionary<String, String[]> splitsByElements = new Dictionary<String, String[]>();

                //Use a shallow copy
                Dictionary<String, String> translator = new Dictionary<String, String>(data);

                //All lookup columns must have the same quantity of elements separated by "; "
                List<String> columns = GenericSubList.RowSourceNames;
                // Stays -1 until a non-null column is seen; if all columns are null, no elements
                // are built.
                Int32 currentSize = -1;

                foreach (String rowSourceColumn in columns)
                {
                    if (translator[rowSourceColumn] != null)
                    {
                        // Only the exact "; " separator splits, so "a;b" stays one element.
                        String[] parts = translator[rowSourceColumn].Split(new String[] { "; " }, StringSplitOptions.None);

                        splitsByElements.Add(rowSourceColumn, parts);

                        if (currentSize != -1)
                        {
                            if (currentSize != parts.Length)
                            {
                                // For example, "a; b" beside "1; 2; 3" throws here.
                                throw new InvalidDataException("Lookup elements mismatch in column " + rowSourceColumn + " Column " + rowSourceColumn + " should have " + currentSize + " elements but has " + parts.Length + ". Value: " + translator[rowSourceColumn]);
                            }
                        }
                        else
                        {
                            currentSize = parts.Length;
                        }
                    }
                    else
                    {
                        splitsByElements.Add(rowSourceColumn, null);
                    }
                }

                //Will store the lookups in all columns
                SPFieldLookupValueCollection rowLookups = new SPFieldLookupValueCollection();
                LookupResults.Add(rowLookups);

                // For "a; b" and "1; 2", this builds sub-rows {a,1} and {b,2}, each with its own
                // queued lookup.
                for (Int32 i = 0; i < currentSize; i++)
                {
                    //Store the lookup results as they are generated

                    SPFieldLookupValue lookupValue = new SPFieldLookupValue();

                    //This ensures the correct order of the lookups
                    rowLookups.Add(lookupValue);
                    plannedLookups.Add(lookupValue);

                    foreach (String rowSourceColumn in columns)
                    {
                        if (splitsByElements[rowSourceColumn] != null)
                        {
                            translator[rowSourceColumn] = splitsByElements[rowSourceColumn][i];
                        }
                        else
                        {
                            translator[rowSourceColumn] = null;
                        }
                    }

                    // Each sub-row keeps data's other columns and holds each row source column's
                    // i-th part.
                    GenericSubList.StoreRow(translator);
                }
            }
            else
            {
                // Keeps LookupResults aligned with StoreValue calls, so Cursor indexing still
                // matches.
                LookupResults.Add(null);
            }
        }

        public override Boolean ApplyValue(String value)
        {
            // With Cursor at 1, this reads LookupResults[0], the first stored row's collection.
            Parent.CurrentItem[Name] = LookupResults[Cursor - 1];

            return value != null;
        }
    }
}
