namespace Elledor.Web.CommandServer.DeltaServiceReference {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TriageTrackingServiceClient : System.ServiceModel.ClientBase<ITriageTrackingService>, ITriageTrackingService {
        
        /// <remarks/>
        public TriageTrackingServiceClient() {
        }
        
        /// <remarks/>
        public TriageTrackingServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public TriageTrackingServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public TriageTrackingServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public TriageTrackingServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public bool Process(string TriageRecord) {
            return base.Channel.Process(TriageRecord);
        }
        
        /// <remarks/>
        public string[] ProcessWithErrorReporting(string TriageRecord) {
            return base.Channel.ProcessWithErrorReporting(TriageRecord);
        }
    }
}
