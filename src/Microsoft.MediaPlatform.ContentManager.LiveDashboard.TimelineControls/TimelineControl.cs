/*
 * Shows the entries of a bound collection that cover one selected day as rows of timeline items,
 * one row per group id, with a matching header per group. Once OnApplyTemplate finds both template
 * panels, LoadTimeline rebuilds everything from scratch. Each rebuild clears the panels, filters
 * ItemsSource by SelectedDate, creates or reuses a TimelineItem per entry and files it under a
 * TimelineItemGroup. Rebuilds run on template application, date change, source change and source
 * collection change. Selection is kept in step both ways: SelectedItem marks the matching item,
 * and an item becoming selected deselects the rest and sets SelectedItem to its source entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashboard.TimelineControls
{
    /// <summary>
    /// Contract every element of ItemsSource must meet; the foreach in LoadTimeline casts each
    /// element to this interface and throws InvalidCastException for any element that does not
    /// implement it.
    /// </summary>
    public interface ITimelineEntry
    {
        /// <summary>
        /// Items with equal ids share a row; a null id gives the item a row of its own.
        /// </summary>
        string TimelineGroupId { get; }
        DateTime TimelineStartDateTime { get; }
        DateTime TimelineEndDateTime { get; }
    }

    /// <summary>
    /// Both parts must be StackPanels; if either is missing or of another type, the control never
    /// builds a timeline.
    /// </summary>
    [TemplatePart(Name = TimelineHeaderPanelPartName, Type = typeof(StackPanel))]
    [TemplatePart(Name = TimelinePanelPartName, Type = typeof(StackPanel))]
    public class TimelineControl : Control
    {
        const string TimelineHeaderPanelPartName = "PART_TimelineHeaderPanel";
        const string TimelinePanelPartName = "PART_TimelinePanel";

        StackPanel timelineHeaderPanel;
        StackPanel timelinePanel;
        /// <summary>
        /// Set only in OnApplyTemplate; every build and clear method returns early while it is
        /// false, so nothing is built before the template is applied.
        /// </summary>
        bool areControlPartsPresent;

        /// <summary>
        /// Maps each shown item to the source entry it stands for, so selection can be translated
        /// between visuals and SelectedItem; emptied on every rebuild.
        /// </summary>
        Dictionary<TimelineItem, object> itemToContentMap = new Dictionary<TimelineItem, object>();
        /// <summary>
        /// Groups in the order they were first created, matching the order of rows and headers in
        /// the two panels.
        /// </summary>
        List<TimelineItemGroup> timelineItemGroups = new List<TimelineItemGroup>();

        public TimelineControl()
        {
            DefaultStyleKey = typeof(TimelineControl);
        }

        /// <summary>
        /// The default DateTime.Now.Date is evaluated once, when the static field is initialised,
        /// so the default is the day the type was first used, not the day a control is created.
        /// </summary>
        public static readonly DependencyProperty SelectedDateProperty =
            DependencyProperty.Register(
                "SelectedDate",
                typeof(DateTime),
                typeof(TimelineControl),
                new PropertyMetadata(DateTime.Now.Date,
                    (d, e) => ((TimelineControl)d).OnSelectedDateChanged((DateTime)e.OldValue, (DateTime)e.NewValue)));
        [Category("Common Properties")]
        public DateTime SelectedDate
        {
            get { return (DateTime)GetValue(SelectedDateProperty); }
            set { SetValue(SelectedDateProperty, value); }
        }

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(
                "ItemsSource",
                typeof(IEnumerable),
                typeof(TimelineControl),
                new PropertyMetadata(null,
                    (d, e) => ((TimelineControl)d).OnItemsSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue)));
        [Category("Common Properties")]
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(
                "SelectedItem",
                typeof(object),
                typeof(TimelineControl),
                new PropertyMetadata(null,
                    (d, e) => ((TimelineControl)d).OnSelectedItemChanged(e.OldValue, e.NewValue)));

        [Category("Common Properties")]
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public static readonly DependencyProperty TimelineItemGroupHeaderTemplateProperty =
            DependencyProperty.Register(
                "TimelineItemGroupHeaderTemplate",
                typeof(DataTemplate),
                typeof(TimelineControl),
                new PropertyMetadata(null));
        public DataTemplate TimelineItemGroupHeaderTemplate
        {
            get { return (DataTemplate)GetValue(TimelineItemGroupHeaderTemplateProperty); }
            set { SetValue(TimelineItemGroupHeaderTemplateProperty, value); }
        }

        public static readonly DependencyProperty TimelineItemTemplateProperty =
            DependencyProperty.Register(
                "TimelineItemTemplate",
                typeof(DataTemplate),
                typeof(TimelineControl),
                new PropertyMetadata(null));
        public DataTemplate TimelineItemTemplate
        {
            get { return (DataTemplate)GetValue(TimelineItemTemplateProperty); }
            set { SetValue(TimelineItemTemplateProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The `as` casts turn a part of the wrong type into null, which is then treated the
            // same as a missing part.
            timelineHeaderPanel = GetTemplateChild(TimelineHeaderPanelPartName) as StackPanel;
            timelinePanel = GetTemplateChild(TimelinePanelPartName) as StackPanel;
            
            areControlPartsPresent = (timelineHeaderPanel != null) && (timelinePanel != null);
            if (!areControlPartsPresent)
            {
                Debug.WriteLine("Required control template parts are not present.");
            }

            // Builds the first view here because any earlier property changes were ignored while
            // the parts were absent.
            LoadTimeline();
        }

        /// <summary>
        /// Wraps a plain entry in a new TimelineItem whose group id and start and end times are
        /// bound to the entry, so they follow the entry's later property changes if it raises
        /// change notifications.
        /// </summary>
        protected virtual TimelineItem GenerateTimelineItem(ITimelineEntry item)
        {
            // DisplayDate is copied once, not bound; a change of SelectedDate triggers a rebuild
            // that generates fresh items carrying the new date.
            TimelineItem timelineItem = new TimelineItem()
            {
                DisplayDate = SelectedDate,
            };

            // GroupId
            Binding timelineGroupIdBinding =
                new Binding("TimelineGroupId");
            timelineGroupIdBinding.Source = item;

            // Start
            Binding timelineStartDateTimeBinding =
                new Binding("TimelineStartDateTime");
            timelineStartDateTimeBinding.Source = item;

            // End
            Binding timelineEndDateTimeBinding =
                new Binding("TimelineEndDateTime");
            timelineEndDateTimeBinding.Source = item;

            // GroupId
            timelineItem.SetBinding(TimelineItem.GroupIdProperty, timelineGroupIdBinding);
            // Start
            timelineItem.SetBinding(TimelineItem.StartDateTimeProperty, timelineStartDateTimeBinding);
            // End
            timelineItem.SetBinding(TimelineItem.EndDateTimeProperty, timelineEndDateTimeBinding);
            // Content
            timelineItem.ContentTemplate = TimelineItemTemplate;
            // The entry itself becomes the content, so TimelineItemTemplate binds against the
            // entry's own properties.
            timelineItem.Content = item;

            return timelineItem;
        }

        /// <summary>
        /// The header gets the group both as DataContext and as TimelineItemGroup, and shows the
        /// group id through TimelineItemGroupHeaderTemplate.
        /// </summary>
        protected virtual TimelineItemGroupHeader GenerateTimelineItemGroupHeader(TimelineItemGroup timelineItemGroup)
        {
            if (timelineItemGroup == null)
            {
                throw new ArgumentNullException("timelineItemGroup");
            }

            TimelineItemGroupHeader timelineItemGroupHeader = new TimelineItemGroupHeader()
            {
                DataContext = timelineItemGroup,
                TimelineItemGroup = timelineItemGroup,
                ContentTemplate = TimelineItemGroupHeaderTemplate,
                Content = timelineItemGroup.GroupId,
            };

            return timelineItemGroupHeader;
        }

        private void OnSelectedDateChanged(DateTime oldValue, DateTime newValue)
        {
            LoadTimeline();
        }

        /// <summary>
        /// Moves the collection-changed subscription from the old source to the new one, so changes
        /// to a detached collection no longer cause rebuilds; sources without
        /// INotifyCollectionChanged are read only when a rebuild happens.
        /// </summary>
        private void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            if (oldValue != null)
            {
                INotifyCollectionChanged oldIncc =
                    oldValue as INotifyCollectionChanged;
                if (oldIncc != null)
                {
                    oldIncc.CollectionChanged -= new NotifyCollectionChangedEventHandler(ItemsSource_CollectionChanged);
                }
            }

            if (newValue != null)
            {
                INotifyCollectionChanged newIncc =
                    newValue as INotifyCollectionChanged;
                if (newIncc != null)
                {
                    newIncc.CollectionChanged += new NotifyCollectionChangedEventHandler(ItemsSource_CollectionChanged);
                }
            }

            LoadTimeline();
        }

        /// <summary>
        /// Compares by reference, not Equals, so only the exact source instance is marked selected;
        /// a value with no match, including null, deselects every item.
        /// </summary>
        private void OnSelectedItemChanged(object oldValue, object newValue)
        {
            foreach (TimelineItemGroup timelineItemGroup in timelineItemGroups)
            {
                foreach (TimelineItem timelineItem in timelineItemGroup.TimelineItems)
                {
                    object timelineItemContent;
                    if (itemToContentMap.TryGetValue(timelineItem, out timelineItemContent) && timelineItemContent == newValue)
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
        /// Any change rebuilds the whole timeline rather than patching it, so item visuals and
        /// their selection state do not survive a rebuild.
        /// </summary>
        private void LoadTimeline()
        {
            if (!areControlPartsPresent)
            {
                return;
            }

            ClearTimelineItems();

            if (ItemsSource != null)
            {
                foreach (ITimelineEntry item in ItemsSource)
                {
                    if (IsInTimeline(item))
                    {
                        AddTimelineItem(item);
                    }
                }
            }

            // A rebuild always clears the selection, even when the previously selected entry is
            // still shown.
            SelectedItem = null;
        }

        /// <summary>
        /// Compares calendar days only and includes both ends: an entry from day 3 at 22:00 to day
        /// 5 at 01:00 appears when SelectedDate is day 3, 4 or 5, but not day 6. Null entries are
        /// skipped.
        /// </summary>
        private bool IsInTimeline(ITimelineEntry item)
        {
            return
                (item != null) &&
                (item.TimelineStartDateTime.Date <= SelectedDate.Date) &&
                (item.TimelineEndDateTime.Date >= SelectedDate.Date);
        }

        private void AddTimelineItem(ITimelineEntry item)
        {
            if (!areControlPartsPresent)
            {
                return;
            }

            // An entry that is already a TimelineItem is shown as itself and maps to itself; the
            // same TimelineItem instance appearing twice in the source makes the dictionary Add
            // throw ArgumentException.
            TimelineItem timelineItem = item as TimelineItem;
            if (timelineItem == null)
            {
                // Generated items are always new instances, so their map keys never collide.
                timelineItem = GenerateTimelineItem(item);
                // Map timeline item to its item source content.
                itemToContentMap.Add(timelineItem, item);
                // Register for event notifications.
                timelineItem.IsSelectedChanged += new EventHandler(TimelineItem_IsSelectedChanged);
            }
            else
            {
                // Map timeline item to its item source content.
                itemToContentMap.Add(timelineItem, timelineItem);
                timelineItem.IsSelectedChanged += new EventHandler(TimelineItem_IsSelectedChanged);
            }

            AddTimeline(timelineItem, item);
        }

        /// <summary>
        /// Finds an existing group by ordinal string equality of the id. A null id always reports
        /// no group, so AddTimeline creates a separate group for each such entry.
        /// </summary>
        private bool TryGetTimelineGroup(ITimelineEntry item, out TimelineItemGroup timelineItemGroup)
        {
            if (item.TimelineGroupId == null)
            {
                timelineItemGroup = null;
                return false;
            }

            timelineItemGroup = null;
            foreach (TimelineItemGroup timelineItemGroupEntry in timelineItemGroups)
            {
                if (timelineItemGroupEntry.GroupId == item.TimelineGroupId)
                {
                    timelineItemGroup = timelineItemGroupEntry;
                }
            }
            return (timelineItemGroup != null);
        }

        private void AddTimeline(TimelineItem timelineItem, ITimelineEntry item)
        {
            if (!areControlPartsPresent)
            {
                return;
            }

            TimelineItemGroup timelineItemGroup;
            // A new group is appended to the item panel and its header to the header panel in the
            // same step, which keeps rows and headers at matching positions.
            if (!TryGetTimelineGroup(item, out timelineItemGroup))
            {
                timelineItemGroup = new TimelineItemGroup()
                {
                    GroupId = item.TimelineGroupId,
                    DisplayDate = SelectedDate
                };
                timelineItemGroups.Add(timelineItemGroup);

                timelinePanel.Children.Add(timelineItemGroup);

                TimelineItemGroupHeader timelineItemGroupHeader = GenerateTimelineItemGroupHeader(timelineItemGroup);
                timelineHeaderPanel.Children.Add(timelineItemGroupHeader);
            }

            timelineItemGroup.TimelineItems.Add(timelineItem);
        }

        /// <summary>
        /// Unhooks every item's selection handler before the items are dropped, so old items cannot
        /// later change SelectedItem; removal works because a new delegate for the same method and
        /// target compares equal.
        /// </summary>
        private void ClearTimelineItems()
        {
            if (!areControlPartsPresent)
            {
                return;
            }

            foreach (TimelineItemGroup timelineItemGroup in timelineItemGroups)
            {
                foreach (TimelineItem timelineItem in timelineItemGroup.TimelineItems)
                {
                    // Unregister event notifications.
                    timelineItem.IsSelectedChanged -= new EventHandler(TimelineItem_IsSelectedChanged);
                }
                timelineItemGroup.TimelineItems.Clear();
            }

            timelineHeaderPanel.Children.Clear();

            timelinePanel.Children.Clear();

            timelineItemGroups.Clear();

            itemToContentMap.Clear();
        }

        /// <summary>
        /// Any kind of change, including a single add or remove, rebuilds the whole timeline and
        /// clears the selection.
        /// </summary>
        private void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            LoadTimeline();
        }

        /// <summary>
        /// Only reacts when an item becomes selected; an item being deselected leaves SelectedItem
        /// unchanged.
        /// </summary>
        private void TimelineItem_IsSelectedChanged(object sender, EventArgs e)
        {
            TimelineItem timelineItem = sender as TimelineItem;
            if (timelineItem != null)
            {
                if (timelineItem.IsSelected)
                {
                    // Update control visuals: IsSelected for other items is false.
                    foreach (TimelineItemGroup timelineItemGroup in timelineItemGroups)
                    {
                        foreach (TimelineItem timelineItemEntry in timelineItemGroup.TimelineItems)
                        {
                            if (timelineItemEntry != sender)
                            {
                                // Deselecting the others may raise their IsSelectedChanged again,
                                // but this handler ignores deselection, so the loop does not
                                // recurse.
                                timelineItemEntry.IsSelected = false;
                            }
                        }
                    }

                    // Update control selection: SelectedItem.
                    object timelineItemContent;
                    if (itemToContentMap.TryGetValue(timelineItem, out timelineItemContent))
                    {
                        // Setting SelectedItem runs OnSelectedItemChanged, which marks this item
                        // selected and the others not, agreeing with what the loop above has
                        // already done.
                        SelectedItem = timelineItemContent;
                    }
                    else
                    {
                        SelectedItem = null;
                    }
                }
            }
        }
    }
}
