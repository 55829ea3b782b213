/*
 * Ad pod model in which Selected is the only member that sends change notifications; the other
 * properties are plain auto-properties that raise nothing when set. Selected raises
 * BeforePropertyChanged while the old value is still readable, then PropertyChanged after the new
 * value is stored. Both events carry the name Selected and both fire even when the value is
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    public class AdPod : INotifyPropertyChanged
    {
        private bool selected = false;
        public event PropertyChangedEventHandler BeforePropertyChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        public bool Selected
        {
            get { return selected; }
            set 
            { 
                NotifyBeforePropertyChanged("Selected"); 
                selected=value; 
                NotifyPropertyChanged("Selected"); 
            }
        }

        public int Id { get; set; }
        public string Title { get; set; }
        public long Duration { get; set; }
        public string Tags { get; set; }
        public IEnumerable<int> Ads { get; set; }
        public object Guid { get; set; }
        public string Ad { get; set; }
        public string DurationString { get; set; }

        /// <summary>
        /// Raising is skipped when nobody is subscribed, which avoids calling a null delegate.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        private void NotifyBeforePropertyChanged(string info)
        {
            if (BeforePropertyChanged != null)
            {
                BeforePropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
