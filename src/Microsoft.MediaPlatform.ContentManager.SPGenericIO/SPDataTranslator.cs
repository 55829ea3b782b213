using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Taxonomy;

namespace Microsoft.MediaPlatform.ContentManager.SPGenericIO
{
    /// <summary>
    /// Class to translate data coming in from xls to formats required by external systems
    /// </summary>
    public static class SPDataTranslator
    {
        /// <summary>
        /// Method to generate a SPFieldUrlValue from the input string
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static SPFieldUrlValue ToSPFieldUrl(String data)
        {
            return new SPFieldUrlValue(data);
        }

        /// <summary>
        /// Method to generate the date to write on SharePoint from a data coming from an XLS
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static Object ToSPFieldDateTime(String value)
        {
            DateTime date;

            double serial; // Excel keeps a date cell as its serial number
            // The text is first tried as a date in the current culture, then as an invariant
            // number read as an OLE Automation date. Returns null if neither parse works.
            if (!DateTime.TryParse(value, out date))
                return Double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out serial) ? (Object)DateTime.FromOADate(serial) : null;

            return date;
        }

        /// <summary>
        /// Sets the input string values as the tags
        /// </summary>
        /// <param name="site">Holding MMS</param>
        /// <param name="web"></param>
        /// <param name="item"></param>
        /// <param name="tagsFieldName"></param>
        /// <param name="stringTags">TAGS separated by semicolon</param>
        internal static void SetSPFieldTag(SPSite site, SPWeb web, SPListItem item, String tagsFieldName, String stringTags)
        {
            if (site == null)
                throw new ArgumentNullException("site");

            if (web == null)
                throw new ArgumentNullException("web");

            if (item == null)
                throw new ArgumentNullException("item");

            if (tagsFieldName == null)
                throw new ArgumentNullException("tagsFieldName");

            // A null tag string leaves the field untouched.
            if (stringTags == null)
                return;

            TaxonomyField tagsField = (TaxonomyField)item.Fields[tagsFieldName];
            TaxonomySession session = new TaxonomySession(site);
            // The term store and term set are taken from the field's own settings.
            TermStore termStore = session.TermStores[tagsField.SspId];
            TermSet termSet = termStore.GetTermSet(tagsField.TermSetId);

            // getList of Term objects
            String[] terms = stringTags.Split(new String[] { "; " }, StringSplitOptions.RemoveEmptyEntries);

            // Names are matched exactly against the set's top-level terms, and missing ones are
            // created in the web's locale. SingleOrDefault throws if two terms share a name.
            List<Term> listOfTerms = (from stringTag in terms
                                     let existingTerm = termSet.Terms.SingleOrDefault(x => x.Name.Equals(stringTag))
                                     select existingTerm ?? termSet.CreateTerm(stringTag, web.Locale.LCID)).ToList();

            // Committed before the values are built, so new terms exist when the field refers to
            // their ids.
            termStore.CommitAll();

            //Check for multiple tags or single tags
            if (tagsField.AllowMultipleValues)
            {
                var tagsFieldValue = new TaxonomyFieldValueCollection(tagsField);
                tagsFieldValue.AddRange(listOfTerms.Select(term => new TaxonomyFieldValue(tagsField)
                    {
                        TermGuid = term.Id.ToString(),
                        Label = term.Name
                    }));
                tagsField.SetFieldValue(item, tagsFieldValue);
            }
            else
            {
                // A single-value field gets only the first term, but every listed term has already
                // been created.
                if (listOfTerms.Count > 0)
                {
                    TaxonomyFieldValue tagsFieldValue = new TaxonomyFieldValue(tagsField);
                    tagsFieldValue.TermGuid = listOfTerms[0].Id.ToString();
                    tagsFieldValue.Label = listOfTerms[0].Name;
                    tagsField.SetFieldValue(item, tagsFieldValue);
                }
            }
        }
    }
}
