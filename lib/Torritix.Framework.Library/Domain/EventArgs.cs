/*
 * Carries one value of any type as an event's payload.
 */
using System;

namespace Torritix.Framework.Library.Domain
{
    public class EventArgs<T> : EventArgs
    {
        public T Data { get; set; }
    }
}
