// The service contract of the VersusTech service reference (its client is in Reference.cs).
namespace Elledor.Web.CommandServer.VersusTech
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.versustech.com", ConfigurationName = "VersusTech.VersusService")]
    public interface VersusService
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://www.versustech.com/AddUpdateName", ReplyAction = "*")]
        AddUpdateNameResponse AddUpdateName(AddUpdateNameRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.versustech.com/UpdateExtendedData", ReplyAction = "*")]
        UpdateExtendedDataResponse UpdateExtendedData(UpdateExtendedDataRequest request);
    }
}
