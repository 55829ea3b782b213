namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    using System.ComponentModel;

    /// <summary>
    /// Represents the status of the encoder hosts
    /// </summary>
    public class Status : INotifyPropertyChanged
    {
        /// <summary>
        /// True if host is starting
        /// </summary>
        private bool isStarting;

        /// <summary>
        /// True if host has started
        /// </summary>
        private bool started;

        /// <summary>
        /// True if host is stopping
        /// </summary>
        private bool isStopping;

        /// <summary>
        /// True if host has stopped
        /// </summary>
        private bool stopped;

        /// <summary>
        /// True if host is going on air
        /// </summary>
        private bool isOnAir;

        /// <summary>
        /// True if host is on air
        /// </summary>
        private bool onAir;

        /// <summary>
        /// True if host is going off air
        /// </summary>
        private bool isOffAir;

        /// <summary>
        /// True if host is off air
        /// </summary>
        private bool offAir;

        /// <summary>
        /// True if host is refreshing
        /// </summary>
        private bool isRefreshing;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets a value indicating whether the host is starting
        /// </summary>
        public bool IsStarting
        {
            get
            {
                return this.isStarting;
            }

            set
            {
                // The value is stored and announced on every write, including repeats of the same
                // value.
                this.isStarting = value;
                this.OnPropertyChanged("IsStarting");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the host has started
        /// </summary>
        public bool Started
        {
            get
            {
                return this.started;
            }

            set
            {
                this.started = value;
                // A finished start clears the starting flag, so a host is never shown as both
                // started and still starting. Passing false leaves IsStarting unchanged.
                if (value)
                {
                    this.IsStarting = false;
                }

                this.OnPropertyChanged("Started");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the host is stopping
        /// </summary>
        public bool IsStopping
        {
            get
            {
                return this.isStopping;
            }

            set
            {
                this.isStopping = value;
                this.OnPropertyChanged("IsStopping");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the host has stopped
        /// </summary>
        public bool Stopped
        {
            get
            {
                return this.stopped;
            }

            set
            {
                this.stopped = value;
                // The same rule applies as for Started: stopping ends only when Stopped becomes
                // true.
                if (value)
                {
                    this.IsStopping = false;
                }

                this.OnPropertyChanged("Stopped");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the host is coming on air
        /// </summary>
        public bool IsOnAir
        {
            get
            {
                return this.isOnAir;
            }

            set
            {
                this.isOnAir = value;
                this.OnPropertyChanged("IsOnAir");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the host is on air
        /// </summary>
        public bool OnAir
        {
            get
            {
                return this.onAir;
            }

            set
            {
                this.onAir = value;
                // Coming on air finishes when OnAir is true. IsOnAir's change event is raised
                // before OnAir's.
                if (value)
                {
                    this.IsOnAir = false;
                }

                this.OnPropertyChanged("OnAir");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the host is going off air
        /// </summary>
        public bool IsOffAir
        {
            get
            {
                return this.isOffAir;
            }

            set
            {
                this.isOffAir = value;
                this.OnPropertyChanged("IsOffAir");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the host is off air
        /// </summary>
        public bool OffAir
        {
            get
            {
                return this.offAir;
            }

            set
            {
                this.offAir = value;
                if (value)
                {
                    this.IsOffAir = false;
                }

                this.OnPropertyChanged("OffAir");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the status is refreshing
        /// </summary>
        public bool IsRefreshing
        {
            get
            {
                return this.isRefreshing;
            }

            set
            {
                this.isRefreshing = value;
                this.OnPropertyChanged("IsRefreshing");
            }
        }

        /// <summary>
        /// Gets a value indicating whether  the status is busy
        /// </summary>
        public bool IsBusy
        {
            get
            {
                // Only the four in-progress flags count. IsRefreshing and the final states do not,
                // and IsBusy raises no change event of its own.
                return this.IsStarting || this.IsStopping || this.IsOnAir || this.IsOffAir; 
            }
        }

        /// <summary>
        /// Resets the status
        /// </summary>
        public void Reset()
        {
            // The in-progress flags are cleared before the final ones. Clearing a final flag to
            // false never resets its in-progress flag, so this order covers all eight.
            this.IsStarting = false;
            this.IsStopping = false;
            this.IsOnAir = false;
            this.IsOffAir = false;

            // Each of these raises its event even if already false, so a Reset always sends eight
            // notifications. IsRefreshing is left as it is.
            this.Started = false;
            this.Stopped = false;
            this.OnAir = false;
            this.OffAir = false;
        }

        /// <summary>
        /// Verrides the OnPropertyChanged event.
        /// </summary>
        /// <param name="propertyName">PropertyName</param>
        private void OnPropertyChanged(string propertyName)
        {
            // The local copy guards against the last handler being removed on another thread
            // between the null check and the call.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        } 
    }
}
