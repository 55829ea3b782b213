/*
 * Tracks a media session's state as boolean flags that raise PropertyChanged on every set, so
 * bound views can react. Each state has a transitional flag (IsStarting, IsStopping, IsOnAir,
 * IsOffAir) and a settled flag (Started, Stopped, OnAir, OffAir). Setting a settled flag to true
 * clears its transitional partner first, so both notifications fire. IsBusy is computed from the
 * four transitional flags, and Reset clears all eight.
 */
using System.ComponentModel;

namespace Microsoft.MediaPlatform.ContentManager.AdTool.Models
{
    /// <summary>
    /// Represents a Media Session's Status
    /// </summary>
    public class Status : INotifyPropertyChanged
    {
        /// <summary>
        /// Each setter stores its value without comparing it to the old one, so assigning the same
        /// value still notifies.
        /// </summary>
        private bool isStarting;
        private bool started;
        private bool isStopping;
        private bool stopped;
        private bool isOnAir;
        private bool onAir;
        private bool isOffAir;
        private bool offAir;
        private bool isRefreshing;

        // Events
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets whether the public cloud hosting service is starting.
        /// </summary>
        public bool IsStarting
        {
            get { return this.isStarting; }
            set
            {
                this.isStarting = value;
                OnPropertyChanged("IsStarting");
            }
        }

        public bool Started
        {
            get { return this.started; }
            set
            {
                this.started = value;

                // Reaching Started ends the starting phase: IsStarting is cleared and notifies
                // before Started itself does. Setting Started to false leaves IsStarting as it is.
                if (value == true)
                {
                    IsStarting = false;
                }

                OnPropertyChanged("Started");
            }
        }

        /// <summary>
        /// Gets whether the Live Event instance is stopping.
        /// </summary>
        public bool IsStopping
        {
            get { return this.isStopping; }
            set
            {
                this.isStopping = value;
                OnPropertyChanged("IsStopping");
            }
        }

        public bool Stopped
        {
            get { return this.stopped; }
            set
            {
                this.stopped = value;

                if (value == true)
                {
                    IsStopping = false;
                }

                OnPropertyChanged("Stopped");
            }
        }

        /// <summary>
        /// Gets whether the Live Event instance is in the On AIR state.
        /// </summary>
        public bool IsOnAir
        {
            get { return this.isOnAir; }
            set
            {
                this.isOnAir = value;
                OnPropertyChanged("IsOnAir");
            }
        }

        public bool OnAir
        {
            get { return this.onAir; }
            set
            {
                this.onAir = value;

                // This follows the same pattern as Started, with IsOnAir as the transitional
                // partner.
                if (value == true)
                {
                    IsOnAir = false;
                }

                OnPropertyChanged("OnAir");
            }
        }

        /// <summary>
        /// Gets whether the Live Event instance is going from the On AIR which is running to Off AIR state.
        /// </summary>
        public bool IsOffAir
        {
            get { return this.isOffAir; }
            set
            {
                this.isOffAir = value;
                OnPropertyChanged("IsOffAir");
            }
        }

        public bool OffAir
        {
            get { return this.offAir; }
            set
            {
                this.offAir = value;

                if (value == true)
                {
                    IsOffAir = false;
                }

                OnPropertyChanged("OffAir");
            }
        }

        /// <summary>
        /// IsRefreshing is independent of the other flags: it is not part of IsBusy, and Reset
        /// leaves it unchanged.
        /// </summary>
        public bool IsRefreshing
        {
            get { return this.isRefreshing; }
            set
            {
                this.isRefreshing = value;
                OnPropertyChanged("IsRefreshing");
            }
        }

        /// <summary>
        /// IsBusy raises no PropertyChanged of its own, so listeners see only the changes to the
        /// individual flags.
        /// </summary>
        public bool IsBusy
        {
            get { return (IsStarting || IsStopping || IsOnAir || IsOffAir); }
        }

        /// <summary>
        /// Transitional flags are cleared before settled ones. Because every value is false, the
        /// settled setters clear nothing further, so exactly eight notifications are raised.
        /// </summary>
        public void Reset()
        {
            IsStarting = false;
            IsStopping = false;
            IsOnAir = false;
            IsOffAir = false;
            Started = false;
            Stopped = false;
            OnAir = false;
            OffAir = false;
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot turn the call into a null invocation.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
