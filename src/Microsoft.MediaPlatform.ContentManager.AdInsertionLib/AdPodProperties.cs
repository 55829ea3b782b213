using System;

namespace Microsoft.MediaPlatform.ContentManager.AdInsertionLib
{
    /// <summary>
    /// AdPod property values will be stored for local AMS VOD server. This information can be used to update configuration files.
    /// </summary>
    public class AdPodProperties
    {

        /// <summary>
        /// Duration is not set here and stays null until assigned; only the id and title come from
        /// the caller.
        /// </summary>
        public AdPodProperties(int rowId, string name)
        {
            this.Id = rowId;
            this.Title = name;
        }
        private Int32 id;

        public Int32 Id
        {
            get { return id; }
            set { id = value; }
        }
        private string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Held as text; nothing here parses or checks its format.
        /// </summary>
        private string duration;

        public string Duration
        {
            get { return duration; }
            set { duration = value; }
        }



    }
}
