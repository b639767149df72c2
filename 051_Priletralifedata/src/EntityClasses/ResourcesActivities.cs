/*
 * Holds one scheduled activity record for a resource as a serializable entity. The record covers
 * start and end times with separate time zone ids, recurrence and occurrence data, reminder
 * settings, and descriptive text. Each stored member is a plain auto-property marked [DataMember],
 * so the data contract and the key-marked ID decide what is exchanged. The one piece of logic is a
 * computed wrapper that shows the stored reminder interval, a count of seconds, as a TimeSpan.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;



namespace Priletra.life.data.EntityClasses
{
    /// <summary>
    /// IsReference = true makes the data contract serializer keep object identity, so an instance
    /// reached twice in a graph is written once and referenced after that.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class ResourcesActivities : CommonEntityBase
    {
        public ResourcesActivities()
        {
        }

        /// <summary>
        /// String key that nothing here generates, so callers must assign it before storing.
        /// </summary>
        [DataMember]
        [System.ComponentModel.DataAnnotations.Key]
        public string ID { get; set; }
        [DataMember]
        public System.Nullable<System.DateTime> Start { get; set; }
        [DataMember]
        public System.Nullable<System.DateTime> End { get; set; }
        [DataMember]
        public string OwningResourceId { get; set; }
        [DataMember]
        public string StartTimeZoneId { get; set; }
        [DataMember]
        public string EndTimeZoneId { get; set; }
        [DataMember]
        public string OwningCalendarId { get; set; }
        [DataMember]
        public System.Nullable<bool> IsTimeZoneNeutral { get; set; }
        [DataMember]
        public string Recurrence { get; set; }
        [DataMember]
        public System.Nullable<System.DateTime> MaxOccurrenceDateTime { get; set; }
        [DataMember]
        public string RootActivityId { get; set; }
        [DataMember]
        public System.Nullable<System.DateTime> OriginalOccurrenceStart { get; set; }
        [DataMember]
        public System.Nullable<System.DateTime> OriginalOccurrenceEnd { get; set; }
        [DataMember]
        public System.Nullable<bool> IsOccurrenceDeleted { get; set; }
        [DataMember]
        public System.Nullable<long> VariantProperties { get; set; }
        [DataMember]
        public System.Nullable<int> RecurrenceVersion { get; set; }
        [DataMember]
        public System.Nullable<bool> ReminderEnabled { get; set; }
        [DataMember]
        public System.Nullable<System.TimeSpan> ReminderInterval2 { get; set; }
        [DataMember]
        public string Reminder { get; set; }
        [DataMember]
        public string Subject { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public System.Nullable<bool> IsVisible { get; set; }
        [DataMember]
        public System.Nullable<bool> IsLocked { get; set; }
        [DataMember]
        public System.Nullable<System.DateTime> LastModifiedTime { get; set; }
        [DataMember]
        public System.Nullable<int> PercentComplete { get; set; }
        [DataMember]
        public string Categories { get; set; }
        /// <summary>
        /// Whole seconds, and ReminderIntervalTimeSpan reads and writes this same value.
        /// </summary>
        [DataMember]
        public System.Nullable<long> ReminderInterval { get; set; }

        /// <summary>
        /// Unmapped and lacking [DataMember], so it is neither stored nor serialized; it only
        /// converts ReminderInterval.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public System.Nullable<System.TimeSpan> ReminderIntervalTimeSpan
        {
            // Example: 900 stored seconds give a 15-minute span, and null stays null.
            get => ReminderInterval.HasValue
                ? TimeSpan.FromSeconds(ReminderInterval.Value)
                : null;
            set
            {
                // The cast truncates toward zero, so a span of 90.7 seconds is saved as 90 and
                // reads back as 90 seconds.
                if (value.HasValue)
                    ReminderInterval = (long)value.Value.TotalSeconds;
                else
                    ReminderInterval = null;
            }
        }
    }

}
