/*
 * Carries one named result value with its global flag and an optional trace status and message.
 * All members are set only in the constructor, and Convert maps the add-in host view's results
 * into this type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace JALVIREX.Core.OperationProperties
{
    /// <summary>
    /// A result property returned with an operation, either by a provider or by the core itself
    /// (such as Operation.FileEdited.Result).
    /// </summary>
    [Serializable]
    public class ProviderPropertyResult
    {
        /// <summary>
        /// Leaves Status and StatusMessage null, so the result carries no status.
        /// </summary>
        public ProviderPropertyResult(string name, string value, bool isGlobal)
            : this(name, value, isGlobal, null, null)
        {
        }

        public ProviderPropertyResult(string name, string value, bool isGlobal, TraceEventType? status, string statusMessage)
        {
            Name = name;
            Value = value;
            IsGlobal = isGlobal;
            Status = status;
            StatusMessage = statusMessage;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }

        public bool IsGlobal { get; private set; }

        public TraceEventType? Status { get; private set; }

        public string StatusMessage { get; private set; }

        internal static IList<ProviderPropertyResult> Convert(IEnumerable<AddInFramework.FileOperationProviders.HostViews.ProviderPropertyResult> results)
        {
            // A null input gives an empty list rather than null, so callers can enumerate the
            // result directly; otherwise each host result is copied field by field into a new
            // list, in input order.
            return results == null
                ? new List<ProviderPropertyResult>()
                : results.Select(r => new ProviderPropertyResult(r.Name, r.Value, r.IsGlobal, r.Status, r.StatusMessage)).ToList();
        }
    }
}
