namespace Connectivity.DynamoHelperServiceProxy.DynamoHelperService
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DynamoConnectionManagerServiceClient : System.ServiceModel.ClientBase<IDynamoConnectionManagerService>, IDynamoConnectionManagerService
    {
        public DynamoConnectionManagerServiceClient()
        {
        }

        public DynamoConnectionManagerServiceClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public DynamoConnectionManagerServiceClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public DynamoConnectionManagerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public DynamoConnectionManagerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public string ReserveDynamoHostChannel(bool immediateOrFail)
        {
            return Channel.ReserveDynamoHostChannel(immediateOrFail);
        }

        public void ReleaseDynamoHostChannel(string channelName)
        {
            Channel.ReleaseDynamoHostChannel(channelName);
        }
    }
}
