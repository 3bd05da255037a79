/*
 * Keeps an ordered, in-memory list of watermark entries and reports changes through the
 * ListChanged event. Adding an entry sets that entry's Owner to this list and raises ItemAdded
 * with its index. From then on the entry calls OnRecordChanged itself on each edit, so subscribers
 * get ItemChanged notices without polling the items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// In-memory Lifecycle Watermarks list
    /// </summary>
    public class LifecycleWatermarkList : System.Collections.CollectionBase
    {
        /// <summary>
        /// Indexers
        /// </summary>
        /// <param name="index">N'th item</param>
        /// <returns>WatermarkingParameter object</returns>
        public WatermarkingParameter this[int index]
        {
            get { return (WatermarkingParameter)List[index]; }
        }

        /// <summary>
        /// Event Triggered when Parent record changes.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);

            // The as-cast yields null for any other object type, and such a value gets no Owner.
            WatermarkingParameter detail = value as WatermarkingParameter;

            if (detail != null)
            {
                detail.Owner = this;
            }

            OnRecordChanged(new System.ComponentModel.ListChangedEventArgs(ListChangedType.ItemAdded, index));

        }

        
        public int Add(WatermarkingParameter nInfo)
        {
            return List.Add(nInfo);
        }

        public event ListChangedEventHandler ListChanged;

        /// <summary>
        /// Protected internal so that owned entries can raise ItemChanged through it; with no
        /// subscribers nothing happens.
        /// </summary>
        protected internal void OnRecordChanged(ListChangedEventArgs e)
        {
            if (ListChanged != null)
            {
                ListChanged(this, e);
            }
        }

        public int IndexOf(WatermarkingParameter nInfo)
        {
            return List.IndexOf(nInfo);
        }
    }
}
