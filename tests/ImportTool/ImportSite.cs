/*
 * Gives each import test a site of its own. The content file holds the sample site XML with the
 * sample URL swapped for a unique one, and a temporary folder holds the data definition and
 * workbook. FromSample copies the shipped definition and workbook into that folder, while WithList
 * adds a list T and writes a small definition for it. A test then edits the workbook, passes Args
 * to the tool and compares Content bytes, and Dispose removes the file and the folder.
 */
namespace ContentManager.Tests.ImportTool
{
    using System;
    using System.IO;
    using System.IO.Packaging;
    using System.Runtime.CompilerServices;
    using System.Threading;

    /// <summary>A site collection content file of its own (unique URL) for one test, removed on Dispose.</summary>
    internal sealed class ImportSite : IDisposable
    {
        private const string SampleUrl = "http://localhost/sites/media";

        /// <summary>
        /// Shared by all instances and raised with Interlocked, so two sites created at once still
        /// get different names even if their eight-digit GUID prefixes match.
        /// </summary>
        private static int count;

        private readonly string contentFile;

        private ImportSite(string content)
        {
            // The same name, for example import-1a2b3c4d followed by counter value 1 for the first
            // site, serves as the URL's last segment, the temp folder name and the content file
            // key.
            string name = "import-" + Guid.NewGuid().ToString("N").Substring(0, 8) + Interlocked.Increment(ref count);
            this.Url = "http://localhost/sites/" + name;
            this.Folder = Path.Combine(Path.GetTempPath(), name);
            Directory.CreateDirectory(this.Folder);
            this.contentFile = SharePointContent.ContentFile(name);
            // Every occurrence of SampleUrl in the given text is replaced, so the site's own URLs
            // point at this unique site.
            File.WriteAllText(this.contentFile, content.Replace(SampleUrl, this.Url));
        }

        public string Url { get; private set; }

        public string Folder { get; private set; }

        public string Definition
        {
            get { return Path.Combine(this.Folder, "Programs.Definition.xml"); }
        }

        public byte[] Content
        {
            // Read from disk on each access, so bytes taken before a run can be compared with
            // those after it.
            get { return File.ReadAllBytes(this.contentFile); }
        }

        /// <summary>The shipped sample: content file, data definition and xlsx.</summary>
        public static ImportSite FromSample()
        {
            string sample = SampleFolder();
            ImportSite site = new ImportSite(File.ReadAllText(Path.Combine(sample, "media-site.xml")));
            // Only these two files are copied; the site XML itself becomes the content file
            // instead.
            foreach (string file in new[] { "Programs.Definition.xml", "Programs.xlsx" })
            {
                File.Copy(Path.Combine(sample, file), Path.Combine(site.Folder, file));
            }

            return site;
        }

        /// <summary>The sample's site with a list T holding the given fields, and a definition importing the given Field elements into T.</summary>
        public static ImportSite WithList(string listFields, string definitionFields)
        {
            string sample = File.ReadAllText(Path.Combine(SampleFolder(), "media-site.xml"));
            // List T holds the caller's fields plus a Program content type whose id 0x0100AB is
            // what the ContentTypeId cases expect to find stored.
            string list = "<List Id=\"6f3c2a10-0b7e-4c55-9a61-1d2f3e4a5b99\" Title=\"T\">" + listFields + "<ContentType Id=\"0x0100AB\" Name=\"Program\" /></List>";
            // string.Replace changes every closing Web tag, so the list is added inside each web
            // of the sample.
            ImportSite site = new ImportSite(sample.Replace("</Web>", list + "</Web>"));
            // The definition imports into T, always maps Title from the Title column first, and
            // defines a Ratings dictionary turning G into General audience.
            File.WriteAllText(
                site.Definition,
                "<GenericList ListName=\"T\" Operation=\"Import\"><Dictionaries><Dictionary Name=\"Ratings\">"
                + "<Entry ConvertThis=\"G\" ToThis=\"General audience\" /></Dictionary></Dictionaries>"
                + "<Fields><Field Target=\"Title\" Source=\"Title\" />" + definitionFields + "</Fields></GenericList>");
            return site;
        }

        /// <summary>Replaces a cell of the xlsx's sheet (its XML text) by another.</summary>
        public void EditSheet(string cell, string edited)
        {
            // The sheet part is read as text, then reopened with FileMode.Create, which empties it
            // before the edited text goes in; disposing the package saves it. Every match of cell
            // is replaced, and no match rewrites the sheet unchanged.
            using (Package package = Package.Open(Path.Combine(this.Folder, "Programs.xlsx"), FileMode.Open, FileAccess.ReadWrite))
            {
                PackagePart sheet = package.GetPart(new Uri("/xl/worksheets/sheet1.xml", UriKind.Relative));
                string xml = new StreamReader(sheet.GetStream()).ReadToEnd();
                using (StreamWriter writer = new StreamWriter(sheet.GetStream(FileMode.Create)))
                {
                    writer.Write(xml.Replace(cell, edited));
                }
            }
        }

        /// <summary>
        /// The four fixed arguments come first and extra ones follow, so Args("-CommitChanges")
        /// yields five strings.
        /// </summary>
        public string[] Args(params string[] extra)
        {
            string[] args =
            {
                "-SiteUrl:" + this.Url, "-DataDefinition:" + this.Definition, "-SourceType:Excel",
                "-File:" + Path.Combine(this.Folder, "Programs.xlsx")
            };
            string[] all = new string[args.Length + extra.Length];
            args.CopyTo(all, 0);
            extra.CopyTo(all, args.Length);
            return all;
        }

        public void Dispose()
        {
            File.Delete(this.contentFile);
            Directory.Delete(this.Folder, true);
        }

        /// <summary>
        /// CallerFilePath supplies this source file's path at compile time; the loop climbs from
        /// its folder toward the root and returns the first sample folder found under src, throwing
        /// once no parent is left.
        /// </summary>
        private static string SampleFolder([CallerFilePath] string source = "")
        {
            for (DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(source)); dir != null; dir = dir.Parent)
            {
                string sample = Path.Combine(dir.FullName, "src", "Microsoft.MediaPlatform.ContentManager.ImportTool", "sample");
                if (Directory.Exists(sample))
                {
                    return sample;
                }
            }

            throw new DirectoryNotFoundException("src/Microsoft.MediaPlatform.ContentManager.ImportTool/sample");
        }
    }
}
