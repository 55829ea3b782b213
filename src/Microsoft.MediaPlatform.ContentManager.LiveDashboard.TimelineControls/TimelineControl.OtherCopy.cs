namespace Microsoft.MediaPlatform.ContentManager.LiveDashboard.TimelineControls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Control that represents a overview of the aabilities of the Timeline Control
    /// </summary>
    [TemplatePart(Name = TimelinePanelPartName, Type = typeof(StackPanel))]
    [TemplatePart(Name = TimelineHeaderPanelPartName, Type = typeof(StackPanel))]
    public class TimelineControl : Control
    {
        /// <summary>
        /// Name of the TimelineHeaderPanel used for the TimelineHeaderArea
        /// </summary>
        const string TimelineHeaderPanelPartName = "PART_TimelineHeaderPanel";

        /// <summary>
        /// Name of the TimelinePanel used for the main area of the TimelineControl
        /// </summary>
        const string TimelinePanelPartName = "PART_TimelinePanel";

        private Dictionary<TimelineItem, object> itemToContentMap = new Dictionary<TimelineItem, object>();
        private StackPanel timelineHeaderPanel;
        private StackPanel timelinePanel;
        private List<TimelineItemGroup> timelineItemGroups = new List<TimelineItemGroup>();
        private bool areControlPartsPresent = false;

        /// <summary>
        /// Identifies the TimelineControl.SelectedDate dependency property.
        /// </summary>
        public  static readonly DependencyProperty SelectedDateProperty = 
            DependencyProperty.Register(
                "SelectedDate",
                typeof(DateTime),
                typeof(TimelineControl),
                new PropertyMetadata(
                    DateTime.Now.Date,
                    (d, e) => ((TimelineControl)d).OnSelectedDateChanged((DateTime)e.OldValue, (DateTime)e.NewValue)));

        /// <summary>
        /// Identifies the ItemsSource dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(
                "ItemsSource", 
                typeof(IEnumerable), 
                typeof(TimelineControl), 
                new PropertyMetadata(
                    null,
                    (d, e) => ((TimelineControl)d).OnItemsSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue)));

        /// <summary>
        /// Identifies the SelectedItem dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(
                "SelectedItem",
                typeof(object),
                typeof(TimelineControl),
                new PropertyMetadata(
                    null,
                    (d, e) => ((TimelineControl)d).OnSelectedItemChanged(e.OldValue, e.NewValue)));

        /// <summary>
        /// Identifies the TimelineItemGroupHeaderTemplate dependency property.
        /// </summary>
        public static readonly DependencyProperty TimelineItemGroupHeaderTemplateProperty =
            DependencyProperty.Register(
                "TimelineItemGroupHeaderTemplate",
                typeof(DataTemplate),
                typeof(TimelineControl),
                new PropertyMetadata(null));

        /// <summary>
        /// Identifies the TimelineItemTemplate dependency property.
        /// </summary>
        public static readonly DependencyProperty TimelineItemTemplateProperty =
            DependencyProperty.Register(
                "TimelineItemTemplate",
                typeof(DataTemplate),
                typeof(TimelineControl),
                new PropertyMetadata(null));

        /// <summary>
        /// TimelineControl Constructor.  Sets the DefaultStyleKey.
        /// </summary>
        public TimelineControl()
        {
            // This selects the default style for this type, which has to supply the two PART_
            // panels.
            this.DefaultStyleKey = typeof(TimelineControl);
        }

        /// <summary>
        /// Gets or sets the selected date of the TimelineControl dependency property
        /// </summary>
        [Category("Common Properties")]
        public DateTime SelectedDate
        {
            // The default is DateTime.Now.Date, computed once when the type is initialized.
            // Instances created later still default to that first day, not the day they were
            // created.
            get { return (DateTime)GetValue(SelectedDateProperty); }
            set { SetValue(SelectedDateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the items source of the TimelineControl dependency property
        /// </summary>
        [Category("Common Properties")]
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected item of the TimelineControl dependency property
        /// </summary>
        [Category("Common Properties")]
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Gets or sets the template of the TimelineControl 
        /// </summary>
        public DataTemplate TimelineItemGroupHeaderTemplate
        {
            get { return (DataTemplate)GetValue(TimelineItemGroupHeaderTemplateProperty); }
            set { SetValue(TimelineItemGroupHeaderTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the template of the TimelineProperty dependency property.
        /// </summary>
        public DataTemplate TimelineItemTemplate
        {
            get { return (DataTemplate)GetValue(TimelineItemTemplateProperty); }
            set { SetValue(TimelineItemTemplateProperty, value); }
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

            this.timelineHeaderPanel = GetTemplateChild(TimelineHeaderPanelPartName) as StackPanel;
            this.timelinePanel = GetTemplateChild(TimelinePanelPartName) as StackPanel;

            // Both panels are required. If either is missing, load, add and clear all return early
            // and the control shows no items.
            this.areControlPartsPresent = this.timelineHeaderPanel != null && this.timelinePanel != null;

            // ItemsSource and SelectedDate may be set before the template is applied, so the
            // timeline is loaded here as well.
            LoadTimeline();
        }

        /// <summary>
        /// Create a TimelineItem from an ITimelineEntry item.
        /// </summary>
        /// <param name="item">The item to create the TimelineItem for.</param>
        /// <returns>Returns a TimelineItem.</returns>
        protected virtual TimelineItem GenerateTimelineItem(ITimelineEntry item)
        {
            // DisplayDate is copied rather than bound. A date change rebuilds every item through
            // LoadTimeline, so copies never outlive the date they were made for.
            var newTimelineItem = new TimelineItem() 
            { 
                DisplayDate = this.SelectedDate,
                ContentTemplate = this.TimelineItemTemplate,
                Content = item
            };
            // These bindings use property names on the entry. Source is set explicitly so they do
            // not depend on the item's DataContext.
            newTimelineItem.SetBinding(TimelineItem.GroupIdProperty, new Binding("TimelineGroupId") { Source = item });
            newTimelineItem.SetBinding(TimelineItem.StartDateTimeProperty, new Binding("TimelineStartDateTime") { Source = item });
            newTimelineItem.SetBinding(TimelineItem.EndDateTimeProperty, new Binding("TimelineEndDateTime") { Source = item });
            return newTimelineItem;
        }

        /// <summary>
        /// Create a TimelineItemGroupHeader from a TimelineItemGroup item.
        /// </summary>
        /// <param name="timelineItemGroup">The TimelineItem group to create the TimelineItemGroupHeader for.</param>
        /// <returns>Returns a TimelineItemGroupHeader.</returns>
        protected virtual TimelineItemGroupHeader GenerateTimelineItemGroupHeader(TimelineItemGroup timelineItemGroup)
        {
            if (timelineItemGroup == null)
            {
                throw new ArgumentNullException("timelineItemGroup");
            }

            // The header's Content is the group id, while DataContext and TimelineItemGroup hold
            // the group itself, so a header template can bind to either.
            var newTimelineItemGroupHeader = new TimelineItemGroupHeader() 
            { 
                DataContext = timelineItemGroup,
                TimelineItemGroup = timelineItemGroup,
                ContentTemplate = this.TimelineItemGroupHeaderTemplate,
                Content = timelineItemGroup.GroupId
            };

            return newTimelineItemGroupHeader;
        }

        /// <summary>
        /// Handles changes to the SelectedDate property.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private void OnSelectedDateChanged(DateTime oldValue, DateTime newValue) 
        {
            LoadTimeline();
        }

        /// <summary>
        /// Handles changes to the ItemsSource property.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue) 
        {
            // The handler is removed from the old collection before it is added to the new one, so
            // edits to a replaced collection no longer trigger reloads.
            var oldValueINotifyCollectionChanged = oldValue as INotifyCollectionChanged;
            if (oldValueINotifyCollectionChanged != null)
            {
                oldValueINotifyCollectionChanged.CollectionChanged -= new NotifyCollectionChangedEventHandler(ItemsSource_CollectionChanged);
            }

            var newValueINotifyCollectionChanged = newValue as INotifyCollectionChanged;
            if (newValueINotifyCollectionChanged != null)
            {
                newValueINotifyCollectionChanged.CollectionChanged += new NotifyCollectionChangedEventHandler(ItemsSource_CollectionChanged);
            }

            LoadTimeline();
        }

        /// <summary>
        /// Handles changes to the SelectedItem property.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private void OnSelectedItemChanged(object oldValue, object newValue)
        {
            foreach (var timelineItemGroup in this.timelineItemGroups)
            {
                foreach (var timelineItem in timelineItemGroup.TimelineItems)
                {
                    object value;
                    // "==" on object compares references. Only the exact mapped instance selects
                    // an item, and a boxed value-type SelectedItem never matches. Items without a
                    // map entry are deselected.
                    if (this.itemToContentMap.TryGetValue(timelineItem, out value) && value == newValue)
                    {
                        timelineItem.IsSelected = true;
                    }
                    else
                    {
                        timelineItem.IsSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Determines if an ITimelineEntry is in the current timeline on the given DisplayDate.
        /// </summary>
        /// <param name="item">Item to check for being in the timeline.</param>
        /// <returns>True is the ITimelineEntry is in the timeline on the given DisplayDate.</returns>
        private bool IsInTimeline(ITimelineEntry item) 
        {
            if (item != null) 
            {
                // Only the date parts are compared, inclusive at both ends. An entry from 23:00 to
                // 01:00 the next day shows on both days, and one ending exactly at 00:00 still
                // shows on its end day.
                return item.TimelineStartDateTime.Date <= this.SelectedDate.Date && item.TimelineEndDateTime.Date >= this.SelectedDate.Date;
            }

            return false;
        }

        /// <summary>
        /// Handles the CollectionChanged event of the ItemsSource control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            LoadTimeline();
        }

        /// <summary>
        /// ADds a TimelineItem to the Timeline.
        /// </summary>
        /// <param name="item">The Itemn to be added to the Timeline.</param>
        private void AddTimelineItem(ITimelineEntry item) 
        {
            if (!this.areControlPartsPresent)
            {
                return;
            }

            // An entry that is itself a TimelineItem is shown as is and maps to itself. Any other
            // entry gets a generated wrapper that maps back to the source entry.
            TimelineItem timelineItem = item as TimelineItem;
            if (timelineItem == null)
            {
                timelineItem = this.GenerateTimelineItem(item);

                // Generated items are always new keys. The same TimelineItem instance listed twice
                // in ItemsSource makes the Add in the else branch throw ArgumentException.
                itemToContentMap.Add(timelineItem, item);
                timelineItem.IsSelectedChanged += new EventHandler(this.TimelineItem_IsSelectedChanged);
            }
            else
            {
                itemToContentMap.Add(timelineItem, timelineItem);
                timelineItem.IsSelectedChanged += new EventHandler(this.TimelineItem_IsSelectedChanged);
            }

            AddTimeline(timelineItem, item);
        }

        /// <summary>
        /// Tries the get timeline group.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="timelineItemGroup">The timeline item group.</param>
        private bool TryGetTimelineGroup(ITimelineEntry item , out TimelineItemGroup timelineItemGroup) 
        {
            // A null group id never matches, so each entry with a null id gets a new group and
            // header of its own.
            if (item.TimelineGroupId == null)
            {
                timelineItemGroup = null;
                return false;
            }
            
            timelineItemGroup = null;
            // A group is created only when no match exists, so non-null ids are unique among
            // groups and at most one candidate matches.
            foreach (var candidateGroup in this.timelineItemGroups)
            {
                if (candidateGroup.GroupId == item.TimelineGroupId)
                {
                    timelineItemGroup = candidateGroup;
                }                
            }

            return timelineItemGroup != null;
        }

        /// <summary>
        /// Adds a TimelineItem to a Timeline.
        /// </summary>
        /// <param name="timelineItem">The item to be added.</param>
        /// <param name="item">The new Timeline's Item.</param>
        private void AddTimeline(TimelineItem timelineItem, ITimelineEntry item ) 
        {
            if (!this.areControlPartsPresent)
            {
                return;
            }

            TimelineItemGroup timelineItemGroup;
            if (!TryGetTimelineGroup(item, out timelineItemGroup))
            {
                timelineItemGroup = new TimelineItemGroup()
                {
                    GroupId = item.TimelineGroupId,
                    DisplayDate = this.SelectedDate
                };
                // Groups and headers are appended together, so the nth header lines up with the
                // nth row. Rows follow the order in which each group id first appears in
                // ItemsSource.
                this.timelineItemGroups.Add(timelineItemGroup);
                this.timelinePanel.Children.Add(timelineItemGroup);

                var timelineItemGroupHeader = this.GenerateTimelineItemGroupHeader(timelineItemGroup);
                this.timelineHeaderPanel.Children.Add(timelineItemGroupHeader);
            }

            timelineItemGroup.TimelineItems.Add(timelineItem);
        }

        /// <summary>
        /// Removes all elements from the TimelineHeader and Timeline.
        /// </summary>
        private void ClearTimelineItems() 
        {
            if (!this.areControlPartsPresent)
            {
                return;
            }

            // Handlers are removed before the items are dropped, so discarded items can no longer
            // change SelectedItem.
            foreach (var timelineItemGroup in this.timelineItemGroups)
            {
                foreach (var timelineItem in timelineItemGroup.TimelineItems)
                {
                    timelineItem.IsSelectedChanged -= new EventHandler(this.TimelineItem_IsSelectedChanged);
                }

                timelineItemGroup.TimelineItems.Clear();
            }

            this.timelineHeaderPanel.Children.Clear();
            this.timelinePanel.Children.Clear();
            this.timelineItemGroups.Clear();
            this.itemToContentMap.Clear();
        }

        /// <summary>
        /// Loads the ItemsSource into the Timeline.
        /// </summary>
        private void LoadTimeline() 
        {
            if (!this.areControlPartsPresent)
            {
                return;
            }

            // Every date, source or collection change causes a full rebuild. Nothing is updated
            // incrementally.
            ClearTimelineItems();

            if (ItemsSource != null)
            {
                // foreach casts each element explicitly, so an element that is not an
                // ITimelineEntry throws InvalidCastException. Null elements pass the cast and are
                // dropped by IsInTimeline.
                foreach (ITimelineEntry item in ItemsSource)
                {
                    if (IsInTimeline(item))
                    {
                        AddTimelineItem(item);
                    }
                }
            }

            // All items were recreated, so any reload drops the selection.
            this.SelectedItem = null;
        }

        /// <summary>
        /// Handles the IsSelectedChanged event of the TimelineItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TimelineItem_IsSelectedChanged(object sender, EventArgs e)
        {
            TimelineItem selectedTimelineItem = sender as TimelineItem;
            // Only an item becoming selected acts here. Deselecting an item leaves SelectedItem
            // unchanged.
            if (selectedTimelineItem != null && selectedTimelineItem.IsSelected)
            {
                foreach (var timelineItemGroup in this.timelineItemGroups)
                {
                    foreach (var timelineItem in timelineItemGroup.TimelineItems)
                    {
                        if (timelineItem != sender)
                        {
                            // This enforces single selection across all groups, not just within
                            // the item's own group.
                            timelineItem.IsSelected = false;
                        }
                    }
                }

                object value;
                if (this.itemToContentMap.TryGetValue(selectedTimelineItem, out value))
                {
                    // SelectedItem becomes the source entry, not the generated wrapper. That is
                    // the value OnSelectedItemChanged compares against.
                    this.SelectedItem = value;
                }
                else
                {
                    this.SelectedItem = null;
                }                
            }
        }
    }
}
