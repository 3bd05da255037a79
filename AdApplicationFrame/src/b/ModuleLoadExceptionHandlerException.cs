/*
 * Extends the load exception with a second exception raised while the first was being handled,
 * kept beside InnerException. It is written into serialization data under the NestedException key,
 * read back from it, and both exceptions are printed in framed sections by ToString.
 */
using System;
using System.Runtime.Serialization;
using System.Security;

namespace b
{
	[Serializable]
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

		private Exception nestedException;

		public Exception NestedException
		{
			get
			{
				return nestedException;
			}
			set
			{
				nestedException = value;
			}
		}

		protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Reads the key written by GetObjectData. The two names must stay identical, or
			// deserialization throws because the key is missing.
			NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
		}

		public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
			: base(message, innerException)
		{
			NestedException = nestedException;
		}

		public override string ToString()
		{
			// A null InnerException or NestedException becomes an empty string, so ToString
			// returns the section markers with empty bodies instead of throwing.
			string text = ((InnerException == null) ? string.Empty : InnerException.ToString());
			string text2 = ((NestedException == null) ? string.Empty : NestedException.ToString());
			return string.Format("\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n", GetType(), (Message == null) ? string.Empty : Message, (text != null) ? text : string.Empty, (text2 != null) ? text2 : string.Empty);
		}

		[SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("NestedException", NestedException, typeof(Exception));
		}
	}
}
