using System;
using System.Collections.Generic;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    /// <summary>
    /// The compare class of Behavior.
    /// </summary>
    class BehaviorCompare : IComparer<BehaviorUIObject>
    {
        /// <summary>
        /// Compare the Behavior name.
        /// </summary>
        /// <param name="x">The Behavior.</param>
        /// <param name="y">The Behavior.</param>
        /// <returns>0, less than 0 or large than 0.</returns>
        public int Compare(BehaviorUIObject x, BehaviorUIObject y)
        {
            // Ordering is by name text only, using the current culture; a null Name sorts before
            // any non-null one. A null x or y throws here.
            return string.Compare(x.Name, y.Name);
        }
    }

    /// <summary>
    /// Behavior object wrapper for UI.
    /// </summary>
    public class BehaviorUIObject
    {
        private bool m_isDefault;
        private object m_behavior;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="behavior">The Behavior.</param>
        /// <param name="isDefault">Defines whether this behavior is the default.</param>
        public BehaviorUIObject(object behavior, bool isDefault)
        {
            m_behavior = behavior;
            m_isDefault = isDefault;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="behavior">The Behavior.</param>
        public BehaviorUIObject(object behavior)
            : this(behavior, false)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether default.
        /// </summary>
        public bool IsDefault
        {
            set
            {
                m_isDefault = value;
            }
            get
            {
                return m_isDefault;
            }
        }

        /// <summary>
        /// Gets the Behavior name.
        /// </summary>
        public string Name
        {
            get
            {
                // The name is whatever the wrapped object's ToString returns, so a null behavior
                // throws here and two different objects with equal text count as the same
                // behavior.
                return m_behavior.ToString();
            }
        }

        /// <summary>
        /// Gets the Behavior.
        /// </summary>
        public object Behavior
        {
            get
            {
                return m_behavior;
            }
        }

        /// <summary>
        /// Equal comparison.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>True, if equals else is false.</returns>
        public override bool Equals(object obj)
        {
            // An exact type match is needed, so a subclass instance never equals a base instance
            // even when the names agree.
            if (obj == null || obj.GetType() != this.GetType())
            {
                return false;
            }

            BehaviorUIObject other = obj as BehaviorUIObject;
            // Equality depends only on Name and ignores IsDefault, which keeps it consistent with
            // GetHashCode below.
            if (this.Name.Equals(other.Name))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the HashCode.
        /// </summary>
        /// <returns>The HashCode.</returns>
        public override int GetHashCode()
        {
            // Hashes Name so that objects equal by Equals land in the same hash bucket.
            return this.Name.GetHashCode();
        }
    }
}
