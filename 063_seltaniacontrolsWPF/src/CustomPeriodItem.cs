/*
 * Holds a named, grouped date range as WPF dependency properties, so each value can be bound,
 * styled or animated. The class only stores values and runs no logic when they change.
 */
using System;
using System.Windows;

namespace seltania.controlsWPF
{
    /// <summary>
    /// As a DependencyObject it belongs to the thread that created it, so its properties must be
    /// read and written from that thread, usually the UI thread.
    /// </summary>
    public class CustomPeriodItem : DependencyObject
    {
        /// <summary>
        /// Name and GroupName default to null, not an empty string.
        /// </summary>
        public static readonly DependencyProperty NameProperty =
            DependencyProperty.Register("Name", typeof(string), typeof(CustomPeriodItem), new PropertyMetadata(null));

        public string Name
        {
            get
            {
                return (string)GetValue(CustomPeriodItem.NameProperty);
            }
            set
            {
                SetValue(CustomPeriodItem.NameProperty, value);
            }
        }

        public static readonly DependencyProperty GroupNameProperty =
            DependencyProperty.Register("GroupName", typeof(string), typeof(CustomPeriodItem), new PropertyMetadata(null));
        public string GroupName
        {
            get
            {
                return (string)GetValue(CustomPeriodItem.GroupNameProperty);
            }
            set
            {
                SetValue(CustomPeriodItem.GroupNameProperty, value);
            }
        }

        /// <summary>
        /// With no value set, StartDate and EndDate read back as default(DateTime), which is
        /// DateTime.MinValue, so an unset date can't be told apart from that value.
        /// </summary>
        public static readonly DependencyProperty StartDateProperty =
            DependencyProperty.Register("StartDate", typeof(DateTime), typeof(CustomPeriodItem), new PropertyMetadata(default(DateTime)));

        public DateTime StartDate
        {
            get
            {
                return (DateTime)GetValue(CustomPeriodItem.StartDateProperty);
            }
            set
            {
                SetValue(CustomPeriodItem.StartDateProperty, value);
            }
        }

        public static readonly DependencyProperty EndDateProperty =
            DependencyProperty.Register("EndDate", typeof(DateTime), typeof(CustomPeriodItem), new PropertyMetadata(default(DateTime)));
        public DateTime EndDate
        {
            get
            {
                return (DateTime)GetValue(CustomPeriodItem.EndDateProperty);
            }
            set
            {
                SetValue(CustomPeriodItem.EndDateProperty, value);
            }
        }

        /// <summary>
        /// Registered with no change callback, so setting it only updates the stored flag and any
        /// bindings. It defaults to false.
        /// </summary>
        public static readonly DependencyProperty IsTimeSpanVisibleProperty =
            DependencyProperty.Register("IsTimeSpanVisible", typeof(bool), typeof(CustomPeriodItem), new PropertyMetadata(false));

        public bool IsTimeSpanVisible
        {
            get
            {
                return (bool)GetValue(IsTimeSpanVisibleProperty);
            }
            set
            {
                SetValue(IsTimeSpanVisibleProperty, value);
            }
        }
    }
}
