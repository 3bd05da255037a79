// Plain stand-in for the Autodesk.Revit.* host API: element and category sets handed to commands.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ElementSet : APIObject, IEnumerable
    {
        private readonly List<Element> _elements = new List<Element>();
        public bool Insert(Element element) { if (_elements.Contains(element)) return false; _elements.Add(element); return true; }
        public int Size { get { return _elements.Count; } }
        public bool IsEmpty { get { return _elements.Count == 0; } }
        public IEnumerator GetEnumerator() { return _elements.GetEnumerator(); }
    }

    /// <summary>
    /// No Insert here, so the set is always empty, unlike Revit's CategorySet.
    /// </summary>
    public class CategorySet : APIObject, IEnumerable
    {
        private readonly List<object> _categories = new List<object>();
        public int Size { get { return _categories.Count; } }
        public bool IsEmpty { get { return _categories.Count == 0; } }
        public IEnumerator GetEnumerator() { return _categories.GetEnumerator(); }
    }
}
