/*
 * Pairs a payload of type T with a GenericMessageTypes value and an optional callback that takes a
 * T, so a receiver can answer with a value of the payload's type. The non-generic GenericMessage
 * fixes T to object.
 */
using System;
using Raldero.Types.Enums;

namespace Priletra.common
{
    public class GenericMessage<T>
    {
        public delegate void CallbackDelegate(T Parameter);

        /// <summary>
        /// CallbackAction may stay null, so receivers must check it before invoking.
        /// </summary>
        public GenericMessage(T Content, GenericMessageTypes Type, CallbackDelegate CallbackAction = null)
        {
            this.Content = Content;
            this.Type = Type;
            this.CallbackAction = CallbackAction;
        }

        public GenericMessageTypes Type { get; set; }
        public T Content { get; set; }
        public CallbackDelegate CallbackAction { get; set; }
    }

    public class GenericMessage : GenericMessage<object>
    {
        public GenericMessage(object Content, GenericMessageTypes Type, CallbackDelegate CallbackAction = null)
            :base(Content, Type, CallbackAction)
        {
        }
    }
}
