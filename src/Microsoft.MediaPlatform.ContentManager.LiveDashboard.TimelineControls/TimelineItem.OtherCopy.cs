namespace Microsoft.MediaPlatform.ContentManager.LiveDashboard.TimelineControls
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Class that holds the timeline entries
    /// </summary>
    [TemplateVisualState(GroupName = "CarryOverStates", Name = "None")]
    [TemplateVisualState(GroupName = "CarryOverStates", Name = "AcrossToday")]
    [TemplateVisualState(GroupName = "CarryOverStates", Name = "ToTomorrow")]
    [TemplateVisualState(GroupName = "CarryOverStates", Name = "FromYesterday")]
    [TemplateVisualState(GroupName = "SelectionStates", Name = "Selected")]
    [TemplateVisualState(GroupName = "SelectionStates", Name = "Unselected")]
    public class TimelineItem : ContentControl
    {
        /// <summary>
        /// Occurs when the IsSelected property changes.
        /// </summary>
        public event EventHandler IsSelectedChanged;

        /// <summary>
        /// Identifies the TimelineItem.EndDateTime dependency property.
        /// </summary>
        public static readonly DependencyProperty EndDateTimeProperty =
            DependencyProperty.Register(
                "EndDateTime",
                typeof(DateTime),
                typeof(TimelineItem),
                new PropertyMetadata(
                    DateTime.Now,
                    (d, e) => ((TimelineItem)d).OnEndDateTimeChanged((DateTime)e.OldValue, (DateTime)e.NewValue)));

        /// <summary>
        /// Identifies the TimelineItem.GroupId dependency property.
        /// </summary>
        public static readonly DependencyProperty GroupIdProperty =
            DependencyProperty.Register(
                "GroupId",
                typeof(string),
                typeof(TimelineItem),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the TimelineItem.StartDateTime dependency property.
        /// </summary>
        public static readonly DependencyProperty StartDateTimeProperty =
            DependencyProperty.Register(
                "StartDateTime",
                typeof(DateTime),
                typeof(TimelineItem),
                new PropertyMetadata(
                    DateTime.Now,
                    (d, e) => ((TimelineItem)d).OnStartDateTimeChanged((DateTime)e.OldValue, (DateTime)e.NewValue)));

        /// <summary>
        /// Identifies the TimelineItem.DisplayDate dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayDateProperty =
            DependencyProperty.Register(
                "DisplayDate", 
                typeof(DateTime?), 
                typeof(TimelineItem), 
                new PropertyMetadata(
                    null,
                    (d, e) => ((TimelineItem)d).OnDisplayDateChanged((DateTime?)e.OldValue, (DateTime?)e.NewValue)));

        /// <summary>
        /// Identifies the TimelineItem.IsSelected dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(
                "IsSelected",
                typeof(bool),
                typeof(TimelineItem),
                new PropertyMetadata(
                    false,
                    (d, e) => ((TimelineItem)d).OnIsSelectedChanged((bool)e.OldValue, (bool)e.NewValue)));

        /// <summary>
        /// Initializes a new instance of the TimelineItem class.
        /// </summary>
        public TimelineItem()
        {
            // The default style is looked up by this type key. Without a template no visual states
            // exist.
            this.DefaultStyleKey = typeof(TimelineItem);

            // A click only ever sets IsSelected to true. Clearing other items is left to whoever
            // listens to IsSelectedChanged.
            this.MouseLeftButtonDown += new MouseButtonEventHandler(this.TimelineItem_MouseLeftButtonDown);
        }

        /// <summary>
        /// Gets or sets the GroupId
        /// </summary>
        [Category("Model")]
        public string GroupId
        {
            get { return (string)GetValue(GroupIdProperty); }
            set { SetValue(GroupIdProperty, value); }
        }

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        [Category("Model")]
        public DateTime StartDateTime
        {
            // Both date defaults are DateTime.Now, taken once at type initialization, so an
            // unbound item shows that instant as start and end.
            get { return (DateTime)GetValue(StartDateTimeProperty); }
            set { SetValue(StartDateTimeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the end date time.
        /// </summary>
        [Category("Model")]
        public DateTime EndDateTime
        {
            get { return (DateTime)GetValue(EndDateTimeProperty); }
            set { SetValue(EndDateTimeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the date displayed on the Timeline the TimelineItem is on.
        /// </summary>
        [Browsable(false)]
        public DateTime? DisplayDate
        {
            get { return (DateTime?)GetValue(DisplayDateProperty); }
            set { SetValue(DisplayDateProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the TimelineItem is selected by the user.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        } 

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or 
        /// internal processes (such as a rebuilding layout pass) call ApplyTemplate. 
        /// In simplest terms, this means the method is called just before a UI element 
        /// displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Visual state calls made before the template existed had no states to go to, so both
            // groups are applied again once it is in place.
            UpdateCarryOverVisualState();
            UpdateSelectionVisualState();
        }

        /// <summary>
        /// Handles changes to the DisplayDate property.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private void OnDisplayDateChanged(DateTime? oldValue, DateTime? newValue)
        {
            // DisplayDate, StartDateTime and EndDateTime all recompute the same state, so setting
            // them in any order ends the same.
            UpdateCarryOverVisualState();
        }

        /// <summary>
        /// Handles changes to the StartDateTime property.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private void OnStartDateTimeChanged(DateTime oldValue, DateTime newValue)
        {
            UpdateCarryOverVisualState();
        }

        /// <summary>
        /// Handles changes to the EndDateTime property.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private void OnEndDateTimeChanged(DateTime oldValue, DateTime newValue)
        {
            UpdateCarryOverVisualState();
        }

        /// <summary>
        /// Handles changes to the IsSelected property.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private void OnIsSelectedChanged(bool oldValue, bool newValue)
        {
            UpdateSelectionVisualState();
            // Raised after the visual state is updated, so handlers see the item in its new state.
            // The callback runs only on an actual change, so setting the same value raises
            // nothing.
            this.RaiseIsSelectedChanged();
        }

        /// <summary>
        /// Raises the IsSelectedChanged event.
        /// </summary>
        private void RaiseIsSelectedChanged()
        {
            // With no subscriber, a change produces only the visual update.
            if (this.IsSelectedChanged != null)
            {
                this.IsSelectedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Updates the carry over visual state.
        /// </summary>
        private void UpdateCarryOverVisualState()
        {
            // With no display date there is no day to compare against, so no carry-over is shown.
            if (this.DisplayDate != null)
            {
                // Only calendar dates are compared and times of day are ignored. Example: for
                // display day D, a start of 22:00 on D-1 with an end of 02:00 on D+1 gives
                // AcrossToday. A start of 08:00 with an end of 23:59, both on D, gives None.
                var fromYesterday = this.StartDateTime.Date < this.DisplayDate.Value.Date;
                var toTomorrow = this.EndDateTime.Date > this.DisplayDate.Value.Date;

                // The case of both flags is handled first and returns, so the checks below see at
                // most one flag set.
                if (fromYesterday)
                {
                    if (toTomorrow)
                    {
                        VisualStateManager.GoToState(this, "AcrossToday", true);
                        return;
                    }
                }
                
                if (fromYesterday)
                {
                    VisualStateManager.GoToState(this, "FromYesterday", true);
                    return;
                }

                if (toTomorrow)
                {
                    VisualStateManager.GoToState(this, "ToTomorrow", true);
                    return;
                }

                // Start and end both fall on the display date.
                VisualStateManager.GoToState(this, "None", true);
                return;
            }

            VisualStateManager.GoToState(this, "None", true);
        }

        /// <summary>
        /// Updates the selection visual state.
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
        /// Handles the MouseLeftButtonDown event of the TimelineItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void TimelineItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Selection is one-way here. A second click on a selected item changes nothing and
            // raises no event.
            this.IsSelected = true;
        }
    }
}
