using System.ServiceModel;

[System.Diagnostics.DebuggerStepThrough]
[System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
public class GraceConnectionClient : DuplexClientBase<IGraceConnection>, IGraceConnection {
    
    public GraceConnectionClient(InstanceContext callbackInstance) : 
            base(callbackInstance) {
    }

    public GraceConnectionClient(InstanceContext callbackInstance, string endpointConfigurationName) : 
            base(callbackInstance, endpointConfigurationName) {
    }

    public GraceConnectionClient(InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
            base(callbackInstance, endpointConfigurationName, remoteAddress) {
    }

    public GraceConnectionClient(InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(callbackInstance, endpointConfigurationName, remoteAddress) {
    }

    public GraceConnectionClient(InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(callbackInstance, binding, remoteAddress) {
    }

    public void Init() {
        base.Channel.Init();
    }

    public void KeepAlive() {
        base.Channel.KeepAlive();
    }
    
    public void Send(string message) {
        base.Channel.Send(message);
    }
}
