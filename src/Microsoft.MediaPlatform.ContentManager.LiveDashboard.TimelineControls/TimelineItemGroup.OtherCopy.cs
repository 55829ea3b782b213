/*
 * Lays out a group of timeline items horizontally across one day on a canvas taken from the
 * control template. Each item's position and width come from its start and end times relative to
 * DisplayDate. Items reach the canvas in three ways: a full reload when the template is applied or
 * the collection is replaced, incremental adds and removes as the collection changes, and a
 * reposition of every item when DisplayDate changes. The control's arranged height follows its
 * tallest item.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashboard.TimelineControls
{
    /// <summary>
    /// The template must supply a Canvas with this name; without it, loading, arranging and
    /// collection updates all return early.
    /// </summary>
    [TemplatePart(Name = CanvasPartName, Type = typeof(Canvas))]
    public class TimelineItemGroup : Control
    {
        public static readonly DependencyProperty GroupIdProperty = DependencyProperty.Register("GroupId", typeof(string), typeof(TimelineItemGroup), null);
        /// <summary>
        /// Replacing the collection moves the CollectionChanged handler from the old collection to
        /// the new one, then reloads the canvas.
        /// </summary>
        public static readonly DependencyProperty TimelineItemsProperty = DependencyProperty.Register("TimelineItems", typeof(ObservableCollection<TimelineItem>), typeof(TimelineItemGroup), new PropertyMetadata(null, (d, e) => ((TimelineItemGroup)d).OnTimelineItemsChanged((ObservableCollection<TimelineItem>)e.OldValue, (ObservableCollection<TimelineItem>)e.NewValue)));
        /// <summary>
        /// The default is the current date at the time this static field is initialised, not when
        /// each control is created.
        /// </summary>
        public static readonly DependencyProperty DisplayDateProperty = DependencyProperty.Register("DisplayDate", typeof(DateTime), typeof(TimelineItemGroup), new PropertyMetadata(DateTime.Now.Date, (d, e) => ((TimelineItemGroup)d).OnDisplayDateChanged((DateTime)e.OldValue, (DateTime)e.NewValue)));

        private const string CanvasPartName = "PART_Canvas";

        private Canvas canvas;
        /// <summary>
        /// Set in OnApplyTemplate, and checked by every method that touches the canvas.
        /// </summary>
        private bool areControlPartsPresent;

        public TimelineItemGroup()
        {
            DefaultStyleKey = typeof(TimelineItemGroup);

            // Assigning the collection here runs OnTimelineItemsChanged, which subscribes to it;
            // its LoadTimeline call returns at once because no template has been applied yet.
            TimelineItems = new ObservableCollection<TimelineItem>();
        }

        public string GroupId
        {
            get
            {
                return (string)GetValue(GroupIdProperty);
            }
            set
            {
                SetValue(GroupIdProperty, value);
            }
        }

        [Browsable(false)]
        public ObservableCollection<TimelineItem> TimelineItems
        {
            get
            {
                return (ObservableCollection<TimelineItem>)GetValue(TimelineItemsProperty);
            }
            private set
            {
                SetValue(TimelineItemsProperty, value);
            }
        }
        
        [Browsable(false)]
        public DateTime DisplayDate
        {
            get
            {
                return (DateTime)GetValue(DisplayDateProperty);
            }
            set
            {
                SetValue(DisplayDateProperty, value);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            canvas = GetTemplateChild(CanvasPartName) as Canvas;
            areControlPartsPresent = canvas != null;

            // Items added before the template existed are put on the canvas here.
            LoadTimeline();
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var size = base.ArrangeOverride(finalSize);

            ArrangeTimeline();
            // The height of the tallest item, or 0 when there are none; the returned size uses
            // this height rather than the base height.
            canvas.Height = TimelineItems.Count > 0 ? TimelineItems.Max(x => x.ActualHeight) : 0;

            return new Size(size.Width, canvas.Height);
        }

        private void OnDisplayDateChanged(DateTime oldValue, DateTime newValue)
        {
            // Only positions change, so children are kept and each item is re-placed.
            ArrangeTimeline();
        }

        private void OnTimelineItemsChanged(ObservableCollection<TimelineItem> oldValue, ObservableCollection<TimelineItem> newValue)
        {
            if (oldValue != null)
            {
                oldValue.CollectionChanged -= TimelineItems_CollectionChanged;
            }
            if (newValue != null)
            {
                newValue.CollectionChanged += TimelineItems_CollectionChanged;
            }

            LoadTimeline();
        }
        
        private void LoadTimeline()
        {
            if (!areControlPartsPresent)
            {
                return;
            }

            // Clearing first stops an item from being added to the canvas twice.
            canvas.Children.Clear();

            foreach (var item in TimelineItems)
            {
                canvas.Children.Add(item);
            }

            // Schedules ArrangeOverride, which positions the items and sets the canvas height.
            InvalidateArrange();
        }

        private void ArrangeTimeline()
        {
            if (!areControlPartsPresent)
            {
                return;
            }

            foreach (var item in TimelineItems)
            {
                ArrangeTimelineItem(item);
            }
        }

        /// <summary>
        /// Splits the canvas width into 24 hour slots. For example, a 480-wide canvas gives 20 per
        /// hour; a start of 9:30 gives left = 180 + 10 = 190, and an end of 11:15 on the same day
        /// gives width 220 + 5 - 190 = 35.
        /// </summary>
        private void ArrangeTimelineItem(TimelineItem timelineItem)
        {
            if (!areControlPartsPresent)
            {
                return;
            }

            var hourWidth = canvas.ActualWidth / 24;

            var left = 0.0;
            // A start on any other date leaves the item at the left edge.
            if (timelineItem.StartDateTime.Date == DisplayDate.Date)
            {
                left = (hourWidth * timelineItem.StartDateTime.Hour) + (hourWidth * (timelineItem.StartDateTime.Minute / 60.0));
            }
            timelineItem.Margin = new Thickness(left, 0, 0, 0);
            
            var itemWidth = 0.0;
            if (timelineItem.EndDateTime.Date == DisplayDate.Date)
            {
                var duration = timelineItem.EndDateTime - timelineItem.StartDateTime;
                if (duration > TimeSpan.Zero)
                {
                    // Seconds are ignored; a zero or negative duration leaves the width at 0.
                    itemWidth = (hourWidth * timelineItem.EndDateTime.Hour) + (hourWidth * (timelineItem.EndDateTime.Minute / 60.0)) - left;
                }
            }
            else
            {
                // An end on another date stretches the item to the right edge, so 480 - 190 = 290
                // in the example.
                itemWidth = canvas.ActualWidth - left;
            }
            // The width never drops below 1, so every item stays visible.
            timelineItem.Width = Math.Max(1, itemWidth);
        }

        private void TimelineItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!areControlPartsPresent)
            {
                return;
            }

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                    // Replace supplies both old and new items, Add only new ones and Remove only
                    // old ones, so one branch covers all three.
                    if (e.OldItems != null)
                    {
                        foreach (TimelineItem item in e.OldItems)
                        {
                            canvas.Children.Remove(item);
                        }
                    }
                    if (e.NewItems != null)
                    {
                        foreach (TimelineItem item in e.NewItems)
                        {
                            canvas.Children.Add(item);
                            ArrangeTimelineItem(item);
                        }
                    }
                    // Recomputes the canvas height, since added or removed items can change the
                    // tallest item.
                    InvalidateArrange();
                    break;

                case NotifyCollectionChangedAction.Reset:
                    // A reset gives no item lists, so the canvas is rebuilt from the whole
                    // collection.
                    LoadTimeline();
                    break;
            }
        }
    }
}
