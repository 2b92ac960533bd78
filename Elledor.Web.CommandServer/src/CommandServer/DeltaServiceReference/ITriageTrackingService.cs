// The service contract of the Delta TriageTrackingService reference (TriageTrackingServiceClient).
namespace Elledor.Web.CommandServer.DeltaServiceReference
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "DeltaServiceReference.ITriageTrackingService")]
    public interface ITriageTrackingService
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ITriageTrackingService/Process", ReplyAction = "http://tempuri.org/ITriageTrackingService/ProcessResponse")]
        bool Process(string TriageRecord);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ITriageTrackingService/ProcessWithErrorReporting", ReplyAction = "http://tempuri.org/ITriageTrackingService/ProcessWithErrorReportingResponse")]
        string[] ProcessWithErrorReporting(string TriageRecord);
    }
}
