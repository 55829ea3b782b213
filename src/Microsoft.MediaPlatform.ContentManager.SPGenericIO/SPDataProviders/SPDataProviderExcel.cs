/*
 * Exposes ExcelReaderLibrary through ISPDataProvider by forwarding titles, row reads and the text
 * dump to one reader instance. OpenFile must run before ColumnTitles or ReadRow.
 */
using System.Collections.Generic;
using Microsoft.MediaPlatform.ContentManager.SPDataProviders.Library;

namespace Microsoft.MediaPlatform.ContentManager.SPDataProviders
{
    public class SPDataProviderExcel : ISPDataProvider
    {
        public Dictionary<string, string> CurrentDataRow
        {
            get; set;
        }

        public List<string> ColumnTitles
        {
            get
            {
                return Lib.ColTitles;
            }
        }

        /// <summary>
        /// Keeps the latest row in CurrentDataRow, which becomes null after the last row.
        /// </summary>
        public virtual Dictionary<string, string> ReadRow()
        {
            CurrentDataRow = this.Lib.ReadRow();
            return this.CurrentDataRow;
        }

        /// <summary>
        /// Does nothing, so rows already read cannot be read again here.
        /// </summary>
        public void Reset()
        {

        }
        protected readonly ExcelReaderLibrary Lib = new ExcelReaderLibrary();

        public virtual void OpenFile(string path)
        {
            this.Lib.Open(path);
        }

        public void CloseFile()
        {
            this.Lib.Close();
        }

        public string OutputAll()
        {
            return this.Lib.OutputAll();
        }
    }
}
