namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Represents an ad pod.
    /// </summary>
    public class AdPod : INotifyPropertyChanged
    {
        /// <summary>
        /// AdPod selected
        /// </summary>
        private bool selected;

        /// <summary>
        /// Implements INotifyPropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler BeforePropertyChanged;
        
        /// <summary>
        /// Implements INotifyPropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Gets or sets a value indicating whether AdPod is selelected
        /// </summary>
        public bool Selected
        {
            get
            {
                return this.selected;
            }

            set
            {
                // BeforePropertyChanged fires while the field still holds the old value, and
                // PropertyChanged fires after the new value is stored. Both fire on every set,
                // even when the value does not change, so listeners must tolerate repeated
                // notifications. MainPage relies on the Before event to clear another pod before
                // this one changes.
                this.NotifyBeforePropertyChanged("Selected");
                this.selected = value;
                this.NotifyPropertyChanged("Selected");
            }
        }

        /// <summary>
        /// Gets or sets the id of the ad pod
        /// </summary>
        public int Id { get; set; }
        
        /// <summary>
        /// Gets or sets the title of the ad pod
        /// </summary>
        public string Title { get; set; }
        
        /// <summary>
        /// Gets or sets the duration of the ad pod
        /// </summary>
        public long Duration { get; set; }    
        
        /// <summary>
        /// Gets or sets the tags of the ad pod
        /// </summary>
        public string Tags { get; set; }

        /// <summary>
        /// Gets or sets the ads in the ad pod
        /// </summary>
        public IEnumerable<int> Ads { get; set; }

        /// <summary>
        /// Gets or sets the guid of the ad pod
        /// </summary>
        public object Guid { get; set; }

        /// <summary>
        /// Gets or sets the ad in the ad pod
        /// </summary>
        public string Ad { get; set; }

        /// <summary>
        /// Gets or sets the durataion string of the ad pod
        /// </summary>
        public string DurationString { get; set; }

        /// <summary>
        /// Called to notify property changed
        /// </summary>
        /// <param name="info">Name fo the property that changed</param>
        private void NotifyPropertyChanged(string info)
        {
            // Only Selected notifies; the other properties are plain auto-properties and never
            // raise either event.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        
        /// <summary>
        /// Called to notify property before changed
        /// </summary>
        /// <param name="info">Name fo the property that changed</param>
        private void NotifyBeforePropertyChanged(string info)
        {
            // Listeners run synchronously inside the setter and may set Selected on other pods
            // from here.
            if (this.BeforePropertyChanged != null)
            {
                this.BeforePropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
