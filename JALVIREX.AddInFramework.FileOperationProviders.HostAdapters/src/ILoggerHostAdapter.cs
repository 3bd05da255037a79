namespace JALVIREX.AddInFramework.FileOperationProviders.HostAdapters
{
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Windows;
    using System.AddIn;


    using System.AddIn.Pipeline;

    [HostAdapter]
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class ILoggerContractToViewHostAdapter : JALVIREX.AddInFramework.FileOperationProviders.HostViews.ILogger
    {
        JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ILogger _contract;
        System.AddIn.Pipeline.ContractHandle _handle;
        static ILoggerContractToViewHostAdapter() 
        {
        }

        public ILoggerContractToViewHostAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ILogger contract)
        {
            _contract = contract;
            _handle = new System.AddIn.Pipeline.ContractHandle((System.AddIn.Contract.IContract) contract);
        }

        public bool IsEnabled
        {
            get
            {
                return _contract.IsEnabled;
            }
        }

        public void LogMessage(string category, string subCategory, string message, TraceEventType eventType, int priorityId, DateTime? startTimeUtc, IDictionary<string,object> properties, string memberName, string sourceFilePath, int sourceLineNumber)
        {
            _contract.LogMessage(category,subCategory,message,eventType,priorityId,startTimeUtc,properties,memberName,sourceFilePath,sourceLineNumber);
        }

        public Guid LogMessageBegin(string category, string subCategory, string message, TraceEventType eventType, int priorityId, DateTime? startTimeUtc, IDictionary<string,object> properties, bool allowChildMessages, string memberName, string sourceFilePath, int sourceLineNumber)
        {
            return _contract.LogMessageBegin(category,subCategory,message,eventType,priorityId,startTimeUtc,properties,allowChildMessages,memberName,sourceFilePath,sourceLineNumber);
        }

        public void LogMessageEnd(Guid id, string message, Nullable<TraceEventType> eventType, DateTime? endTimeUtc, IDictionary<string,object> properties)
        {
            _contract.LogMessageEnd(id,message,eventType,endTimeUtc,properties);
        }

        internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ILogger GetSourceContract()
        {
            return this._contract;
        }
    }
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class ILoggerHostAdapter
    {
        internal static JALVIREX.AddInFramework.FileOperationProviders.HostViews.ILogger ContractToViewAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ILogger contract)
        {
            if ((contract == null))
            {
                return null;
            }
            if (((System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) == false) 
                        && contract.GetType().Equals(typeof(ILoggerViewToContractHostAdapter))))
            {
                return ((ILoggerViewToContractHostAdapter)contract).GetSourceView();
            }
            return new ILoggerContractToViewHostAdapter(contract);
        }

        internal static JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ILogger ViewToContractAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.ILogger view)
        {
            if ((view == null))
            {
                return null;
            }
            if (view.GetType().Equals(typeof(ILoggerContractToViewHostAdapter)))
            {
                return ((ILoggerContractToViewHostAdapter)view).GetSourceContract();
            }
            return new ILoggerViewToContractHostAdapter(view);
        }
    }
    [GeneratedCode("PipelineBuilder", "1.0.0.0")]
    public class ILoggerViewToContractHostAdapter : ContractBase, JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ILogger
    {
        JALVIREX.AddInFramework.FileOperationProviders.HostViews.ILogger _view;

        public ILoggerViewToContractHostAdapter(JALVIREX.AddInFramework.FileOperationProviders.HostViews.ILogger view)
        {
            _view = view;
        }

        public bool IsEnabled
        {
            get
            {
                return _view.IsEnabled;
            }
        }

        public virtual void LogMessage(string category, string subCategory, string message, TraceEventType eventType, int priorityId, DateTime? startTimeUtc, IDictionary<string,object> properties, string memberName, string sourceFilePath, int sourceLineNumber)
        {
            _view.LogMessage(category,subCategory,message,eventType,priorityId,startTimeUtc,properties,memberName,sourceFilePath,sourceLineNumber);
        }

        public virtual Guid LogMessageBegin(string category, string subCategory, string message, TraceEventType eventType, int priorityId, DateTime? startTimeUtc, IDictionary<string,object> properties, bool allowChildMessages, string memberName, string sourceFilePath, int sourceLineNumber)
        {
            return _view.LogMessageBegin(category,subCategory,message,eventType,priorityId,startTimeUtc,properties,allowChildMessages,memberName,sourceFilePath,sourceLineNumber);
        }

        public virtual void LogMessageEnd(Guid id, string message, Nullable<TraceEventType> eventType, DateTime? endTimeUtc, IDictionary<string,object> properties)
        {
            _view.LogMessageEnd(id,message,eventType,endTimeUtc,properties);
        }

        internal JALVIREX.AddInFramework.FileOperationProviders.HostViews.ILogger GetSourceView()
        {
            return this._view;
        }
    }
}
