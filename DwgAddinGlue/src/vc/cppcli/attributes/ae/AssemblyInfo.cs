using System;
using System.Collections.Generic;

namespace vc.cppcli.attributes.ae
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(String s) { }
    }
}

namespace vc.cppcli.attributes.i
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(String s) { }
    }
}

namespace vc.cppcli.attributes.o
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(String s) { }
    }
}

namespace vc.cppcli.attributes.v
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(String s) { }
    }
}

namespace vc.cppcli.attributes.af
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(String s) { }
    }
}

namespace vc.cppcli.attributes.ag
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(String s) { }
    }
}

namespace Errors
{
    [Serializable]
    internal class Exception : System.Exception
    {
        protected Exception(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
          : base(info, context)
        {
        }

        public Exception(String message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        public Exception(String message)
            : base(message)
        {
        }
    }

    [Serializable]
    internal class ModuleLoadException : System.Exception
    {
        public const string Nested =
                "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        protected ModuleLoadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
          : base(info, context)
        {
        }

        public ModuleLoadException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        public ModuleLoadException(string message)
            : base(message)
        {
        }
    }
}

namespace Errors
{
    using System.Runtime.Serialization;
    using System.Security;
    using System.Security.Permissions;

    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        private const string formatString =
              "\n{0}: {1}" +
              "\n--- Start of primary exception ---\n{2}" +
              "\n--- End of primary exception ---\n" +
              "\n--- Start of nested exception ---\n{3}" +
              "\n--- End of nested exception ---\n";

        private System.Exception _nestedException;

        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
            string serializationName =
             "NestedException";
            System.Type tmpException =
              typeof(System.Exception);

            NestedException = (System.Exception)
                info.GetValue(serializationName, tmpException);
            GC.KeepAlive(this);
        }

        public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        public System.Exception NestedException
        {
            get
            {
                return this._nestedException;
            }

            set
            {
                this._nestedException = value;
            }
        }

        public override string ToString()
        {
            object[] param = new object[4];

            string exceptionString =
                this.InnerException != null ?
                    this.InnerException.ToString() : string.Empty;

            string nestedString =
                this.NestedException != null ?
                    this.NestedException.ToString() : string.Empty;

            param[0] = GetType();
            param[1] = Message == null ? string.Empty : Message;
            param[2] = exceptionString == null ? string.Empty : exceptionString;
            param[3] = nestedString == null ? string.Empty : nestedString;

            string returnString = String.Format(formatString, param);
            GC.KeepAlive(this);
            return returnString;
        }

        [SecurityCritical]
        public override void GetObjectData(
            SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            string serializationName =
                "NestedException";
            System.Type tmpType =
                typeof(System.Exception);

            System.Exception tmpException = NestedException;
            info.AddValue(serializationName,
                tmpException, tmpType);
            GC.KeepAlive(this);
        }
    }
}

namespace Errors
{
    using System.Runtime.CompilerServices;
    using System.Runtime.ConstrainedExecution;
    using System.Security;
    using System.Threading;

    internal class ModuleUninitializer : System.Collections.Stack
    {
        private static Object @lock = new Object();

        /// <summary>
        /// The singleton instance.
        /// </summary>
        internal static ModuleUninitializer _ModuleUninitializer =
            new ModuleUninitializer();

        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref lockTaken);

                RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(@lock);
            }
        }

        [SecurityCritical]
        static ModuleUninitializer()
        {
        }

        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler handler =
                new EventHandler(SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload +=
                handler;
            AppDomain.CurrentDomain.ProcessExit +=
                handler;
        }

        [PrePrepareMethod]
        [SecurityCritical]
        private void SingletonDomainUnload(
            Object source, EventArgs arguments)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // Call each of the registered handlers on AppDomain shutdown
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref lockTaken);

                foreach (EventHandler handler in this)
                {
                    handler(source, arguments);
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(@lock);
            }
        }
    }

    [Serializable]
    internal class OpenMPWithMultipleAppdomainsException : System.Exception
    {
        protected OpenMPWithMultipleAppdomainsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
          : base(info, context)
        {
        }

        public OpenMPWithMultipleAppdomainsException()
        {
        }
    }
}

namespace vc.cppcli.attributes.m
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(String s) { }
    }
}

namespace vc.cppcli.attributes.u
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(String s) { }
    }
}
