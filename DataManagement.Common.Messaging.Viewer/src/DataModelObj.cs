/*
 * Abstract base class that stores the Guid it is given when constructed.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace DataManagement.Common.Messaging.Viewer
{
    internal abstract class DataModelObj 
    {
        Guid m_id = Guid.Empty;
        public DataModelObj(Guid id)
        {
            m_id = id;
        }


    }
}
