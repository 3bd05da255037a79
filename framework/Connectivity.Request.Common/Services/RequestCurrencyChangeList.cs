/*
 * Collects the objects a request added, updated and removed in three separate lists, each object
 * wrapped in its own context type. The lists start empty and have no setters, so callers fill them
 * through the getters. The event args class carries one such list to the handlers of the change
 * event.
 */
using System;
using System.Collections.Generic;

namespace Connectivity.Request.Common.Services
{
    /// <summary> What requests added, updated and removed on the server, as the views are told of it. </summary>
    public class RequestCurrencyChangeList
    {
        public class AddContext
        {
            public AddContext(object obj)
            {
                Object = obj;
            }

            /// <summary>
            /// Untyped, so a handler has to cast it to the entity it expects.
            /// </summary>
            public object Object { get; private set; }
        }

        public class UpdateContext
        {
            public UpdateContext(object obj)
            {
                Object = obj;
            }

            public object Object { get; private set; }
        }

        public class RemoveContext
        {
            public RemoveContext(object obj)
            {
                Object = obj;
            }

            public object Object { get; private set; }
        }

        public List<AddContext> Additions { get; } = new List<AddContext>();

        public List<UpdateContext> Updates { get; } = new List<UpdateContext>();

        public List<RemoveContext> Removals { get; } = new List<RemoveContext>();
    }

    public class RequestCurrencyChangeListEventArgs : EventArgs
    {
        public RequestCurrencyChangeListEventArgs(RequestCurrencyChangeList changeList)
        {
            RequestCurrencyChangeList = changeList;
        }

        public RequestCurrencyChangeList RequestCurrencyChangeList { get; private set; }
    }
}
