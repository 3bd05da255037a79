/*
 * Message types share one base that stores text, severity type, origin and an optional exception,
 * and composes the displayed text from them. The subclasses only fix the type and origin: Info
 * never carries an exception, Warning and Error accept one, and LocalError and RemoteError set the
 * origin to Local or Remote. Constructors that take only an exception pass null text, so the
 * message text comes from the exception alone.
 */
using Autodesk.DataManagement.Addin.Framework.Currency;
using Autodesk.DataManagement.Addin.Framework.Currency.Messaging;
using Autodesk.DataManagement.Client.Framework.Library;

using System;
using System.Text;
using Type = Autodesk.DataManagement.Addin.Framework.Currency.Messaging.Type;
namespace Autodesk.DataManagement.Addin.Framework.Services.Messaging
{
    public abstract class Impl : IMessage
    {
        private string _text;
        public Impl(string text, Type type, Origin origin = Origin.Unknown)
        {
            Text = text;
            Origin = origin;
            Type = type;
            Operation = Operations.None;
        }
        public Origin Origin { get; private set; }
        public Type Type { get; private set; }
        public Operations Operation { get; set; }
        public Exception Exception { get; protected set; }
        /// <summary>
        /// Example: an Error built with the text "Save failed" and an exception gives "Save
        /// failed", a line break, then the parser's message for that exception. With no exception,
        /// only the stored text is returned, and empty stored text adds nothing.
        /// </summary>
        public string Text
        {
            get 
            {
                StringBuilder msg = new StringBuilder();
                if(!string.IsNullOrEmpty(_text))
                {
                    msg.Append(_text);
                }
                if (Exception != null)
                {
                    if(msg.Length > 0)
                        msg.AppendLine(string.Empty);
                    msg.Append(ExceptionParser.GetMessage(Exception));
                }
                return msg.ToString();
            }
            set
            {
                _text = value;
            }
        }
        /// <summary>
        /// Produces one line of type, origin and composed text separated by commas, followed by the
        /// exception's full ToString output when an exception is set.
        /// </summary>
        public override string ToString()
        {
            StringBuilder msg = new StringBuilder(Type.ToString()).Append(",").Append(Origin).Append(",").AppendLine(Text);
            if (Exception != null)
            {
                msg.AppendLine(Exception.ToString());
            }
            return msg.ToString();
        }
    }
    public class Info : Impl
    {
        public Info(string text, Origin origin = Origin.Unknown)
            : base(text, Type.Info, origin)
        {
        }
    }
    public class Warning : Impl
    {
        public Warning(string text, Exception ex = null, Origin origin = Origin.Unknown)
            : base(text, Type.Warning, origin)
        {
            Exception = ex;
        }
        public Warning(Exception ex) : this(null, ex) { }
    }
    public class Error : Impl
    {
        public Error(string text, Exception ex = null, Origin origin = Origin.Unknown)
            : base(text, Type.Error, origin)
        {
            Exception = ex;
        }
        public Error(Exception ex) : this(null, ex) { }
    }
    public class LocalError : Error
    {
        public LocalError(string text, Exception ex = null) : base(text, ex, Origin.Local) { }
        public LocalError(Exception ex) : this(null, ex) { }
    }
    public class RemoteError : Error
    {
        public RemoteError(string text, Exception ex = null) : base(text, ex, Origin.Remote) { }
        public RemoteError(Exception ex) : this(null, ex) { }
    }
}
