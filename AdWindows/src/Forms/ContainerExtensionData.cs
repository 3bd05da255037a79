/*
 * Tracks one container's cumulative scale and turns each scaling pass into a pre and a post
 * notification. OnScaleControl multiplies the incoming factor into the absolute factor, raises the
 * pre event and records the relative factor as pending. The container's next own layout raises the
 * post event with that pending factor and then clears it. The nested collection lets registered
 * controls report their own completion. AutoScaleCompleted fires only once the post event has run
 * and every registered control has reported.
 */
using Autodesk.Windows.Media;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Windows.Forms;

namespace Autodesk.Windows.Forms
{
    internal class ContainerExtensionData : ComponentExtensionData<ContainerControl>
    {
        public event EventHandler AutoScaleCompleted;
        /// <summary>
        /// Product of all factors passed to OnScaleControl, starting at 1.
        /// </summary>
        public ScaleFactor2D AbsoluteFactor { get; private set; } = ScaleFactor2D.One;
        public event EventHandler<ContainerScaleEventArgs> PostContainerScale;
        public event EventHandler<ContainerScaleEventArgs> PreContainerScale;

        /// <summary>
        /// Guards against re-entry when a post-scale handler triggers another layout of the
        /// container during the event.
        /// </summary>
        private bool _component_Layout = false;
        // Has a value after OnScaleControl was called while the PostContainerScale event is pending.
        private ScaleFactor2D? _onScaleControl;

        public ContainerExtensionData()
        {
            ControlAutoScaleCompleted = new ControlAutoScaleCompletedCollection(this);
        }

        public bool ContainerScaling
        {
            get { return _onScaleControl.HasValue; }
        }

        public ControlAutoScaleCompletedCollection ControlAutoScaleCompleted { get; }

        protected internal override void Attach(ContainerControl component)
        {
            base.Attach(component);

            component.Layout += Component_Layout;
        }

        private void Component_Layout(object sender, LayoutEventArgs e)
        {
            // Layouts raised for child controls are ignored; only a layout of the container itself
            // completes a pass.
            if (!ReferenceEquals(e.AffectedComponent, Component))
                return;

            if (!_onScaleControl.HasValue)
                return;

            if (_component_Layout)
                return;
            _component_Layout = true;

            OnPostContainerScale(new ContainerScaleEventArgs(AbsoluteFactor, _onScaleControl.Value));
            // Cleared only after the handlers run, so ContainerScaling stays true while post
            // handlers execute.
            _onScaleControl = null;

            _component_Layout = false;
        }

        protected internal override void Detach(ContainerControl component)
        {
            component.Layout -= Component_Layout;

            base.Detach(component);
        }

        protected virtual void OnPostContainerScale(ContainerScaleEventArgs e)
        {
            PostContainerScale?.Invoke(this, e);
            ControlAutoScaleCompleted.End();
        }

        protected virtual void OnPreContainerScale(ContainerScaleEventArgs e)
        {
            // Completion tracking starts before the handlers run, so completions that the handlers
            // trigger are counted.
            ControlAutoScaleCompleted.Begin();
            PreContainerScale?.Invoke(this, e);
        }

        public void OnScaleControl(System.Drawing.SizeF factor)
        {
            // With an absolute factor of 1.5 and an incoming 2.0 x 2.0, the args hold absolute 3.0
            // and relative 2.0.
            ContainerScaleEventArgs args = new ContainerScaleEventArgs(new ScaleFactor2D(factor.Width * AbsoluteFactor.X, factor.Height * AbsoluteFactor.Y), factor.ToScaleFactor2D());

            // Pre handlers see the new absolute factor in the args. The AbsoluteFactor property
            // still holds the old value because it is updated afterwards.
            OnPreContainerScale(args);

            _onScaleControl = args.RelativeFactor;
            AbsoluteFactor = args.AbsoluteFactor;
        }

        public class ControlAutoScaleCompletedCollection
        {
            private readonly ContainerExtensionData _container;
            /// <summary>
            /// Maps each registered control to whether it has reported completion in the current
            /// pass.
            /// </summary>
            private readonly Dictionary<IControlExtensionAutoScaleCompleted, bool> _collection = new Dictionary<IControlExtensionAutoScaleCompleted, bool>();
            private bool _scaling;

            public ControlAutoScaleCompletedCollection(ContainerExtensionData container)
            {
                _container = container;
            }

            public void Add(IControlExtensionAutoScaleCompleted control)
            {
                // Dictionary.Add throws if the same control is added twice.
                _collection.Add(control, false);
                control.ControlAutoScaleCompleted += Control_ControlAutoScaleCompleted;
            }

            private void Control_ControlAutoScaleCompleted(object sender, EventArgs e)
            {
                // Reports arriving outside a scaling pass are dropped.
                if (!_scaling)
                    return;

                if (!(sender is IControlExtensionAutoScaleCompleted control))
                    return;

                if (_collection.ContainsKey(control))
                    _collection[control] = true;

                // Reached even for unregistered senders; End fires the event only when every flag
                // is true.
                End();
            }

            public void Remove(IControlExtensionAutoScaleCompleted control)
            {
                control.ControlAutoScaleCompleted -= Control_ControlAutoScaleCompleted;
                _collection.Remove(control);
            }

            public void Begin()
            {
                // A second Begin before the pass completes keeps the flags already set.
                if (_scaling)
                    return;

                // The keys are copied first because assigning through the indexer while
                // enumerating the dictionary would throw.
                foreach (IControlExtensionAutoScaleCompleted key in _collection.Keys.ToArray())
                    _collection[key] = false;

                _scaling = true;
            }

            public void End()
            {
                if (!_scaling)
                    return;

                // With no registered controls this loop passes at once, so the post event alone
                // completes the pass.
                foreach (bool item in _collection.Values)
                {
                    if (!item)
                        return;
                }

                // The sender is the container control, not this data object.
                _container.AutoScaleCompleted?.Invoke(_container.Component, EventArgs.Empty);

                _scaling = false;
            }
        }
    }

    internal sealed class ContainerScaleEventArgs : EventArgs
    {
        public ContainerScaleEventArgs(ScaleFactor2D absolute, ScaleFactor2D relative)
        {
            AbsoluteFactor = absolute;
            RelativeFactor = relative;
        }

        public ScaleFactor2D AbsoluteFactor { get; }
        public ScaleFactor2D RelativeFactor { get; }
    }
}
