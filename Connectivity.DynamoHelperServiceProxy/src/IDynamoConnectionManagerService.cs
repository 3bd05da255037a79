namespace Connectivity.DynamoHelperServiceProxy.DynamoHelperService
{
    /// <summary>
    /// Contract of the helper host's connection manager: hands out the channel (pipe) name of a
    /// free helper host and takes it back.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "DynamoHelperService.IDynamoConnectionManagerService")]
    public interface IDynamoConnectionManagerService
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IDynamoConnectionManagerService/ReserveDynamoHostChannel", ReplyAction = "http://tempuri.org/IDynamoConnectionManagerService/ReserveDynamoHostChannelResponse")]
        string ReserveDynamoHostChannel(bool immediateOrFail);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IDynamoConnectionManagerService/ReleaseDynamoHostChannel", ReplyAction = "http://tempuri.org/IDynamoConnectionManagerService/ReleaseDynamoHostChannelResponse")]
        void ReleaseDynamoHostChannel(string channelName);
    }
}
