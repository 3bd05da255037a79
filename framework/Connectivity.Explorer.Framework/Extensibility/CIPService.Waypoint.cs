// Stand-in for the usage-reporting service (see CIPService.cs): waypoints are not recorded.
using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    public partial class CIPService
    {
        public partial class AttributeWithValue
        {
            /// <summary>
            /// The three-argument constructor chains here before setting Type, so a pair built with
            /// this one alone keeps Type at the enum's default, BasedOnClrType; Name and Value are
            /// fixed once built.
            /// </summary>
            public AttributeWithValue(string name, object value)
            {
                Name = name;
                Value = value;
            }

            public string Name { get; private set; }
            public object Value { get; private set; }
        }

        public void RecordWaypoint(string waypoint, object info, List<AttributeWithValue> attributes)
        {
        }
    }
}
