/*
 * A message for scheduler listeners that holds an action and, depending on the constructor, a
 * callback, a resource or an appointment. Each constructor sets only its own payload, so the other
 * payloads stay null.
 */
using Priletra.life.Scheduler;
using System;

namespace Priletra.life
{
    public class SchedulerMessage
    {
        public SchedulerMessage(SchedulerMessageAction Action, Action callback = null)
        {
            this.Action = Action;
            this.Callback = callback;
        }

        public SchedulerMessage(SchedulerMessageAction Action, ResourceModel Resource)
        {
            this.Action = Action;
            this.Resource = Resource;
        }
        public SchedulerMessage(SchedulerMessageAction Action, AppointmentModel Appointment)
        {
            this.Action = Action;
            this.Appointment = Appointment;
        }

        /// <summary>
        /// Private setters keep a message unchanged after it is built.
        /// </summary>
        public SchedulerMessageAction Action { get; private set; }
        public ResourceModel Resource { get; private set; }
        public AppointmentModel Appointment { get; private set; }
        public Action Callback { get; private set; }
    }
}
