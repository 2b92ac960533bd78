/// <summary>
/// WCF duplex contract for a Grace connection. The client calls Init, KeepAlive and Send as
/// request-reply operations, and the service calls back through IGraceConnectionCallback with
/// device state changes and broadcast messages.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[global::System.ServiceModel.ServiceContractAttribute(ConfigurationName="IGraceConnection", CallbackContract=typeof(IGraceConnectionCallback))]
public interface IGraceConnection {
    
    [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGraceConnection/Init", ReplyAction="http://tempuri.org/IGraceConnection/InitResponse")]
    void Init();
    
    [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGraceConnection/KeepAlive", ReplyAction="http://tempuri.org/IGraceConnection/KeepAliveResponse")]
    void KeepAlive();
    
    [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGraceConnection/Send", ReplyAction="http://tempuri.org/IGraceConnection/SendResponse")]
    void Send(string message);
}

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public interface IGraceConnectionCallback {
    
    /// <summary>
    /// One-way operations: the service does not wait for a reply, so a client handler cannot return
    /// a result or a fault to the sender.
    /// </summary>
    [global::System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IGraceConnection/DeviceStateChanged")]
    void DeviceStateChanged(string state);
    
    [global::System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IGraceConnection/BroadcastMessage")]
    void BroadcastMessage(string message);
}
