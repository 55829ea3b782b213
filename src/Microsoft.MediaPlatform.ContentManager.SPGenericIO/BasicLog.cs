/*
 * Appends each message plus a newline to one fixed text file path; a null message throws
 * ArgumentNullException.
 */
using System;
using System.IO;

namespace Microsoft.MediaPlatform.ContentManager.SPGenericIO
{
    public static class BasicLog
    {
        public static void OutLog(String parameter)
        {
            if (parameter == null)
                throw new ArgumentNullException("parameter");

            File.AppendAllText("c:\\logFile.txt", parameter + Environment.NewLine);
        }
    }
}
