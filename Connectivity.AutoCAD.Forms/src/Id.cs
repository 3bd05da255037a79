/*
 * Pairs a numeric file id with a component string to identify an item; FolderID uses file 0 and an
 * empty component.
 */
using System;
using System.Text;

namespace Connectivity.AutoCAD.Forms
{
	public class Id
	{
		private UInt64 _fileId;     //File.Id
		private string  _componentId;

		public static readonly Id FolderID = new Id(0, "");

		public Id(UInt64 fileId, string componentId)
		{
			_fileId = fileId;
			_componentId = componentId;
		}

		public string Component
		{
			get{ return _componentId;}
		}

		public UInt64 File
		{
			get{ return _fileId;}
		}
 
		public bool Equals(Id obj)
		{
			// The component match ignores case, so (5,"Abc") equals (5,"abc"); obj must not be
			// null.
			return string.Compare(obj.Component , Component , true) ==0 && obj.File == File;
		}

        public bool SameFile(Id obj)
        {
            return obj.File == File;
        }

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("FileId=");
			sb.Append(File.ToString());
			sb.Append(" ComponentId=");
			// Throws if the component is null.
			sb.Append(Component.ToString());
			return sb.ToString();
		} 
	}
}
