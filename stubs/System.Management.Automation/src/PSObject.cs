// Stand-in for System.Management.Automation.PSObject of the PowerShell engine: wraps any object
// and shows its public instance properties as PowerShell properties.
namespace System.Management.Automation
{
    public class PSObject
    {
        private readonly object _baseObject;
        private PSMemberInfoCollection<PSPropertyInfo> _properties;

        public PSObject(object obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            _baseObject = obj;
        }

        /// <summary>Returns obj itself when it already is a PSObject.</summary>
        public static PSObject AsPSObject(object obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            return obj as PSObject ?? new PSObject(obj);
        }

        /// <summary>The wrapped object, with any nested PSObject unwrapped.</summary>
        public object BaseObject
        {
            get
            {
                object result = _baseObject;
                while (result is PSObject)
                    result = ((PSObject)result)._baseObject;
                return result;
            }
        }

        public object ImmediateBaseObject => _baseObject;

        public PSMemberInfoCollection<PSPropertyInfo> Properties
        {
            get
            {
                if (_properties == null)
                    _properties = new PSPropertyCollection(BaseObject);
                return _properties;
            }
        }

        public override string ToString()
        {
            return BaseObject.ToString();
        }
    }
}
