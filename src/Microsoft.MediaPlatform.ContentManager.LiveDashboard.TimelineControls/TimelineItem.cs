using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashboard.TimelineControls
{
    /// <summary>
    /// Represents an item on a <see cref="TimelineItemGroup" />.
    /// </summary>
    [TemplateVisualState(Name = "ToTomorrow", GroupName = "CarryOverStates")]
    [TemplateVisualState(Name = "AcrossToday", GroupName = "CarryOverStates")]
    [TemplateVisualState(Name = "None", GroupName = "CarryOverStates")]
    [TemplateVisualState(Name = "Unselected", GroupName = "SelectionStates")]
    [TemplateVisualState(Name = "Selected", GroupName = "SelectionStates")]
    [TemplateVisualState(Name = "FromYesterday", GroupName = "CarryOverStates")]
    public class TimelineItem : ContentControl
    {
        #region Identifier

        /// <summary>
        /// Gets or sets the identifier for a timeline item group.
        /// </summary>
        [Category("Model")]
        public string GroupId
        {
            get { return (string)GetValue(GroupIdProperty); }
            set { SetValue(GroupIdProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="GroupId" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty GroupIdProperty =
            DependencyProperty.Register("GroupId", typeof(string),
            typeof(TimelineItem), new PropertyMetadata(null));

        #endregion

        #region StartDateTime

        /// <summary>
        /// Gets or sets the start date and time of the item.
        /// </summary>
        [Category("Model")]
        public DateTime StartDateTime
        {
            // The default is DateTime.Now, read once when the type is initialized, not per item.
            get { return (DateTime)GetValue(StartDateTimeProperty); }
            set { SetValue(StartDateTimeProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="StartDateTime" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty StartDateTimeProperty =
            DependencyProperty.Register("StartDateTime", typeof(DateTime),
            typeof(TimelineItem), new PropertyMetadata(DateTime.Now,
                (d, e) => ((TimelineItem)d).OnStartDateTimeChanged((DateTime)e.OldValue, (DateTime)e.NewValue)));

        /// <summary>
        /// StartDateTimeProperty property changed handler.
        /// </summary>
        /// <param name="oldValue">The previous start date and time.</param>
        /// <param name="newValue">The new start date and time.</param>
        private void OnStartDateTimeChanged(DateTime oldValue, DateTime newValue)
        {
            UpdateCarryOverVisualState();
        }

        #endregion

        #region EndDateTime

        /// <summary>
        /// Gets or sets the end date and time of the item.
        /// </summary>
        [Category("Model")]
        public DateTime EndDateTime
        {
            get { return (DateTime)GetValue(EndDateTimeProperty); }
            set { SetValue(EndDateTimeProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="EndDateTime" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty EndDateTimeProperty =
            DependencyProperty.Register("EndDateTime", typeof(DateTime),
            typeof(TimelineItem), new PropertyMetadata(DateTime.Now,
                (d, e) => ((TimelineItem)d).OnEndDateTimeChanged((DateTime)e.OldValue, (DateTime)e.NewValue)));

        /// <summary>
        /// EndDateTimeProperty property changed handler.
        /// </summary>
        /// <param name="oldValue">The previous end date and time.</param>
        /// <param name="newValue">The new end date and time.</param>
        private void OnEndDateTimeChanged(DateTime oldValue, DateTime newValue)
        {
            UpdateCarryOverVisualState();
        }

        #endregion

        #region DisplayDate

        /// <summary>
        /// Gets or sets the current display date of the timeline this item belongs to.
        /// </summary>
        [Browsable(false)]
        public DateTime? DisplayDate
        {
            get { return (DateTime?)GetValue(DisplayDateProperty); }
            set { SetValue(DisplayDateProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="DisplayDate" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayDateProperty =
            DependencyProperty.Register("DisplayDate", typeof(DateTime?),
            typeof(TimelineItem), new PropertyMetadata(null, (d, e) => ((TimelineItem)d).OnDisplayDateChanged((DateTime?)e.OldValue, (DateTime?)e.NewValue)));

        /// <summary>
        /// DisplayDateProperty property changed handler.
        /// </summary>
        /// <param name="oldValue">The previous display date.</param>
        /// <param name="newValue">The new display date.</param>
        private void OnDisplayDateChanged(DateTime? oldValue, DateTime? newValue)
        {
            // The same state is recomputed from all three dates, so the order in which they are
            // set does not matter.
            UpdateCarryOverVisualState();
        }

        #endregion

        #region IsSelected

        /// <summary>
        /// Gets or sets whether the item is selected.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="IsSelected" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool),
            typeof(TimelineItem), new PropertyMetadata(false, (d, e) => ((TimelineItem)d).OnIsSelectedChanged((bool)e.OldValue, (bool)e.NewValue)));

        /// <summary>
        /// IsSelectedProperty property changed handler.
        /// </summary>
        /// <param name="oldValue">The previous selection value.</param>
        /// <param name="newValue">The new selection value.</param>
        private void OnIsSelectedChanged(bool oldValue, bool newValue)
        {
            UpdateSelectionVisualState();
            // Raised after the selection state is shown, so listeners observe the updated visuals.
            RaiseIsSelectedChanged();
        }

        /// <summary>
        /// Event fires when the <see cref="IsSelected"/> property value changes.
        /// </summary>
        public event EventHandler IsSelectedChanged;

        /// <summary>
        /// Raises the <see cref="IsSelectedChanged" /> event.
        /// </summary>
        private void RaiseIsSelectedChanged()
        {
            // The callback runs only when the value actually changes, so reassigning the same
            // value never reaches this.
            if (this.IsSelectedChanged != null)
            {
                this.IsSelectedChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the TimelineItem class.
        /// </summary>
        public TimelineItem()
        {
            // The default style is found by this key. Until a template is applied, GoToState has
            // no states to enter.
            this.DefaultStyleKey = typeof(TimelineItem);
            // Clicking can only select. Deselection comes from outside, usually the owning control
            // reacting to IsSelectedChanged.
            this.MouseLeftButtonDown += new MouseButtonEventHandler(TimelineItem_MouseLeftButtonDown);
        }

        /// <summary>
        /// Called after the System.Windows.Controls.Control.Template for this instance
        /// has been applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // States requested before the template existed were lost, so both groups are set again
            // here.
            UpdateCarryOverVisualState();
            UpdateSelectionVisualState();
        }

        /// <summary>
        /// Transitions to the appropriate carry over state.
        /// </summary>
        private void UpdateCarryOverVisualState()
        {
            // A null display date always gives None, whatever the start and end are.
            if (this.DisplayDate.HasValue)
            {
                // Comparisons use dates only. Example: for display day D, a start at 23:00 on D-1
                // and an end at 10:00 on D gives FromYesterday. A start at 09:00 on D and an end
                // at 01:00 on D+1 gives ToTomorrow.
                bool fromYesterday = this.StartDateTime.Date < this.DisplayDate.Value.Date;
                bool toTomorrow = this.EndDateTime.Date > this.DisplayDate.Value.Date;
                
                // Both-flags must be tested first. Otherwise an entry spanning the whole display
                // day would show only FromYesterday.
                if (fromYesterday && toTomorrow)
                {
                    VisualStateManager.GoToState(this, "AcrossToday", true);
                }
                else if (fromYesterday)
                {
                    VisualStateManager.GoToState(this, "FromYesterday", true);
                }
                else if (toTomorrow)
                {
                    VisualStateManager.GoToState(this, "ToTomorrow", true);
                }
                else
                {
                    VisualStateManager.GoToState(this, "None", true);
                }
            }
            else
            {
                VisualStateManager.GoToState(this, "None", true);
            }
        }

        /// <summary>
        /// Transitions to the appropriate selection state.
        /// </summary>
        private void UpdateSelectionVisualState()
        {
            if (this.IsSelected)
            {
                VisualStateManager.GoToState(this, "Selected", true);
            }
            else
            {
                VisualStateManager.GoToState(this, "Unselected", true);
            }
        }

        /// <summary>
        /// MouseLeftButtonDown event handler.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Event arguments</param>
        void TimelineItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Setting true on an already selected item raises no change and no event.
            this.IsSelected = true;
        }
    }

    /// <summary>
    /// Resource lookup helpers for framework elements.
    /// </summary>
    internal static class FindResourceExtension
    {
        public static object FindResource(this FrameworkElement frameworkElement, string name)
        {
            // Application-wide resources take precedence over an element resource with the same
            // key.
            if (Application.Current.Resources.Contains(name))
            {
                return Application.Current.Resources[name];
            }
            // Falls back to the element only when the key is not application-wide.
            return FindFrameworkElementResource(frameworkElement, name);
        }

        private static object FindFrameworkElementResource(this FrameworkElement root, string name)
        {
            object obj;
            // The element's own dictionary is checked before its named elements. A null root skips
            // this check.
            if (root != null && root.Resources.Contains(name))
            {
                obj = root.Resources[name];
            }
            else
            {
                // Any exception from FindName, including the NullReferenceException a null root
                // raises, yields null instead of propagating.
                try
                {
                    obj = root.FindName(name);
                }
                catch
                {
                    obj = null;
                }
            }
            return obj;
        }
    }
}
