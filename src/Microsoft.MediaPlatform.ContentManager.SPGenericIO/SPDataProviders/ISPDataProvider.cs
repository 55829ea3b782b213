/*
 * Contract for a tabular source read one row at a time as title-to-value dictionaries, with column
 * titles, a reset and a text dump.
 */
using System.Collections.Generic;

namespace Microsoft.MediaPlatform.ContentManager.SPDataProviders
{
    public interface ISPDataProvider
    {
        Dictionary<string, string> CurrentDataRow { get; }
        List<string> ColumnTitles { get;  }
        Dictionary<string, string> ReadRow();
        void Reset();
        string OutputAll();
    }
}
