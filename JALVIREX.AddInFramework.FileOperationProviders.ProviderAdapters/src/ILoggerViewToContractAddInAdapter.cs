using System;
using System.Diagnostics;
using System.AddIn.Pipeline;

using JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts;
using P = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.Common;


namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PipelineBuilder", "1.0.0.0")]
    [AddInAdapterAttribute()]
    public class ILoggerViewToContractAddInAdapter : ContractBase, ILogger
    {
        P.ILogger _view;
        public ILoggerViewToContractAddInAdapter(P.ILogger view)
        {
            _view = view;
        }
        public bool IsEnabled
        {
            get
            {
                try
                {
                    return this._view.IsEnabled;
                }
                catch (Exception ex)
                {
                    throw new PipelineException("Pipeline Exception", ex);
                }
            }
        }
        public virtual void LogMessage(string category, string subCategory, string message, TraceEventType eventType, int priorityId, System.Nullable<System.DateTime> startTimeUtc, System.Collections.Generic.IDictionary<string, object> properties, string memberName, string sourceFilePath, int sourceLineNumber)
        {
            try
            {
                this._view.LogMessage(category, subCategory, message, eventType, priorityId, startTimeUtc, properties, memberName, sourceFilePath, sourceLineNumber);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
        public virtual System.Guid LogMessageBegin(string category, string subCategory, string message, TraceEventType eventType, int priorityId, System.Nullable<System.DateTime> startTimeUtc, System.Collections.Generic.IDictionary<string, object> properties, bool allowChildMessages, string memberName, string sourceFilePath, int sourceLineNumber)
        {
            try
            {
                return this._view.LogMessageBegin(category, subCategory, message, eventType, priorityId, startTimeUtc, properties, allowChildMessages, memberName, sourceFilePath, sourceLineNumber);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
        public virtual void LogMessageEnd(System.Guid id, string message, System.Nullable<TraceEventType> eventType, System.Nullable<System.DateTime> endTimeUtc, System.Collections.Generic.IDictionary<string, object> properties)
        {
            try
            {
                this._view.LogMessageEnd(id, message, eventType, endTimeUtc, properties);
            }
            catch (Exception ex)
            {
                throw new PipelineException("Pipeline Exception", ex);
            }
        }
        internal P.ILogger GetSourceView()
        {
            return _view;
        }
    }
}
