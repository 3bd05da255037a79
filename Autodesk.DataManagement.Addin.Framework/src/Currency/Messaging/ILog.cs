/*
 * Defines the contracts for a message log, which collects messages that are optionally keyed by a
 * string and has a title and summary; each message carries an origin, a severity, an operation and
 * text.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.DataManagement.Addin.Framework.Currency.Messaging
{
    public interface ILog
    {
        void Add(IMessage msg);
        void Add(string key, IMessage msg);
        IList<Tuple<string, IMessage>> Messages { get; }
        string Title { get; set; }
        string Summary { get; set; }
        bool HasKey { get; set; }
        bool IsEmpty { get; }
    }

    public interface IMessage
    {
        Origin Origin { get; }
        /// <summary>
        /// Within this namespace, Type means the severity enum declared below, not System.Type,
        /// because types in the enclosing namespace take precedence over those imported by using
        /// directives.
        /// </summary>
        Type Type { get; }
        Operations Operation { get; }
        string Text { get; }
    }

    public enum Origin
    {
        Unknown,
        Local,
        Remote
    }

    public enum Type
    {
        Info,
        Warning,
        Error
    }
}
