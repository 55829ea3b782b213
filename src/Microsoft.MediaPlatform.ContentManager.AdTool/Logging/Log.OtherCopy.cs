using System;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Logging
{
    public class Log
    {
        public Log()
        {
            // The timestamp is fixed when the object is built, not when its message is set or
            // logged.
            this.Timestamp = DateTime.Now;
        }

        public string Message { get; set; }
        public DateTime Timestamp { get; private set; }

        /// <summary>
        /// Before logging, we need to know what data we need to save.
        /// this method also provides us with the capability
        /// to change the data before saving.
        /// </summary>
        public virtual string GetMessageToLog()
        {
            return this.Message;
        }
    }

}
