/*
 * Class with only a parameterless constructor and no other members.
 */
using System.Windows;

namespace DataManagement.Common.Messaging.Viewer
{
    internal class DataModelPaused 
    {
        public DataModelPaused() : base() { }
    }
}
