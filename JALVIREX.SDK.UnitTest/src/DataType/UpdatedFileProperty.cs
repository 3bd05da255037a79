/*
 * Pairs an OperationStatus, a description and an exception text with the file property they apply
 * to. FileProperty here binds to this namespace's struct, which takes precedence over any
 * same-named type imported by a using directive.
 */
using JALVIREX.Service.Contracts;
using System;
using System.Xml.Serialization;

namespace JALVIREX.SDK.UnitTest.DataType
{
	[Serializable]
	[XmlType(TypeName = "UpdatedFileProperty")]
	public struct UpdatedFileProperty
	{
		[XmlElement("Status")]
		public OperationStatus Status;

		[XmlElement("Description")]
		public string Description;

		[XmlElement("Exception")]
		public string Exception;

		[XmlElement("FileProp")]
		public FileProperty FileProp;

		public UpdatedFileProperty(OperationStatus status, string description, string exception, FileProperty fileProp)
		{
			this.Status = status;
			this.Description = description;
			this.Exception = exception;
			this.FileProp = fileProp;
		}
	}
}
