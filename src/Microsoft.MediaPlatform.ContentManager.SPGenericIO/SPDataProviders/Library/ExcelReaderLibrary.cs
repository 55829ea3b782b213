/*
 * Reads the first worksheet of an .xlsx package into memory in one pass and then serves it row by
 * row. Open loads the shared-string table and takes the part at /xl/worksheets/sheet1.xml. It
 * collects row 1 as column titles, then resumes from the cell where the titles stopped to fill
 * Matrix, where sheet row N lands at Matrix[N - 1]. Because the title pass leaves CurrentRow at 1,
 * ReadRow starts with the first data row and returns dictionaries keyed by title until Matrix runs
 * out. Open must come before ReadRow, ColumnsCount or OutputAll.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.MediaPlatform.ContentManager.SPDataProviders.Library
{
    public class ExcelReaderLibrary
    {
        /// <summary>
        /// Largest row number an .xlsx sheet allows; MatrixAllData rejects cells beyond it.
        /// </summary>
        private const int MaxRowNumber = 1048576;

        /// <summary>
        /// Position in cellsArray where MatrixAllData begins; ReadColTitles sets it to the cell
        /// that ended the title scan.
        /// </summary>
        private int currentCellIndex;

        private Package xlsxPackage;
        /// <summary>
        /// Lazy query over every c element of the sheet, enumerated by the title pass.
        /// </summary>
        private IEnumerable<XElement> cells;
        /// <summary>
        /// The same cells materialized, so MatrixAllData can start at an index.
        /// </summary>
        private IList<XElement> cellsArray;
        /// <summary>
        /// Shared-string table keyed by the zero-based position of each si element, which is the
        /// number an "s" cell stores.
        /// </summary>
        private Dictionary<int, string> sharedStrings;
        public ExcelReaderLibrary()
        {
            this.Matrix = new List<List<string>>();
        }
        /// <summary>
        /// One list per sheet row, each sized to the title count; slots for cells absent from the
        /// sheet stay null.
        /// </summary>
        public IList<List<string>> Matrix { get; set; }

        public List<string> ColTitles { get; set; }

        /// <summary>
        /// Zero-based Matrix index of the next row ReadRow returns.
        /// </summary>
        public int CurrentRow { get; set; }

        /// <summary>
        /// Throws NullReferenceException before Open, since only Open or the setter creates
        /// ColTitles.
        /// </summary>
        public int ColumnsCount
        {
            get { return this.ColTitles.Count; }
        }

        /// <summary>
        /// Converts uppercase column letters to a zero-based index by reading them as base-26
        /// digits with A = 1: "A" gives 1 - 1 = 0, and "AB" gives 26 * 1 + 2 - 1 = 27. An empty
        /// string gives -1.
        /// </summary>
        public static int ExcelColumnLetterToNumber(string letters)
        {
            if (letters == null)
                throw new ArgumentNullException("letters");

            int sum = 0;
            int letterCount = letters.Length;

            for (int i = 0; i < letterCount; i++)
            {
                // Subtracting 64 maps 'A' (code 65) to 1; only uppercase letters give meaningful
                // digits.
                int current = letters[i] - 64;
                int place = (int)Math.Pow(26, letterCount - i - 1) * current;
                sum += place;
            }

            return sum - 1;
        }

        /// <summary>
        /// Reads the whole sheet during the call. Titles must be read before the data pass, because
        /// the data pass starts from the cell index and bounds columns by the title count that the
        /// title pass leaves behind.
        /// </summary>
        public void Open(string fileName)
        {
            this.ColTitles = new List<string>();

            this.xlsxPackage = Package.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            PackagePartCollection allParts = this.xlsxPackage.GetParts();

            // Single throws if the package has no shared-string part, so a workbook without one
            // cannot be opened.
            PackagePart sharedStringsPackagePart = allParts.Where(part => part.ContentType.Equals("application/vnd.openxmlformats-officedocument.spreadsheetml.sharedStrings+xml")).Single();

            XElement sharedStringsElement = XElement.Load(XmlReader.Create(sharedStringsPackagePart.GetStream()));
            this.sharedStrings = new Dictionary<int, string>();
            ParseSharedStrings(sharedStringsElement, this.sharedStrings);

            // Picks the sheet by part name, not by its order in the workbook.
            XElement worksheet = GetWorksheet(1, allParts);

            this.cells = worksheet.Descendants(ExcelNamespaces.ExcelNamespace + "c");
            this.cellsArray = this.cells.ToArray();

            this.ReadColTitles();

            this.MatrixAllData();
        }

        public string OutputAll()
        {
            StringBuilder output = new StringBuilder();
            int rowCount = 0;
            foreach (List<string> innerList in this.Matrix)
            {
                output.AppendLine(string.Format(CultureInfo.InvariantCulture, "Line: {0}", rowCount));
                var j = 0;
                foreach (string value in innerList)
                {
                    output.AppendLine(string.Format(CultureInfo.InvariantCulture, "Field: [{0}] Value: [{1}]", this.ColTitles[j], value));
                    j++;
                }

                rowCount++;
                output.AppendLine();
            }

            return output.ToString();
        }

        /// <summary>
        /// Releases the package; Matrix and ColTitles stay usable because Open already copied
        /// everything into memory.
        /// </summary>
        public void Close()
        {
            this.xlsxPackage.Close();
        }

        /// <summary>
        /// Walks cells from currentCellIndex to the end, decodes each value and stores it at its
        /// row and column. Cells outside rows 1 to MaxRowNumber or beyond the title columns are
        /// skipped and make the result false, but the loop carries on.
        /// </summary>
        public bool MatrixAllData()
        {
            var readSuccessfully = true;
            for (var i = this.currentCellIndex; i < this.cellsArray.Count(); i++)
            {
                var cell = this.cellsArray[i];

                string address = cell.Attribute("r").Value;

                // For "C12", csIndex is 1, so col is "C" (index 2) and the row is 12.
                int csIndex = IndexOfNumber(address);
                string col = address.Substring(0, csIndex);
                int colNum = ExcelColumnLetterToNumber(col);

                int rowNum = Convert.ToInt32(address.Substring(csIndex, address.Length - csIndex), CultureInfo.InvariantCulture);

                XAttribute typeAttribute = cell.Attribute("t");
                string cellType = typeAttribute == null ? string.Empty : typeAttribute.Value;

                var value = cell.Descendants(ExcelNamespaces.ExcelNamespace + "v").SingleOrDefault();
                double number;
                string stringValue = null;
                // Cells with no v element, such as inline strings, leave stringValue null.
                if (value != null)
                {
                    // Formula-string ("str") and error ("e") cells hold text, so they skip numeric
                    // parsing; every other type, shared strings included, holds a number.
                    number = cellType.Equals("str") || cellType.Equals("e") ? 0 : double.Parse(value.Value, CultureInfo.InvariantCulture);

                    if (cellType.Equals("s"))
                    {
                        stringValue = this.sharedStrings[(int)number];
                    }
                    else
                    {
                        // Numbers are reformatted invariantly, so "1.50" in the XML becomes "1.5".
                        stringValue = cellType.Equals("str") || cellType.Equals("e") ? value.Value : number.ToString(CultureInfo.InvariantCulture);
                    }
                }

                if (rowNum >= 1 && rowNum <= MaxRowNumber && colNum >= 0 && colNum < this.ColTitles.Count)
                {
                    this.StoreValue(rowNum, colNum, stringValue);
                }
                else
                {
                    readSuccessfully = false;
                }
            }

            return readSuccessfully;
        }

        /// <summary>
        /// Returns null once CurrentRow passes the last Matrix row. Add throws ArgumentException if
        /// two titles are equal.
        /// </summary>
        public Dictionary<string, string> ReadRow()
        {
            if (this.CurrentRow >= this.Matrix.Count())
            {
                return null;
            }

            var currentRowDictionary = new Dictionary<string, string>();
            var currentMatrixRow = this.Matrix[this.CurrentRow];
            for (int i = 0; i < this.ColTitles.Count; i++)
            {
                currentRowDictionary.Add(this.ColTitles[i], currentMatrixRow[i]);
            }

            this.CurrentRow += 1;

            return currentRowDictionary;
        }

        /// <summary>
        /// Concatenates every t under an si, so an entry split into runs "Hel" and "lo" yields
        /// "Hello"; the entry's position becomes its key.
        /// </summary>
        private static void ParseSharedStrings(XElement sharedStringsElement, Dictionary<int, string> sharedStrings)
        {
            IEnumerable<XElement> sharedStringsCollection = sharedStringsElement.Descendants(ExcelNamespaces.ExcelNamespace + "si");

            int i = 0;
            foreach (var si in sharedStringsCollection)
            {
                var ts = si.Descendants(ExcelNamespaces.ExcelNamespace + "t");
                var t = ts.Aggregate(string.Empty, (current, t1) => current + t1.Value);

                sharedStrings.Add(i, t);
                i++;
            }
        }

        /// <summary>
        /// Single throws if no part has exactly that name.
        /// </summary>
        private static XElement GetWorksheet(int worksheetId, PackagePartCollection allParts)
        {
            PackagePart worksheetPart = allParts.Where(part => part.Uri.OriginalString.Equals(string.Format(CultureInfo.InvariantCulture, "/xl/worksheets/sheet{0}.xml", worksheetId))).Single();

            return XElement.Load(XmlReader.Create(worksheetPart.GetStream()));
        }

        /// <summary>
        /// Returns the index of the first digit, e.g. 2 for "AB12". With no digit it returns 0,
        /// which leaves the column text empty and hands the whole address to the row parse.
        /// </summary>
        private static int IndexOfNumber(string value)
        {
            for (var i = 0; i < value.Length; i++)
            {
                if (Char.IsNumber(value[i]))
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// Collects consecutive non-empty cells at the start of the sheet as titles. It stops at
        /// the first cell of row 2, at a skipped column, or at a cell whose text comes out empty.
        /// It then records the stopping cell's index so MatrixAllData resumes there.
        /// </summary>
        private void ReadColTitles()
        {
            this.CurrentRow = 0;

            this.currentCellIndex = 0;
            string cellType;
            var cellIndex = -1;
            int? previousCol = null;
            foreach (var cell in this.cells)
            {
                cellIndex++;

                string address = cell.Attribute("r").Value;

                int csIndex = IndexOfNumber(address);
                string col = address.Substring(0, csIndex);
                int colNum = ExcelColumnLetterToNumber(col);

                int rowNum = Convert.ToInt32(address.Substring(csIndex, address.Length - csIndex), CultureInfo.InvariantCulture);
                if (rowNum == 2)
                {
                    break;
                }

                // A gap such as A, B, D ends the titles after B, so titles must occupy adjacent
                // columns.
                if (previousCol != null && colNum - previousCol > 1)
                {
                    break;
                }

                XAttribute styleAttr = cell.Attribute("s");
                string styleId = styleAttr == null ? string.Empty : styleAttr.Value;

                XAttribute typeAttribute = cell.Attribute("t");
                cellType = typeAttribute == null ? string.Empty : typeAttribute.Value;

                string stringValue = null;
                var value = cell.Descendants(ExcelNamespaces.ExcelNamespace + "v").SingleOrDefault();
                var number = value == null ? 0 : double.Parse(value.Value, CultureInfo.InvariantCulture);
                if (value == null)
                {
                    // An inline string, or a formatted empty cell
                    stringValue = cell.Value;
                }
                else if (cellType.Equals("s"))
                {
                    stringValue = this.sharedStrings[(int)number];
                }
                else
                {
                    // Only style ids 2, 3 and 4 turn a number into text, and the date and time
                    // forms follow the current culture. Any other style leaves stringValue null,
                    // which ends the titles below.
                    switch (styleId)
                    {
                        case "2":
                            stringValue = ((int)number).ToString(CultureInfo.InvariantCulture);
                            break;
                        case "3":
                            // Short date
                            DateTime dateTime = DateTime.FromOADate(number);
                            stringValue = dateTime.ToShortDateString();
                            break;
                        case "4":
                            // Short time
                            dateTime = DateTime.FromOADate(number);
                            stringValue = dateTime.ToShortTimeString();
                            break;
                    }
                }

                if (string.IsNullOrEmpty(stringValue))
                {
                    break;
                }

                this.ColTitles.Add(stringValue);

                previousCol = colNum;
            }

            // Matrix index 0 is the title row's slot, so reading starts at 1.
            this.CurrentRow = 1;
            this.currentCellIndex = cellIndex;
        }

        private void CreateRowsTo(int neededRow)
        {
            while (neededRow > this.Matrix.Count())
            {
                this.Matrix.Add(this.CreateRow());
            }
        }

        private List<string> CreateRow()
        {
            var row = new List<string>();
            for (int i = 0; i < this.ColTitles.Count; i++)
            {
                row.Add(null);
            }

            return row;
        }

        /// <summary>
        /// row is the 1-based sheet row: with two rows in Matrix, row 5 first gets three all-null
        /// rows appended and then lands at Matrix[4].
        /// </summary>
        private void StoreValue(int row, int column, string value)
        {
            if (row > this.Matrix.Count())
            {
                this.CreateRowsTo(row);
            }

            this.Matrix[row - 1][column] = value;
        }

        #region Nested types

        /// <summary>
        /// Holds the SpreadsheetML namespace that qualifies every element lookup in this class.
        /// </summary>
        internal static class ExcelNamespaces
        {
            private static XNamespace excelNamespace = XNamespace.Get("http://schemas.openxmlformats.org/spreadsheetml/2006/main");

            private static XNamespace excelRelationshipsNamespace = XNamespace.Get("http://schemas.openxmlformats.org/officeDocument/2006/relationships");

            public static XNamespace ExcelNamespace
            {
                get
                {
                    return excelNamespace;
                }
            }

            public static XNamespace ExcelRelationshipsNamespace
            {
                get
                {
                    return excelRelationshipsNamespace;
                }
            }
        }

        #endregion
    }
}
