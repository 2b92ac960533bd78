namespace Elledor.Web.CommandServer.VersusTech {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class VersusServiceClient : System.ServiceModel.ClientBase<VersusService>, VersusService {
        /// <remarks/>
        public VersusServiceClient() {
        }
        
        /// <remarks/>
        public VersusServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public VersusServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public VersusServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public VersusServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddUpdateNameResponse VersusTech.VersusService.AddUpdateName(AddUpdateNameRequest request) {
            return base.Channel.AddUpdateName(request);
        }
        
        /// <remarks/>
        public System.Xml.Linq.XElement AddUpdateName(string Mode, string Initials, string FirstName, string LastName, string NamePhonetic, string ApptTime, string Phone, string Notes, string Email, string PagerCode, string Picture) {
            AddUpdateNameRequest inValue = new AddUpdateNameRequest();
            inValue.Body = new AddUpdateNameRequestBody();
            inValue.Body.Mode = Mode;
            inValue.Body.Initials = Initials;
            inValue.Body.FirstName = FirstName;
            inValue.Body.LastName = LastName;
            inValue.Body.NamePhonetic = NamePhonetic;
            inValue.Body.ApptTime = ApptTime;
            inValue.Body.Phone = Phone;
            inValue.Body.Notes = Notes;
            inValue.Body.Email = Email;
            inValue.Body.PagerCode = PagerCode;
            inValue.Body.Picture = Picture;
            AddUpdateNameResponse retVal = ((VersusTech.VersusService)(this)).AddUpdateName(inValue);
            return retVal.Body.AddUpdateNameResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateExtendedDataResponse VersusTech.VersusService.UpdateExtendedData(UpdateExtendedDataRequest request) {
            return base.Channel.UpdateExtendedData(request);
        }
        
        /// <remarks/>
        public System.Xml.Linq.XElement UpdateExtendedData(string Key, string Field, string Value, string Display, string Color) {
            UpdateExtendedDataRequest inValue = new UpdateExtendedDataRequest();
            inValue.Body = new UpdateExtendedDataRequestBody();
            inValue.Body.Key = Key;
            inValue.Body.Field = Field;
            inValue.Body.Value = Value;
            inValue.Body.Display = Display;
            inValue.Body.Color = Color;
            UpdateExtendedDataResponse retVal = ((VersusTech.VersusService)(this)).UpdateExtendedData(inValue);
            return retVal.Body.UpdateExtendedDataResult;
        }
    }

	[System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class AddUpdateNameRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="AddUpdateName", Namespace="http://www.versustech.com", Order=0)]
        public Elledor.Web.CommandServer.VersusTech.AddUpdateNameRequestBody Body;
        
        public AddUpdateNameRequest() {
        }
        
        public AddUpdateNameRequest(Elledor.Web.CommandServer.VersusTech.AddUpdateNameRequestBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.versustech.com")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class AddUpdateNameRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Mode;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Initials;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string FirstName;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string LastName;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string NamePhonetic;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string ApptTime;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string Phone;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string Notes;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string Email;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string PagerCode;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string Picture;
        
        public AddUpdateNameRequestBody() {
        }
        
        public AddUpdateNameRequestBody(
                    string Mode, 
                    string Initials, 
                    string FirstName, 
                    string LastName, 
                    string NamePhonetic, 
                    string ApptTime, 
                    string Phone, 
                    string Notes, 
                    string Email, 
                    string PagerCode, 
                    string Picture) {
            this.Mode = Mode;
            this.Initials = Initials;
            this.FirstName = FirstName;
            this.LastName = LastName;
            this.NamePhonetic = NamePhonetic;
            this.ApptTime = ApptTime;
            this.Phone = Phone;
            this.Notes = Notes;
            this.Email = Email;
            this.PagerCode = PagerCode;
            this.Picture = Picture;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class AddUpdateNameResponse {
    
        [System.ServiceModel.MessageBodyMemberAttribute(Name="AddUpdateNameResponse", Namespace="http://www.versustech.com", Order=0)]
        public Elledor.Web.CommandServer.VersusTech.AddUpdateNameResponseBody Body;
        
        public AddUpdateNameResponse() {
        }
        
        public AddUpdateNameResponse(Elledor.Web.CommandServer.VersusTech.AddUpdateNameResponseBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.versustech.com")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class AddUpdateNameResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement AddUpdateNameResult;
        
        public AddUpdateNameResponseBody() {
        }
        
        public AddUpdateNameResponseBody(System.Xml.Linq.XElement AddUpdateNameResult) {
            this.AddUpdateNameResult = AddUpdateNameResult;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class UpdateExtendedDataRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UpdateExtendedData", Namespace="http://www.versustech.com", Order=0)]
        public Elledor.Web.CommandServer.VersusTech.UpdateExtendedDataRequestBody Body;
        
        public UpdateExtendedDataRequest() {
        }
        
        public UpdateExtendedDataRequest(Elledor.Web.CommandServer.VersusTech.UpdateExtendedDataRequestBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.versustech.com")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class UpdateExtendedDataRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Key;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Field;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string Value;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string Display;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string Color;
        
        public UpdateExtendedDataRequestBody() {
        }
        
        public UpdateExtendedDataRequestBody(string Key, string Field, string Value, string Display, string Color) {
            this.Key = Key;
            this.Field = Field;
            this.Value = Value;
            this.Display = Display;
            this.Color = Color;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class UpdateExtendedDataResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UpdateExtendedDataResponse", Namespace="http://www.versustech.com", Order=0)]
        public Elledor.Web.CommandServer.VersusTech.UpdateExtendedDataResponseBody Body;
        
        public UpdateExtendedDataResponse() {
        }
        
        public UpdateExtendedDataResponse(Elledor.Web.CommandServer.VersusTech.UpdateExtendedDataResponseBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.versustech.com")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class UpdateExtendedDataResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public System.Xml.Linq.XElement UpdateExtendedDataResult;
        
        public UpdateExtendedDataResponseBody() {
        }
        
        public UpdateExtendedDataResponseBody(System.Xml.Linq.XElement UpdateExtendedDataResult) {
            this.UpdateExtendedDataResult = UpdateExtendedDataResult;
        }
    }
}
