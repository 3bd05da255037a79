/*
 * Defines a three-level exception chain in which each class derives from the one above it, so
 * catching RevitAddinUtilsException also catches both FileSendor types.
 */
using System;
using System.Runtime.Serialization;
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
	[Serializable]
	public class RevitAddinUtilsException : Exception
	{
		public RevitAddinUtilsException()
		{
		}
		public RevitAddinUtilsException(string message)
		: base(message)
		{
		}
		public RevitAddinUtilsException(string message, Exception innerException)
		: base(message, innerException)
		{
		}
		/// <summary>
		/// Rebuilds the exception from serialized data; without this constructor, deserializing a
		/// type that derives from Exception fails.
		/// </summary>
		protected RevitAddinUtilsException(SerializationInfo info, StreamingContext context)
		: base(info, context)
		{
		}
	}
	[Serializable]
	public class FileSendorException : RevitAddinUtilsException
	{
		public FileSendorException()
		{
		}
		public FileSendorException(string message)
		: base(message)
		{
		}
		public FileSendorException(string message, Exception innerException)
		: base(message, innerException)
		{
		}
		protected FileSendorException(SerializationInfo info, StreamingContext context)
		: base(info, context)
		{
		}
	}
	[Serializable]
	public class FileSendorCancelException : FileSendorException
	{
		public FileSendorCancelException()
		{
		}
		public FileSendorCancelException(string message)
		: base(message)
		{
		}
		public FileSendorCancelException(string message, Exception innerException)
		: base(message, innerException)
		{
		}
		protected FileSendorCancelException(SerializationInfo info, StreamingContext context)
		: base(info, context)
		{
		}
	}
}
