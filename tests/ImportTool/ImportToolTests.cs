/*
 * Exercises the import tool at three levels. Whole-sample runs go through Program.Main against an
 * ImportSite and read the resulting lists back through the SharePoint object model. Single-row
 * imports go through SPGenericList via ImportRows to check how each field type, lookup and
 * dictionary is stored. The command line parser, the help output of Main and SmartSplit are tested
 * directly. Each test builds and disposes its own site, so no state carries over between tests.
 */
namespace ContentManager.Tests.ImportTool
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Microsoft.MediaPlatform.ContentManager.CommandLine;
    using Microsoft.MediaPlatform.ContentManager.CommandLine.CommandLineParser;
    using Microsoft.MediaPlatform.ContentManager.SPGenericIO;
    using Microsoft.MediaPlatform.ContentManager.SPIOLibrary;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Taxonomy;
    using Xunit;

    public class ImportToolTests
    {
        /// <summary>
        /// Lookup attributes for a Genre field in list T; the lookup cases count the items of the
        /// site's Genres list to see what the import added to it.
        /// </summary>
        private const string GenreLookup = "List=\"{6f3c2a10-0b7e-4c55-9a61-1d2f3e4a5b03}\" WebId=\"6f3c2a10-0b7e-4c55-9a61-1d2f3e4a5b02\" ShowField=\"Title\"";

        /// <summary>
        /// Runs the shipped sample with both commit and approve switches, then checks the rows, the
        /// Genres items created along the way, each converted field type, the moderation status and
        /// the taxonomy terms.
        /// </summary>
        [Fact]
        public void ImportCommandWritesTheSampleRows()
        {
            using (ImportSite site = ImportSite.FromSample())
            {
                Program.Main(site.Args("-CommitChanges", "-ApproveChanges"));

                using (SPSite spSite = new SPSite(site.Url))
                {
                    SPWeb web = spSite.OpenWeb();
                    SPListItemCollection items = web.Lists["Programs"].Items;
                    Assert.Equal(new[] { "Morning News", "City Derby", "Night Movie" }, items.Select(i => i.Title));
                    Assert.Equal(new[] { "News", "Sports", "Drama" }, web.Lists["Genres"].Items.Select(i => i.Title));
                    SPListItem derby = items[1];
                    // A lookup is stored as ID;#Title, and Sports is the second Genres item, hence
                    // ID 2.
                    Assert.Equal("2;#Sports", derby["Genre"]);
                    Assert.Equal("Parental guidance", derby["Rating"]);
                    Assert.Equal(new DateTime(2024, 3, 5), derby["Air Date"]);
                    Assert.Equal(95.5, derby["Minutes"]);
                    // Approved only because -ApproveChanges was passed;
                    // SecondRunKeepsExistingTitlesUnlessCleaned shows Pending without it.
                    Assert.Equal(SPModerationStatusType.Approved, derby.ModerationInformation.Status);
                    // Tags are stored as label|id pairs joined by semicolons; only the first
                    // pair's id is fixed, the rest is matched by prefix.
                    Assert.StartsWith("news|6f3c2a10-0b7e-4c55-9a61-1d2f3e4a5b07;weather|", (string)items[0]["Tags"]);
                    TermSet tags = new TaxonomySession(spSite).TermStores.Single().GetTermSet(new Guid("6f3c2a10-0b7e-4c55-9a61-1d2f3e4a5b06"));
                    Assert.Equal(new[] { "news", "weather", "sports", "drama" }, tags.Terms.Select(t => t.Name));
                }
            }
        }

        /// <summary>
        /// Each case alters one cell's XML before the run: adding an empty styled cell I1 after H1,
        /// replacing the shared string in A2 with a formula cell carrying a cached string, or
        /// removing C2 entirely. Every case must still import the same three titles.
        /// </summary>
        [Theory]
        [InlineData("<c r=\"H1\" t=\"s\"><v>7</v></c>", "<c r=\"H1\" t=\"s\"><v>7</v></c><c r=\"I1\" s=\"1\"/>")]
        [InlineData("<c r=\"A2\" t=\"s\"><v>8</v></c>", "<c r=\"A2\" t=\"str\"><f>\"Morning News\"</f><v>Morning News</v></c>")]
        [InlineData("<c r=\"C2\" t=\"s\"><v>10</v></c>", "")]
        public void RowsAreImportedPastEmptyAndFormulaCells(string cell, string edited)
        {
            using (ImportSite site = ImportSite.FromSample())
            {
                site.EditSheet(cell, edited);
                Program.Main(site.Args("-CommitChanges"));

                using (SPSite spSite = new SPSite(site.Url))
                {
                    Assert.Equal(new[] { "Morning News", "City Derby", "Night Movie" }, spSite.OpenWeb().Lists["Programs"].Items.Select(i => i.Title));
                }
            }
        }

        /// <summary>
        /// Without -CleanLists the second run finds the three titles already present and adds
        /// nothing, so IDs stay 1 to 3. With it the list is emptied first and the rows come back as
        /// new items, numbered 4 to 6.
        /// </summary>
        [Theory]
        [InlineData(new string[0], new[] { 1, 2, 3 })]
        [InlineData(new[] { "-CleanLists" }, new[] { 4, 5, 6 })]
        public void SecondRunKeepsExistingTitlesUnlessCleaned(string[] secondRun, int[] ids)
        {
            using (ImportSite site = ImportSite.FromSample())
            {
                Program.Main(site.Args("-CommitChanges"));
                Program.Main(site.Args(secondRun.Concat(new[] { "-CommitChanges" }).ToArray()));

                using (SPSite spSite = new SPSite(site.Url))
                {
                    SPList programs = spSite.OpenWeb().Lists["Programs"];
                    Assert.Equal(ids, programs.Items.Select(i => i.ID));
                    // Neither run approves, so the first item remains Pending.
                    Assert.Equal(SPModerationStatusType.Pending, programs.Items[0].ModerationInformation.Status);
                }
            }
        }

        /// <summary>
        /// With -CleanLists but no -CommitChanges the content file must keep the same bytes, so
        /// neither the cleaning nor the import may write anything.
        /// </summary>
        [Fact]
        public void WithoutCommitChangesNothingIsWrittenNorCleaned()
        {
            using (ImportSite site = ImportSite.FromSample())
            {
                byte[] before = site.Content;
                Program.Main(site.Args("-CleanLists"));
                Assert.Equal(before, site.Content);
            }
        }

        /// <summary>
        /// Each case gives a column type, the cell text and the value ImportRows reports after its
        /// normalisation. A plain number and a text date both become dates, Yes and no become 1 and
        /// 0, and a content type name becomes the id of that type in list T. Series names no
        /// content type of T, so the expected value is null.
        /// </summary>
        [Theory]
        [InlineData("DateTime", "45355", "2024-03-04T00:00:00")]
        [InlineData("DateTime", "2024-03-04 10:30", "2024-03-04T10:30:00")]
        [InlineData("Boolean", "Yes", "1")]
        [InlineData("Boolean", "no", "0")]
        [InlineData("Number", "12.5", "12.5")]
        [InlineData("URL", "http://localhost/a, A", "http://localhost/a, A")]
        [InlineData("Note", "two\nlines", "two\nlines")]
        [InlineData("Choice", "Live", "Live")]
        [InlineData("ContentTypeId", "Program", "0x0100AB")]
        [InlineData("ContentTypeId", "Series", null)]
        public void FieldValuesAreTranslatedByType(string type, string cell, string stored)
        {
            // ImportRows reads the field back by the first quoted value of this element, here F.
            string field = "<Field Name=\"F\" Type=\"" + type + "\" />";
            Assert.Equal(stored, ImportRows(field, "<Field Target=\"F\" Source=\"F\" />", "F", cell).Single().Value);
        }

        /// <summary>
        /// Each case gives the stored lookup text and the Genres item count expected after a
        /// one-row import. The multi-value case stores ID;#Title pairs joined by ;#, as in
        /// 1;#News;#2;#Drama.
        /// </summary>
        [Theory]
        [InlineData("Lookup", "News", "1;#News", 1)]
        [InlineData("Lookup", "Drama", "2;#Drama", 2)]
        [InlineData("LookupMulti", "News; Drama", "1;#News;#2;#Drama", 2)]
        public void LookupsResolveToTheSubListCreatingMissingItems(string type, string cell, string stored, int genres)
        {
            string field = "<Field Name=\"Genre\" Type=\"" + type + "\" " + GenreLookup + " />";
            // The nested GenericList imports the same G column into the Title of the lookup's
            // list, so the cell text becomes the title of the Genres item that the lookup points
            // to.
            string definition = "<Field Target=\"Genre\" Source=\"G\"><GenericList><Fields><Field Target=\"Title\" Source=\"G\" /></Fields></GenericList></Field>";
            KeyValuePair<int, object> imported = ImportRows(field, definition, "G", cell).Single();
            Assert.Equal(stored, imported.Value);
            Assert.Equal(genres, imported.Key);
        }

        [Theory]
        [InlineData("G", "General audience")]
        [InlineData("X", null)]
        public void DictionaryTranslatesKnownEntriesAndRefusesOthers(string cell, string stored)
        {
            string definition = "<Field Target=\"F\" Source=\"F\" Dictionary=\"Ratings\" />";
            // Wrapped in a Func so that one case can assert the exception and the other can take
            // the value.
            Func<object> import = () => ImportRows("<Field Name=\"F\" Type=\"Choice\" />", definition, "F", cell).Single().Value;
            if (stored == null)
            {
                Assert.Contains("was not found in Dictionary", Assert.Throws<InvalidDataException>(import).Message);
            }
            else
            {
                Assert.Equal(stored, import());
            }
        }

        /// <summary>
        /// Each case follows a valid -SiteUrl with one argument. A value switch without its colon
        /// value reports the missing value, even when -SiteUrl was already given. A flag with a
        /// value reports takes no argument. An unknown name or a name without a leading dash is an
        /// invalid parameter. A bare -WaitForKey is accepted, so Parse alone does not demand the
        /// other parameters.
        /// </summary>
        [Theory]
        [InlineData("-SiteUrl", "Site URL not provided")]
        [InlineData("-DataDefinition", "Data definition file path not provided")]
        [InlineData("-CommitChanges:yes", "takes no argument")]
        [InlineData("-WaitForKey:yes", "takes no argument")]
        [InlineData("-Bogus", "Invalid Parameter")]
        [InlineData("SiteUrl:x", "Invalid Parameter")]
        [InlineData("-WaitForKey", null)]
        public void ParserReportsMissingValuesAndUnknownParameters(string argument, string error)
        {
            CmdLineParameterParser parser = new CmdLineParameterParser();
            parser.Parse(new[] { "-SiteUrl:http://localhost/sites/x", argument });
            // HasErrors must be set exactly when an error is expected.
            Assert.Equal(error != null, parser.HasErrors);
            if (error != null)
            {
                Assert.Contains(error, parser.ErrorMessage);
            }
        }

        /// <summary>
        /// A bare -File must print its error together with the usage line, and -Help must print the
        /// extended help mentioning -CleanListsDeep together with the usage. Contains checks only
        /// that both texts appear, not their order.
        /// </summary>
        [Theory]
        [InlineData("-File", "File path not provided", "Usage: ImportTool -SiteUrl")]
        [InlineData("-Help", "-CleanListsDeep", "Usage: ImportTool -SiteUrl")]
        public void MainPrintsTheErrorWithUsageOrTheExtendedHelp(string argument, string first, string then)
        {
            // Console.Out is swapped to capture the output and restored in finally, so later tests
            // print normally even if Main throws.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Program.Main(new[] { argument });
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Contains(first, output.ToString());
            Assert.Contains(then, output.ToString());
        }

        /// <summary>
        /// A quoted token keeps its inner comma and loses its quotes, so the input yields a and b,
        /// c. A trailing separator adds no empty last token, so a,b, yields a and b. Expected
        /// tokens are written joined by |.
        /// </summary>
        [Theory]
        [InlineData("a,\"b, c\"", "a|b, c")]
        [InlineData("a,b,", "a|b")]
        public void SmartSplitKeepsTheLastToken(string value, string tokens)
        {
            Assert.Equal(tokens.Split('|'), value.SmartSplit(','));
        }

        /// <summary>Imports one row through the generic list into list T; gives the item count of Genres and the stored value of the field.</summary>
        private static IEnumerable<KeyValuePair<int, object>> ImportRows(string listField, string definitionField, string column, string cell)
        {
            // A new site is built for each call and deleted on return. The result is an array
            // rather than a lazy sequence, so all reads happen before the site is disposed.
            using (ImportSite site = ImportSite.WithList(listField, definitionField))
            {
                SPGenericList list = SPGenericList.BuildGenericList(site.Url, site.Definition);
                // Without CommitChanges the run would write nothing and T would have no item.
                list.CommitChanges = true;
                // Title is always filled because the definition from WithList maps Title first;
                // the tested column gets the cell text.
                list.StoreRow(new Dictionary<string, string> { { "Title", "Row" }, { column, cell } });
                list.Run();
                using (SPSite spSite = new SPSite(site.Url))
                {
                    SPWeb web = spSite.OpenWeb();
                    // Single also asserts that the run added exactly one item.
                    SPListItem item = web.Lists["T"].Items.Cast<SPListItem>().Single();
                    // listField begins with the Name attribute, so the text between the first two
                    // quotes is the field name.
                    string name = listField.Split('"')[1];
                    object value = item[name];
                    // Values are turned into invariant strings comparable with the InlineData
                    // texts. DateTime uses the sortable s format, bool becomes 1 or 0, and double
                    // or content type ids use the invariant culture, so 12.5 keeps its dot.
                    // Strings and null pass through unchanged.
                    value = value is DateTime ? ((DateTime)value).ToString("s") : value is bool ? ((bool)value ? "1" : "0") : value is double || value is SPContentTypeId ? Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) : value;
                    // The key is the Genres item count, read while the site is still open.
                    return new[] { new KeyValuePair<int, object>(web.Lists["Genres"].ItemCount, value) };
                }
            }
        }
    }
}
