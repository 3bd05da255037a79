using System;
using System.AddIn.Pipeline;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderAdapters
{

[GeneratedCode("PipelineBuilder", "1.0.0.0")]
public class ILoggerContractToViewAddInAdapter : JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ILogger
{
    private JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ILogger _contract;
    private ContractHandle _handle;
    
    public ILoggerContractToViewAddInAdapter(JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ILogger contract)
    {
        this._contract = contract;
        this._handle = new ContractHandle(contract);
    }
    
    public bool IsEnabled
    {
        get
        {
            return _contract.IsEnabled;
        }
    }
    
    public void LogMessage(string category, string subCategory, string message, TraceEventType eventType, int priorityId, DateTime? startTimeUtc, IDictionary<string, object> properties, string memberName, string sourceFilePath, int sourceLineNumber)
    {
        _contract.LogMessage(category, subCategory, message, eventType, priorityId, startTimeUtc, properties, memberName, sourceFilePath, sourceLineNumber);
    }
    
    public Guid LogMessageBegin(string category, string subCategory, string message, TraceEventType eventType, int priorityId, DateTime? startTimeUtc, IDictionary<string, object> properties, bool allowChildMessages, string memberName, string sourceFilePath, int sourceLineNumber)
    {
        return _contract.LogMessageBegin(category, subCategory, message, eventType, priorityId, startTimeUtc, properties, allowChildMessages, memberName, sourceFilePath, sourceLineNumber);
    }
    
    public void LogMessageEnd(Guid id, string message, TraceEventType? eventType, DateTime? endTimeUtc, IDictionary<string, object> properties)
    {
        _contract.LogMessageEnd(id, message, eventType, endTimeUtc, properties);
    }
    
    internal JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.ILogger GetSourceContract()
    {
        return this._contract;
    }
}

}
