#pragma warning disable 1591

namespace Interop.ECompositeViewer
{
    using System;
    
    
    /// <summary>
    ///The _IAdViewerEvents event sink wrapper implementation to expose typed events.
    ///</summary>
    internal sealed partial class IAdViewerEvents_EventProvider : global::Interop.ECompositeViewer.IAdViewerEvents_Event, System.IDisposable
    {
        /// <summary>
        ///Advise to connection point to obtain notifications
        ///</summary>
        private void Init()
        {
            // Starts null only so the out argument has a defined value. If FindConnectionPoint
            // throws, neither field below is assigned, m_ConnectionPoint stays null, and the next
            // add_ call runs Init again.
            global::System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            // Identifies the outgoing interface whose connection point is requested. Every handler
            // of every event in this class is advised through the single connection point found
            // for this identifier.
            global::System.Guid tmpEventSinkInstanceGuid = new global::System.Guid("{A7D421C8-FC4D-488F-AA61-4FEC541A57B8}");
            // Asks the source object cast in the constructor for its connection point. The Guid
            // goes by ref because the interop signature of FindConnectionPoint declares the
            // parameter that way.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmpEventSinkInstanceGuid, out connectionPoint);
            // Caches the connection point. Every add_ method tests this field for null to decide
            // whether Init must run, so a non-null value means setup has already happened.
            this.m_ConnectionPoint = ((global::System.Runtime.InteropServices.ComTypes.IConnectionPoint)(connectionPoint));
            // A new empty list replaces whatever list the field held. The list keeps each advised
            // helper reachable, and with it the cookie that a remove_ call needs to unadvise that
            // helper.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        ///Add an 'OnSelectObjectEx' event sink.
        ///</summary>
        public void add_OnSelectObjectEx(IAdViewerEvents_OnSelectObjectExEventHandler eventSink)
        {
            // Locks on the provider instance itself, so add_ and remove_ calls on one provider run
            // one at a time and Init cannot run twice at once. Any other code that locks this same
            // object also contends with these methods.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // The connection point is looked up lazily. A provider that never gets a handler
                // never calls FindConnectionPoint, and after the last handler is removed this
                // field is null again, so the lookup repeats on the next add.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                // Every subscription gets its own helper and therefore its own COM advisement.
                // Adding the same delegate twice advises twice, and it must then be removed twice
                // before both sinks are gone.
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // Advise registers the helper as a sink with the COM source and returns a cookie.
                // If Advise throws, the helper is never stored in the list, and the finally block
                // still releases the lock.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                // The cookie is the only key that Unadvise accepts, so it is kept on the helper
                // that remove_OnSelectObjectEx later finds by delegate.
                eventSinkHelper.m_dwCookie = cookie;
                // Only this one delegate field is assigned on the new helper.
                // remove_OnSelectObjectEx relies on this to tell its own helpers apart from
                // helpers of other events in the shared list.
                eventSinkHelper.m_OnSelectObjectExDelegate = eventSink;
                // Storing the helper in the list is what makes it findable when the handler is
                // removed; a helper that never reaches the list can never be unadvised by this
                // class.
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                // Exit is in finally so that an exception from Init or Advise does not leave the
                // provider locked for every later add_ or remove_ call.
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnSelectObjectEx' event sink.
        ///</summary>
        public void remove_OnSelectObjectEx(IAdViewerEvents_OnSelectObjectExEventHandler eventSink)
        {
            // Takes the same lock as the add_ methods, so a removal never sees a helper that is
            // half set up or a list that Init is replacing.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // A null list, such as the one left after the last handler was removed, means
                // nothing can match, so the call quietly does nothing instead of throwing.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    // Count is read once. Looping on this snapshot works only because the loop
                    // breaks right after the single RemoveAt below.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The null test skips helpers made for other events, whose
                        // OnSelectObjectEx field is left unassigned. Delegate Equals compares
                        // target and method, so a new delegate for the same method on the same
                        // object matches the one stored by add_.
                        if (((eventSinkHelper.m_OnSelectObjectExDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnSelectObjectExDelegate.Equals(eventSink)))))
                        {
                            // Removes the entry from the list, then unadvises with the cookie
                            // stored at add time. Only the first matching helper is touched, so if
                            // the same handler was added twice, one remove_ leaves one advisement
                            // in place.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // count is the size before RemoveAt, so 1 means the list is now empty.
                            // With three helpers and a match, count is 3 and nothing is released;
                            // when the last remaining helper matches, count is 1 and the whole
                            // connection is torn down.
                            if ((count == 1))
                            {
                                // Releases this wrapper's reference to the connection point.
                                // Nulling both fields afterwards sends the next add_ of any event
                                // back through Init.
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            // Stops after the first match. Continuing with the stale count after
                            // RemoveAt shifted the later entries down could index past the end of
                            // the shortened list.
                            break;
                        }
                    }
                }
            }
            finally
            {
                // Released in finally so that an exception from Unadvise or ReleaseComObject still
                // frees the provider for other threads.
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnInternalEventGroup' event sink.
        ///</summary>
        public void add_OnInternalEventGroup(IAdViewerEvents_OnInternalEventGroupEventHandler eventSink)
        {
            // Uses the same provider-wide lock as every other accessor, so a subscription here
            // cannot interleave with a removal for another event that might be releasing the
            // shared connection point.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // The first handler of any event triggers Init. A handler added here after
                // handlers exist for other events reuses their connection point and their list.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // Each call makes a separate advisement on the shared connection point, so the COM
                // source holds one sink for each subscribed delegate rather than one for the whole
                // provider.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // The delegate is assigned after Advise returns, together with the cookie, and the
                // helper is put in the list only after both are set.
                eventSinkHelper.m_OnInternalEventGroupDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                // Exit always pairs with the Enter above, whether the body completed or threw.
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnInternalEventGroup' event sink.
        ///</summary>
        public void remove_OnInternalEventGroup(IAdViewerEvents_OnInternalEventGroupEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Covers a remove_ call made while no handler of any event is advised; there is
                // then no list to search and no connection point to unadvise from.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    // The snapshot includes helpers of every event, not only OnInternalEventGroup,
                    // because all events share this one list.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Matches on this event's field only. Helpers made for other events are
                        // passed over because this field is left unassigned on them.
                        if (((eventSinkHelper.m_OnInternalEventGroupDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnInternalEventGroupDelegate.Equals(eventSink)))))
                        {
                            // The helper leaves the list before Unadvise is called, so from this
                            // point no later remove_ call can find it by delegate.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // The connection point is released only when the removed helper was
                            // the only entry across all events; otherwise handlers of other events
                            // keep it alive.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            // Only one helper is removed per call, matching one add_ per call.
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnBeginDraw' event sink.
        ///</summary>
        public void add_OnBeginDraw(IAdViewerEvents_OnBeginDrawEventHandler eventSink)
        {
            // Serializes with every other add_ and remove_ on this provider, including removals
            // for other events that may null the fields read below.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // First add_OnBeginDraw on a provider with no handlers finds m_ConnectionPoint
                // null, runs Init, advises the helper and leaves a list of one. A second
                // add_OnBeginDraw skips Init and leaves a list of two.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                // Set to 0 only to satisfy the out argument; the value that matters is the one
                // Advise writes back.
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // Only the OnBeginDraw field is set, so this helper can be found only by
                // remove_OnBeginDraw.
                eventSinkHelper.m_OnBeginDrawDelegate = eventSink;
                // The list now holds this helper alongside helpers of any other event, in the
                // order they were added.
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnBeginDraw' event sink.
        ///</summary>
        public void remove_OnBeginDraw(IAdViewerEvents_OnBeginDrawEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // No list means no handlers at all, so there is nothing to unadvise.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    // A list shared by all events may be non-empty and still hold no OnBeginDraw
                    // helper, in which case the loop runs to the end without a match.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // For a multicast delegate, Equals compares the whole invocation list, so
                        // passing a combined A+B delegate matches only a helper that stored
                        // exactly that combination, not one that stored A alone.
                        if (((eventSinkHelper.m_OnBeginDrawDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnBeginDrawDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise takes the cookie of this particular helper, so the other
                            // sinks on the same connection point keep receiving calls.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // With a list of two where OnBeginDraw matches, count is 2 and the
                            // connection point survives for the remaining helper.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            // After a match the loop ends even if more equal helpers follow; each
                            // needs its own remove_ call.
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnEndDraw' event sink.
        ///</summary>
        public void add_OnEndDraw(IAdViewerEvents_OnEndDrawEventHandler eventSink)
        {
            // The whole subscription, including any first-time Init, happens under the provider
            // lock.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Until some handler is added, the provider holds only the container from the
                // constructor and makes no COM calls at all.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // If Init ran and Advise then throws, the connection point stays cached with an
                // empty list, and the next add_ skips Init and reuses them.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // Subscribing both OnBeginDraw and OnEndDraw takes two helpers, one per event,
                // each with its own cookie.
                eventSinkHelper.m_OnEndDrawDelegate = eventSink;
                // Being in the list keeps the helper reachable from the provider for as long as it
                // is advised.
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnEndDraw' event sink.
        ///</summary>
        public void remove_OnEndDraw(IAdViewerEvents_OnEndDrawEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Removing a handler that was never added, or was already removed, walks the list,
                // finds no match and returns without any COM call.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Separately written lambda expressions produce unequal delegates, so to
                        // remove a lambda handler the caller must pass the same delegate instance
                        // given to add_, for example one kept in a variable.
                        if (((eventSinkHelper.m_OnEndDrawDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnEndDrawDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // The cookie written by Advise for exactly this helper is what
                            // identifies the sink to the COM source.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Reaching this branch also means every other event has no handler
                            // left, since the list holds helpers of all events together.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                // After this, a remove_ for any event returns at the null check
                                // until a new add_ recreates the list.
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnMouseMove' event sink.
        ///</summary>
        public void add_OnMouseMove(IAdViewerEvents_OnMouseMoveEventHandler eventSink)
        {
            // The lock is taken before the null test below, so two threads cannot both see null
            // and both run Init.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Init replaces the list; running it while helpers are still listed would drop
                // them, which the null test on m_ConnectionPoint avoids since that field is
                // cleared only when the list is emptied.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                // The helper object is what the COM source receives as the sink; the provider does
                // not advise itself.
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                // The cookie is stored on the helper rather than returned, so callers never handle
                // cookies and identify a subscription only by its delegate.
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnMouseMoveDelegate = eventSink;
                // The list entry ties the helper's lifetime to the subscription rather than to the
                // caller who added the handler.
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnMouseMove' event sink.
        ///</summary>
        public void remove_OnMouseMove(IAdViewerEvents_OnMouseMoveEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Both fields are cleared together, so a null list here goes with a null
                // connection point and the Unadvise below is never reached without one.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    // For a list of three helpers, count is 3 and indices 0, 1 and 2 are checked
                    // in order until the first helper whose OnMouseMove delegate equals the
                    // argument.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // A null argument never matches, because Equals on a stored delegate
                        // returns false for null, so remove_OnMouseMove(null) changes nothing.
                        if (((eventSinkHelper.m_OnMouseMoveDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnMouseMoveDelegate.Equals(eventSink)))))
                        {
                            // RemoveAt shifts later helpers down by one, which is one more reason
                            // the loop must not continue with the same index and count.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Only the removal that empties the list releases the connection
                            // point; earlier removals leave it cached for the remaining helpers.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnLButtonDown' event sink.
        ///</summary>
        public void add_OnLButtonDown(IAdViewerEvents_OnLButtonDownEventHandler eventSink)
        {
            // Left-button-down subscriptions use the same lock as the rest, so list updates from
            // several threads stay consistent.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Whether Init runs depends only on the shared connection point, not on whether
                // this event already has handlers.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // A failed Advise leaves nothing in the list for this handler, so there is nothing
                // to remove later for that attempt.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // The handler is kept as a single delegate on its own helper rather than combined
                // with earlier handlers of the same event.
                eventSinkHelper.m_OnLButtonDownDelegate = eventSink;
                // With handlers A then B added, the list reads [A-helper, B-helper] and each has
                // its own cookie.
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnLButtonDown' event sink.
        ///</summary>
        public void remove_OnLButtonDown(IAdViewerEvents_OnLButtonDownEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Returns at once when there is no list, leaving the connection point, which is
                // then also null, untouched.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Handlers are found by delegate equality, not by reference to the helper,
                        // so the caller needs only the delegate used with add_.
                        if (((eventSinkHelper.m_OnLButtonDownDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnLButtonDownDelegate.Equals(eventSink)))))
                        {
                            // With handlers added in the order A, B, A, the list holds three
                            // helpers and removing A takes out the one at index 0, leaving B and
                            // the later A.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise ends that one sink on the source; the helpers still listed
                            // keep their advisements.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if ((count == 1))
                            {
                                // The connection point's wrapper is released only here, in the
                                // last removal, and not per handler.
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnLButtonUp' event sink.
        ///</summary>
        public void add_OnLButtonUp(IAdViewerEvents_OnLButtonUpEventHandler eventSink)
        {
            // Monitor is reentrant, so a thread already holding this lock can call add_ again
            // without deadlock.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // A provider whose handlers were all removed behaves like a new one: this test
                // sees null and Init finds the connection point again.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // Each advisement has its own cookie, so removing one left-button-up handler never
                // disturbs another.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // The event-specific field written here is the same one remove_OnLButtonUp reads
                // when searching.
                eventSinkHelper.m_OnLButtonUpDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnLButtonUp' event sink.
        ///</summary>
        public void remove_OnLButtonUp(IAdViewerEvents_OnLButtonUpEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Also returns quietly for a provider that has not had any handler added since its
                // last full teardown.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Short-circuit evaluation keeps Equals from being called on an unassigned
                        // field of a helper that belongs to another event.
                        if (((eventSinkHelper.m_OnLButtonUpDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnLButtonUpDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Called after the helper is out of the list, using the cookie kept
                            // since add_.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // With count 1 the list is empty after RemoveAt, so there is no
                            // remaining sink that still needs the connection point.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                // Nulling the list together with the connection point keeps the
                                // rule that both are set or both are null after a completed
                                // removal.
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnLButtonDblClick' event sink.
        ///</summary>
        public void add_OnLButtonDblClick(IAdViewerEvents_OnLButtonDblClickEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // The connection point is shared by all events, so the first handler of any event
                // prepares it for this one as well.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // Advise is called once per handler, even when handlers for this event already
                // exist.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // A double-click handler here is independent of any single-click handler; each
                // event keeps its own helper.
                eventSinkHelper.m_OnLButtonDblClickDelegate = eventSink;
                // Adding here never removes an earlier entry, so duplicates accumulate in add
                // order.
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnLButtonDblClick' event sink.
        ///</summary>
        public void remove_OnLButtonDblClick(IAdViewerEvents_OnLButtonDblClickEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Does nothing when no list exists rather than creating one; only Init creates the
                // list.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The comparison uses this event's delegate field, so helpers of other
                        // events never satisfy it, even with the same target object.
                        if (((eventSinkHelper.m_OnLButtonDblClickDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnLButtonDblClickDelegate.Equals(eventSink)))))
                        {
                            // The list entry goes first, so the helper is no longer reachable from
                            // the provider once it is unadvised.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Worked case: with only a double-click handler advised, count is 1,
                            // the match empties the list, and the connection point is released.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            // The loop ends on the first match regardless of the branch above.
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnMButtonDown' event sink.
        ///</summary>
        public void add_OnMButtonDown(IAdViewerEvents_OnMButtonDownEventHandler eventSink)
        {
            // All state changes to the shared fields happen inside this lock.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Skips Init whenever a connection point is cached, even one left by an add_ whose
                // Advise failed.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // A new sink is advised on every call, so a single event source can be told about
                // many helpers from this one provider.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // Unrelated to helpers of other buttons; only this field is filled on this helper.
                eventSinkHelper.m_OnMButtonDownDelegate = eventSink;
                // The new helper goes to the end of the list, after any added earlier.
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnMButtonDown' event sink.
        ///</summary>
        public void remove_OnMButtonDown(IAdViewerEvents_OnMButtonDownEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // With no list there is nothing to look through, so the method leaves all state as
                // it is.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    // The count covers the helpers of all events currently advised through this
                    // provider.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Equality means the same method and the same target object, so a handler
                        // method on a different instance of the same class does not match.
                        if (((eventSinkHelper.m_OnMButtonDownDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnMButtonDownDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Stops the COM source from calling this helper by passing back the
                            // cookie Advise returned for it.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Any helper still listed for another event makes count larger than 1
                            // here and keeps the connection point alive.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnMButtonUp' event sink.
        ///</summary>
        public void add_OnMButtonUp(IAdViewerEvents_OnMButtonUpEventHandler eventSink)
        {
            // Each add under the lock either completes fully or, on an exception, leaves the list
            // without the new helper.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // The null test is the only trigger for Init, so the list and connection point are
                // set up once and reused.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // The out cookie is written by Advise; on success it identifies this helper's
                // advisement.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // This field ties the helper to the middle-button-up handler that
                // remove_OnMButtonUp will compare against.
                eventSinkHelper.m_OnMButtonUpDelegate = eventSink;
                // Order in the list matters only for removal, where the earliest equal helper is
                // removed first.
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnMButtonUp' event sink.
        ///</summary>
        public void remove_OnMButtonUp(IAdViewerEvents_OnMButtonUpEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Null also after a removal emptied and released everything; a new add_ is then
                // needed before anything can be removed.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // An unassigned field on this helper means it was created for another
                        // event, and the null test skips it.
                        if (((eventSinkHelper.m_OnMButtonUpDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnMButtonUpDelegate.Equals(eventSink)))))
                        {
                            // Only the matching index is removed; other entries keep their order.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // The helper's cookie, written at add time, is the only link back to
                            // its advisement.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // count here is the list size before RemoveAt, not after, which is why
                            // 1 rather than 0 marks the last helper.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnMButtonDblClick' event sink.
        ///</summary>
        public void add_OnMButtonDblClick(IAdViewerEvents_OnMButtonDblClickEventHandler eventSink)
        {
            // Holding the lock across Init and Advise means another thread cannot observe a
            // connection point without its list.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // When handlers already exist for any event, this add only advises one more helper
                // on the cached connection point.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // One COM advisement per handler call; ten add_ calls leave ten sinks registered
                // with the source.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // The handler is stored as given; no copying or combining with other delegates
                // takes place here.
                eventSinkHelper.m_OnMButtonDblClickDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnMButtonDblClick' event sink.
        ///</summary>
        public void remove_OnMButtonDblClick(IAdViewerEvents_OnMButtonDblClickEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // A null list is the normal state when no handler is advised, not an error.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Matches only when the stored delegate equals the argument, so a handler
                        // for another double-click event is never removed here.
                        if (((eventSinkHelper.m_OnMButtonDblClickDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnMButtonDblClickDelegate.Equals(eventSink)))))
                        {
                            // After RemoveAt the helper has no further reference from this
                            // provider.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // If another handler of any event remains, count is at least 2 and the
                            // shared connection point is kept.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            // Without this break, the next pass would read from a list one entry
                            // shorter than count.
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnRButtonDown' event sink.
        ///</summary>
        public void add_OnRButtonDown(IAdViewerEvents_OnRButtonDownEventHandler eventSink)
        {
            // Right-button subscriptions use the same serialized path as every other event.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Init only when nothing is cached; otherwise the existing connection point and
                // list are used as they are.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // Advise on the cached connection point; a failure here is not caught and reaches
                // the caller once the lock is released.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // The delegate given by the caller is kept on the helper until
                // remove_OnRButtonDown finds it.
                eventSinkHelper.m_OnRButtonDownDelegate = eventSink;
                // The list grows by one with each successful add, whatever the event.
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnRButtonDown' event sink.
        ///</summary>
        public void remove_OnRButtonDown(IAdViewerEvents_OnRButtonDownEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Skips the search when there is no list, which also keeps Unadvise from being
                // called on a null connection point.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The first helper in list order whose right-button-down delegate equals
                        // the argument is the one removed.
                        if (((eventSinkHelper.m_OnRButtonDownDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnRButtonDownDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise ends just the subscription that was found; any duplicate of
                            // the same handler stays advised.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // When the right-button-down handler was the provider's last handler,
                            // the connection point is released here.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnRButtonUp' event sink.
        ///</summary>
        public void add_OnRButtonUp(IAdViewerEvents_OnRButtonUpEventHandler eventSink)
        {
            // Enter happens before try, so the finally only runs once the lock is actually held.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // A first right-button-up handler on a provider with no other handlers runs Init
                // from here.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // Advise works on the connection point cached by Init, whichever event first
                // caused Init to run.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // Set on a new helper each time, so two right-button-up handlers never share a
                // helper.
                eventSinkHelper.m_OnRButtonUpDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnRButtonUp' event sink.
        ///</summary>
        public void remove_OnRButtonUp(IAdViewerEvents_OnRButtonUpEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Absence of a list means no helper of any event exists, so nothing happens.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The search relies on each helper having at most this one event's field
                        // set by this class.
                        if (((eventSinkHelper.m_OnRButtonUpDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnRButtonUpDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Uses the cookie of the helper just removed, not of any other entry.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Worked case: handlers for OnRButtonUp and OnKeyDown exist, count is
                            // 2 and removing the first leaves the connection point for the second.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            // Each call removes at most one helper.
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnRButtonDblClick' event sink.
        ///</summary>
        public void add_OnRButtonDblClick(IAdViewerEvents_OnRButtonDblClickEventHandler eventSink)
        {
            // The provider lock covers both the list and the connection point used below.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // This test and Init together make sure the connection point and list exist before
                // the helper is advised.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // The COM source gets a separate sink for this handler even if the same handler is
                // already advised for other events.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // Kept alongside the cookie so that the pair can later be found by delegate and
                // undone by cookie.
                eventSinkHelper.m_OnRButtonDblClickDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnRButtonDblClick' event sink.
        ///</summary>
        public void remove_OnRButtonDblClick(IAdViewerEvents_OnRButtonDblClickEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Removal needs the list created by an earlier add_; without one, the call is a
                // no-op.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Two delegates from the same method group on the same object compare
                        // equal, so removing with a newly created one works.
                        if (((eventSinkHelper.m_OnRButtonDblClickDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnRButtonDblClickDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise is done while still holding the lock, so no add_ can run
                            // between the list change and the COM call.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // A count of 1 here means this was the only subscription of any event
                            // on this provider.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnMouseWheel' event sink.
        ///</summary>
        public void add_OnMouseWheel(IAdViewerEvents_OnMouseWheelEventHandler eventSink)
        {
            // Mouse-wheel subscriptions are serialized with everything else on this provider.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // After all handlers were removed, the next add_ here repeats the
                // FindConnectionPoint lookup through Init.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // The advisement is made before the helper is stored; on failure the helper simply
                // becomes unreachable.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // Only the wheel handler is set, so the helper is matched only by
                // remove_OnMouseWheel.
                eventSinkHelper.m_OnMouseWheelDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnMouseWheel' event sink.
        ///</summary>
        public void remove_OnMouseWheel(IAdViewerEvents_OnMouseWheelEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // No list, no handlers: the call returns after releasing the lock.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The first equal delegate wins, and helpers after it are not examined.
                        if (((eventSinkHelper.m_OnMouseWheelDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnMouseWheelDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // The COM source stops calling this helper once its cookie is
                            // unadvised.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // With count 1, the wheel helper was the last one, and the shared
                            // connection point is released.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnExecuteURL' event sink.
        ///</summary>
        public void add_OnExecuteURL(IAdViewerEvents_OnExecuteURLEventHandler eventSink)
        {
            // One lock for all events means URL-related subscriptions wait for any removal in
            // progress elsewhere.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Init runs only for the first subscription on a provider with no cached
                // connection point.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // The helper is advised as soon as it is created; its cookie comes back through
                // the out parameter.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // The URL handler is attached to this helper alone.
                eventSinkHelper.m_OnExecuteURLDelegate = eventSink;
                // The list keeps the helper together with its cookie for a later
                // remove_OnExecuteURL.
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnExecuteURL' event sink.
        ///</summary>
        public void remove_OnExecuteURL(IAdViewerEvents_OnExecuteURLEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // A remove_ before any add_ finds no list and leaves everything unchanged.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The stored delegate must equal the argument; an unrelated handler of the
                        // same type does not match.
                        if (((eventSinkHelper.m_OnExecuteURLDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnExecuteURLDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise takes the helper's own cookie, so the rest of the advised
                            // helpers stay connected.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Only the last helper of all events causes the release.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnOverURL' event sink.
        ///</summary>
        public void add_OnOverURL(IAdViewerEvents_OnOverURLEventHandler eventSink)
        {
            // The same lock guards this accessor as every other add_ and remove_.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // No separate flag exists; a null connection point alone signals that Init must
                // run.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // A second advise for the same delegate creates a second sink, and both will
                // receive calls from the source.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // The helper now carries the delegate that remove_OnOverURL compares against.
                eventSinkHelper.m_OnOverURLDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnOverURL' event sink.
        ///</summary>
        public void remove_OnOverURL(IAdViewerEvents_OnOverURLEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // If the provider has no handlers, nothing is searched and no COM call is made.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers whose OnOverURL field is unassigned belong to other events and
                        // are skipped.
                        if (((eventSinkHelper.m_OnOverURLDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnOverURLDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // The cookie pairs this helper with its advisement on the connection
                            // point.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // The shared connection point survives while at least one other helper
                            // remains.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnLeaveURL' event sink.
        ///</summary>
        public void add_OnLeaveURL(IAdViewerEvents_OnLeaveURLEventHandler eventSink)
        {
            // Entering the lock first means the null test and Init below see a consistent state.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // A cached connection point is reused, so adding this handler after others
                // involves only an Advise.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // Every add_ gives the source a new sink; the source keeps one cookie for each.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // The stored delegate is what identifies this subscription to remove_OnLeaveURL.
                eventSinkHelper.m_OnLeaveURLDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnLeaveURL' event sink.
        ///</summary>
        public void remove_OnLeaveURL(IAdViewerEvents_OnLeaveURLEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // No list means the provider is back to its unsubscribed state.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Equality, not identity: a delegate built anew from the same method and
                        // target still finds this helper.
                        if (((eventSinkHelper.m_OnLeaveURLDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnLeaveURLDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise runs with the lock held, so the list and the source's sinks
                            // change together with respect to other calls.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // When this was the last helper, the release below ends the provider's
                            // use of the connection point.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnKeyDown' event sink.
        ///</summary>
        public void add_OnKeyDown(IAdViewerEvents_OnKeyDownEventHandler eventSink)
        {
            // Key events use the same subscription path; the lock makes the lazy Init a one-time
            // step per setup.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Whichever event is subscribed first performs Init for all the others.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // The cookie from this call is the one remove_OnKeyDown will pass back to
                // Unadvise.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // One delegate per helper; combining happens only if the caller passes an already
                // combined delegate.
                eventSinkHelper.m_OnKeyDownDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnKeyDown' event sink.
        ///</summary>
        public void remove_OnKeyDown(IAdViewerEvents_OnKeyDownEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Without a list there are no cookies to unadvise, so the method ends here.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The helper's own key-down field is compared, so key-up helpers with an
                        // equal-looking handler are not touched.
                        if (((eventSinkHelper.m_OnKeyDownDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnKeyDownDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Only the found helper's advisement ends; others keep receiving
                            // calls.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // count 1 here means the key-down helper was the sole subscription, so
                            // everything is released.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnKeyUp' event sink.
        ///</summary>
        public void add_OnKeyUp(IAdViewerEvents_OnKeyUpEventHandler eventSink)
        {
            // Lock on the provider so the shared list is never modified by two threads at once.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Init replaces the list only while no connection point is cached.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // Advise happens under the lock; concurrent add_ calls advise one after another.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // The key-up handler is stored here for matching at removal time.
                eventSinkHelper.m_OnKeyUpDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnKeyUp' event sink.
        ///</summary>
        public void remove_OnKeyUp(IAdViewerEvents_OnKeyUpEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means no cookie is outstanding for this provider.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // A helper whose key-up field is unassigned cannot match and is passed
                        // over.
                        if (((eventSinkHelper.m_OnKeyUpDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnKeyUpDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // After the list entry is gone, its cookie is handed back to the
                            // source so it stops calling the helper.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Removing a key-up handler while key-down handlers remain leaves
                            // count above 1 and the connection point in place.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnOverObject' event sink.
        ///</summary>
        public void add_OnOverObject(IAdViewerEvents_OnOverObjectEventHandler eventSink)
        {
            // Serialized with all other accessors on this provider.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Reuses the cached connection point when any handler is already advised.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // A new helper and a new advisement for each call, even if the handler is already
                // subscribed.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // Only this event's field is set on the helper.
                eventSinkHelper.m_OnOverObjectDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnOverObject' event sink.
        ///</summary>
        public void remove_OnOverObject(IAdViewerEvents_OnOverObjectEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Nothing to remove while the provider has no list.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The first helper in add order whose over-object delegate equals the
                        // argument is removed.
                        if (((eventSinkHelper.m_OnOverObjectDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnOverObjectDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // The cookie saved at add time unadvises exactly this helper.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Only when no other helper remains is the connection point released.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnLeaveObject' event sink.
        ///</summary>
        public void add_OnLeaveObject(IAdViewerEvents_OnLeaveObjectEventHandler eventSink)
        {
            // Same lock, same lazy setup as the other add_ methods.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // A provider emptied by earlier removals sets itself up again here.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // If the source rejects the advise, the exception propagates and the helper is not
                // added.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // The leave-object handler is attached to its own helper.
                eventSinkHelper.m_OnLeaveObjectDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnLeaveObject' event sink.
        ///</summary>
        public void remove_OnLeaveObject(IAdViewerEvents_OnLeaveObjectEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Returns without effect when there are no handlers.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Matching uses delegate equality on this event's field only.
                        if (((eventSinkHelper.m_OnLeaveObjectDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnLeaveObjectDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise with the stored cookie ends this one subscription.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // With count 1 the list is empty now, so the connection point is
                            // released and the fields cleared.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnSelectObject' event sink.
        ///</summary>
        public void add_OnSelectObject(IAdViewerEvents_OnSelectObjectEventHandler eventSink)
        {
            // The lock keeps the shared connection point from being released by another thread
            // during this add.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Lazy Init on first use, shared by every event.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // One advisement per handler; the source calls each advised helper separately.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // Distinct from the OnSelectObjectEx field, so the two select events are removed
                // independently.
                eventSinkHelper.m_OnSelectObjectDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnSelectObject' event sink.
        ///</summary>
        public void remove_OnSelectObject(IAdViewerEvents_OnSelectObjectEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // The method exits quietly when nothing is subscribed.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Only helpers whose OnSelectObject field equals the argument match;
                        // OnSelectObjectEx helpers are skipped.
                        if (((eventSinkHelper.m_OnSelectObjectDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnSelectObjectDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // The stored cookie identifies which advisement to end.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Release happens only when this removal empties the list for all
                            // events.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnBeginLoadItem' event sink.
        ///</summary>
        public void add_OnBeginLoadItem(IAdViewerEvents_OnBeginLoadItemEventHandler eventSink)
        {
            // Load-item subscriptions use the same locked path as the rest.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Init only if the provider has no cached connection point.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // Each call advises a new sink and receives a new cookie.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // This helper is found later by its begin-load-item delegate.
                eventSinkHelper.m_OnBeginLoadItemDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnBeginLoadItem' event sink.
        ///</summary>
        public void remove_OnBeginLoadItem(IAdViewerEvents_OnBeginLoadItemEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // No list, so no handler can be removed.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The first equal delegate in list order is chosen.
                        if (((eventSinkHelper.m_OnBeginLoadItemDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnBeginLoadItemDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise ends the subscription identified by the helper's cookie.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // The release branch runs only for the final helper of all events.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnEndLoadItem' event sink.
        ///</summary>
        public void add_OnEndLoadItem(IAdViewerEvents_OnEndLoadItemEventHandler eventSink)
        {
            // Locked so the list update below cannot race with a removal elsewhere.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Reuses the existing setup whenever any handler is still advised.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // The advise result, the cookie, is stored immediately on the helper.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // The end-load-item handler is the only delegate set on this helper.
                eventSinkHelper.m_OnEndLoadItemDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnEndLoadItem' event sink.
        ///</summary>
        public void remove_OnEndLoadItem(IAdViewerEvents_OnEndLoadItemEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // A provider with no handlers has no list and the call ends here.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Passes over helpers of other events because this field is unassigned on
                        // them.
                        if (((eventSinkHelper.m_OnEndLoadItemDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnEndLoadItemDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // The cookie given by Advise at subscription time ends this one sink.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Other remaining helpers of any event keep the connection point
                            // alive.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnShowUiItem' event sink.
        ///</summary>
        public void add_OnShowUiItem(IAdViewerEvents_OnShowUiItemEventHandler eventSink)
        {
            // The lock covers Init, Advise and the list update as one step.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // First subscription of any event runs Init; later ones skip it.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // A new sink is advised for each handler added.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // Stored so remove_OnShowUiItem can find this helper by delegate.
                eventSinkHelper.m_OnShowUiItemDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnShowUiItem' event sink.
        ///</summary>
        public void remove_OnShowUiItem(IAdViewerEvents_OnShowUiItemEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Returns without effect while nothing is subscribed.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Delegate equality decides the match, so the caller need not keep the
                        // helper.
                        if (((eventSinkHelper.m_OnShowUiItemDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnShowUiItemDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Only the matched helper is unadvised.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // When it was the last helper, the connection point and list are
                            // dropped.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnUpdateUiItem' event sink.
        ///</summary>
        public void add_OnUpdateUiItem(IAdViewerEvents_OnUpdateUiItemEventHandler eventSink)
        {
            // Same serialized subscription path as all other events.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Init runs only while no connection point is cached.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // Each subscription gets its own advisement and cookie.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // The update-ui-item delegate is kept for matching at removal.
                eventSinkHelper.m_OnUpdateUiItemDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnUpdateUiItem' event sink.
        ///</summary>
        public void remove_OnUpdateUiItem(IAdViewerEvents_OnUpdateUiItemEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // No list means no subscriptions to remove.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers of other events have this field unassigned and cannot match.
                        if (((eventSinkHelper.m_OnUpdateUiItemDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnUpdateUiItemDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // The stored cookie unadvises this helper alone.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Only the removal that leaves the list empty releases the connection
                            // point.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnCommand' event sink.
        ///</summary>
        public void add_OnCommand(IAdViewerEvents_OnCommandEventHandler eventSink)
        {
            // The command subscription is added under the provider lock.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // A cached connection point means Init is skipped.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // A fresh advisement per call; the same handler added twice is called twice.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // Only this helper's command field is assigned.
                eventSinkHelper.m_OnCommandDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnCommand' event sink.
        ///</summary>
        public void remove_OnCommand(IAdViewerEvents_OnCommandEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Nothing is done if the provider currently has no list.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The earliest equal command delegate in the list is removed.
                        if (((eventSinkHelper.m_OnCommandDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnCommandDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise ends the advisement made for this helper.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // The last helper's removal also releases the connection point.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnInitLoadItem' event sink.
        ///</summary>
        public void add_OnInitLoadItem(IAdViewerEvents_OnInitLoadItemEventHandler eventSink)
        {
            // Locked like every other add_ on the provider.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Sets up the shared connection point on first use.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // Advises a new sink and records its cookie next.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // The init-load-item handler goes on its own helper.
                eventSinkHelper.m_OnInitLoadItemDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnInitLoadItem' event sink.
        ///</summary>
        public void remove_OnInitLoadItem(IAdViewerEvents_OnInitLoadItemEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // No handlers, no list, no work.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Only this event's field is compared, so other events' helpers stay.
                        if (((eventSinkHelper.m_OnInitLoadItemDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnInitLoadItemDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise takes the cookie kept since the matching add_.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // count 1 means the list became empty, triggering full release.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnUnloadItem' event sink.
        ///</summary>
        public void add_OnUnloadItem(IAdViewerEvents_OnUnloadItemEventHandler eventSink)
        {
            // The lock makes this add atomic with respect to other accessors.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Reuses existing setup when available.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // The helper becomes a sink on the source through this call.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // The unload-item handler is stored for later matching.
                eventSinkHelper.m_OnUnloadItemDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnUnloadItem' event sink.
        ///</summary>
        public void remove_OnUnloadItem(IAdViewerEvents_OnUnloadItemEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Returns quietly if there is no list.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The first helper whose unload-item delegate equals the argument matches.
                        if (((eventSinkHelper.m_OnUnloadItemDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnUnloadItemDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Only this helper's advisement ends.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // When no other helper remains, everything is released and cleared.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnEventGroup' event sink.
        ///</summary>
        public void add_OnEventGroup(IAdViewerEvents_OnEventGroupEventHandler eventSink)
        {
            // Same locked path for event-group subscriptions.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Init happens only when nothing is cached.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // New sink, new cookie for each handler.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // Distinct from the internal event-group field, so the two events are removed
                // separately.
                eventSinkHelper.m_OnEventGroupDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnEventGroup' event sink.
        ///</summary>
        public void remove_OnEventGroup(IAdViewerEvents_OnEventGroupEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // No list means nothing is advised.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Only OnEventGroup helpers can match; OnInternalEventGroup helpers are
                        // skipped.
                        if (((eventSinkHelper.m_OnEventGroupDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnEventGroupDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // The helper's cookie ends its advisement.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Release only follows the removal of the very last helper.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnExecuteCommandEx' event sink.
        ///</summary>
        public void add_OnExecuteCommandEx(IAdViewerEvents_OnExecuteCommandExEventHandler eventSink)
        {
            // Locked to keep the shared list consistent.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // First handler of any event triggers Init.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // Each handler gets a separate advisement.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // The command delegate is kept on this helper alone.
                eventSinkHelper.m_OnExecuteCommandExDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnExecuteCommandEx' event sink.
        ///</summary>
        public void remove_OnExecuteCommandEx(IAdViewerEvents_OnExecuteCommandExEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // The call is a no-op when nothing is subscribed.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The first equal delegate in list order is removed.
                        if (((eventSinkHelper.m_OnExecuteCommandExDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnExecuteCommandExDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise with the stored cookie.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Full release when the list has just been emptied.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnOverObjectEx' event sink.
        ///</summary>
        public void add_OnOverObjectEx(IAdViewerEvents_OnOverObjectExEventHandler eventSink)
        {
            // Same lock and lazy setup as every other add_ method.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // A connection point cached from any earlier handler is reused.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // Advise returns the cookie for this new helper.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // Separate from the OnOverObject field, so each event is removed independently.
                eventSinkHelper.m_OnOverObjectExDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnOverObjectEx' event sink.
        ///</summary>
        public void remove_OnOverObjectEx(IAdViewerEvents_OnOverObjectExEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // No list, nothing to do.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Helpers of other events leave this field unassigned and are skipped.
                        if (((eventSinkHelper.m_OnOverObjectExDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnOverObjectExDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // This helper's cookie ends its advisement.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // The connection point is released only with the last helper.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Add an 'OnLeaveObjectEx' event sink.
        ///</summary>
        public void add_OnLeaveObjectEx(IAdViewerEvents_OnLeaveObjectExEventHandler eventSink)
        {
            // Locked like every other accessor.
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // Init runs if this is the first handler since setup or since the last teardown.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IAdViewerEvents_SinkHelper eventSinkHelper = new IAdViewerEvents_SinkHelper();
                int cookie = 0;
                // A new advisement is made for this handler.
                this.m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // The leave-object-ex handler is attached to this helper only.
                eventSinkHelper.m_OnLeaveObjectExDelegate = eventSink;
                this.m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Remove an 'OnLeaveObjectEx' event sink.
        ///</summary>
        public void remove_OnLeaveObjectEx(IAdViewerEvents_OnLeaveObjectExEventHandler eventSink)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means there is nothing to remove.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int index = 0;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (; (index < count); index = (index + 1))
                    {
                        IAdViewerEvents_SinkHelper eventSinkHelper = ((IAdViewerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Matches the first helper whose OnLeaveObjectEx delegate equals the
                        // argument.
                        if (((eventSinkHelper.m_OnLeaveObjectExDelegate != null) 
                                    && ((bool)(eventSinkHelper.m_OnLeaveObjectExDelegate.Equals(eventSink)))))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise with the cookie recorded for this helper.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // When this was the last helper, the connection point is released and
                            // both fields cleared.
                            if ((count == 1))
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Constructor. Stores event sink instance passed.
        ///</summary>
        public IAdViewerEvents_EventProvider(object eventSourceObject)
        {
            // Casts the source to IConnectionPointContainer, so an object that does not support
            // that interface makes the constructor throw InvalidCastException. No connection point
            // is looked up here; that waits for the first add_ call.
            this.m_ConnectionPointContainer = ((global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(eventSourceObject));
        }
        
        /// <summary>
        ///Dispose.
        ///</summary>
        public void Dispose()
        {
            // Only suppresses finalization. It neither unadvises helpers still in the list nor
            // releases the connection point, so handlers that should stop firing have to be
            // removed through their remove_ methods.
            System.GC.SuppressFinalize(this);
        }
    }
}

#pragma warning restore 1591
