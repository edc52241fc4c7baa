using renmeRia.Connector.Extensions;

namespace renmeRia.Connector.Data {
	/// <summary>
	/// 'esl_signer'.<br />
	/// 
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute()]
	[Microsoft.Xrm.Sdk.Client.EntityLogicalNameAttribute("esl_signer")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.Diagnostics.DebuggerDisplayAttribute("{esl_name} ({esl_signingorder})")]
	public class esl_signer : Microsoft.Xrm.Sdk.Entity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged {
		
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public esl_signer() : 
				base(EntityLogicalName) {
		}
		
		public const string EntityLogicalName = "esl_signer";

		public const int EntityTypeCode = 10014;

		#region Attributes

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
		
		private void OnPropertyChanged(string propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void OnPropertyChanging(string propertyName) {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, new System.ComponentModel.PropertyChangingEventArgs(propertyName));
			}
		}

		/// <summary>
		/// 'CreatedOn'.<br />
		/// Date and time when the record was created.
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("createdon")]
		public System.Nullable<System.DateTime> CreatedOn {
			get {
				return this.GetAttributeValue<System.Nullable<System.DateTime>>("createdon");
			}
		}
		
		/// <summary>
		/// [Optional] 'esl_Answer1'.<br />
		/// The answer to the first question during authentication challenge.
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_answer1")]
		public string esl_answer1 {
			get {
				return this.GetAttributeValue<string>("esl_answer1");
			}
			set {
				this.OnPropertyChanging("esl_answer1");
				this.SetAttributeValue("esl_answer1", value);
				this.OnPropertyChanged("esl_answer1");
			}
		}
		
		/// <summary>
		/// [Optional] 'esl_Answer2'.<br />
		/// The answer to the second question during authentication challenge.
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_answer2")]
		public string esl_answer2 {
			get {
				return this.GetAttributeValue<string>("esl_answer2");
			}
			set {
				this.OnPropertyChanging("esl_answer2");
				this.SetAttributeValue("esl_answer2", value);
				this.OnPropertyChanged("esl_answer2");
			}
		}
		
		/// <summary>
		/// 'esl_AuthenticationMethod'.<br />
		/// Signer authentication type: ID only | Questions
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_authenticationmethod")]
		public Microsoft.Xrm.Sdk.OptionSetValue esl_authenticationmethod {
			get {
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.OptionSetValue>("esl_authenticationmethod");
			}
			set {
				this.OnPropertyChanging("esl_authenticationmethod");
				this.SetAttributeValue("esl_authenticationmethod", (value == null) ? null : new Microsoft.Xrm.Sdk.OptionSetValue(value.Value));
				this.OnPropertyChanged("esl_authenticationmethod");
			}
		}
		
		/// <summary>
		/// 'esl_AutoPrepareWithTextTag'.<br />
		/// Automatically prepare document with text tags
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_autopreparewithtexttag")]
		public System.Nullable<bool> esl_autopreparewithtexttag {
			get {
				return this.GetAttributeValue<System.Nullable<bool>>("esl_autopreparewithtexttag");
			}
			set {
				this.OnPropertyChanging("esl_autopreparewithtexttag");
				this.SetAttributeValue("esl_autopreparewithtexttag", value);
				this.OnPropertyChanged("esl_autopreparewithtexttag");
			}
		}
		
		/// <summary>
		/// [Optional] 'esl_Company'.<br />
		/// Signer's company
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_company")]
		public string esl_company {
			get {
				return this.GetAttributeValue<string>("esl_company");
			}
			set {
				this.OnPropertyChanging("esl_company");
				this.SetAttributeValue("esl_company", value);
				this.OnPropertyChanged("esl_company");
			}
		}
		
		/// <summary>
		/// [Optional] 'esl_ContactId'.<br />
		/// The associated contact of the signer
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_contactid")]
		public Microsoft.Xrm.Sdk.EntityReference esl_contactId {
			get {
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.EntityReference>("esl_contactid");
			}
			set {
				this.OnPropertyChanging("esl_contactId");
				this.SetAttributeValue("esl_contactid", value);
				this.OnPropertyChanged("esl_contactId");
			}
		}
		
		/// <summary>
		/// 'esl_DeliveryOption'.<br />
		/// Indicate whether we should send the UI link to the signer
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_deliveryoption")]
		public System.Nullable<bool> esl_deliveryoption {
			get {
				return this.GetAttributeValue<System.Nullable<bool>>("esl_deliveryoption");
			}
			set {
				this.OnPropertyChanging("esl_deliveryoption");
				this.SetAttributeValue("esl_deliveryoption", value);
				this.OnPropertyChanged("esl_deliveryoption");
			}
		}
		
		/// <summary>
		/// [Optional] 'esl_EmailAddress'.<br />
		/// Signer's email address
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_emailaddress")]
		public string esl_emailaddress {
			get {
				return this.GetAttributeValue<string>("esl_emailaddress");
			}
			set {
				this.OnPropertyChanging("esl_emailaddress");
				this.SetAttributeValue("esl_emailaddress", value);
				this.OnPropertyChanged("esl_emailaddress");
			}
		}
		
		/// <summary>
		/// 'esl_eslSignerId'.<br />
		/// Signer ID from Esl Server
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_eslsignerid")]
		public string esl_eslsignerid {
			get {
				return this.GetAttributeValue<string>("esl_eslsignerid");
			}
			set {
				this.OnPropertyChanging("esl_eslsignerid");
				this.SetAttributeValue("esl_eslsignerid", value);
				this.OnPropertyChanged("esl_eslsignerid");
			}
		}
		
		/// <summary>
		/// [Optional] 'esl_FirstName'.<br />
		/// The signer's first name
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_firstname")]
		public string esl_firstname {
			get {
				return this.GetAttributeValue<string>("esl_firstname");
			}
			set {
				this.OnPropertyChanging("esl_firstname");
				this.SetAttributeValue("esl_firstname", value);
				this.OnPropertyChanged("esl_firstname");
			}
		}
		
		/// <summary>
		/// 'esl_IsPackageOwner'.<br />
		/// Indicate if the signer is the owner
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_ispackageowner")]
		public System.Nullable<bool> esl_ispackageowner {
			get {
				return this.GetAttributeValue<System.Nullable<bool>>("esl_ispackageowner");
			}
			set {
				this.OnPropertyChanging("esl_ispackageowner");
				this.SetAttributeValue("esl_ispackageowner", value);
				this.OnPropertyChanged("esl_ispackageowner");
			}
		}
		
		/// <summary>
		/// [Optional] 'esl_LastName'.<br />
		/// The signer's last name
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_lastname")]
		public string esl_lastname {
			get {
				return this.GetAttributeValue<string>("esl_lastname");
			}
			set {
				this.OnPropertyChanging("esl_lastname");
				this.SetAttributeValue("esl_lastname", value);
				this.OnPropertyChanged("esl_lastname");
			}
		}
		
		/// <summary>
		/// [Optional] 'esl_LeadId'.<br />
		/// The associated lead of the signer
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_leadid")]
		public Microsoft.Xrm.Sdk.EntityReference esl_leadId {
			get {
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.EntityReference>("esl_leadid");
			}
			set {
				this.OnPropertyChanging("esl_leadId");
				this.SetAttributeValue("esl_leadid", value);
				this.OnPropertyChanged("esl_leadId");
			}
		}
		
		/// <summary>
		/// [Optional] 'esl_MaskAnswer1'.<br />
		/// Indicate if we should mask the answer to question 1
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_maskanswer1")]
		public System.Nullable<bool> esl_maskanswer1 {
			get {
				return this.GetAttributeValue<System.Nullable<bool>>("esl_maskanswer1");
			}
			set {
				this.OnPropertyChanging("esl_maskanswer1");
				this.SetAttributeValue("esl_maskanswer1", value);
				this.OnPropertyChanged("esl_maskanswer1");
			}
		}
		
		/// <summary>
		/// [Optional] 'esl_MaskAnswer2'.<br />
		/// Indicate if we should mask the answer to question 2
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_maskanswer2")]
		public System.Nullable<bool> esl_maskanswer2 {
			get {
				return this.GetAttributeValue<System.Nullable<bool>>("esl_maskanswer2");
			}
			set {
				this.OnPropertyChanging("esl_maskanswer2");
				this.SetAttributeValue("esl_maskanswer2", value);
				this.OnPropertyChanged("esl_maskanswer2");
			}
		}
		
		/// <summary>
		/// [Optional] 'esl_Message'.<br />
		/// The message to the signer from the initiator ier or package admin
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_message")]
		public string esl_message {
			get {
				return this.GetAttributeValue<string>("esl_message");
			}
			set {
				this.OnPropertyChanging("esl_message");
				this.SetAttributeValue("esl_message", value);
				this.OnPropertyChanged("esl_message");
			}
		}
		
		/// <summary>
		/// [Required] 'esl_Name'.<br />
		/// Name of the Signer
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_name")]
		public string esl_name {
			get {
				return this.GetAttributeValue<string>("esl_name");
			}
			set {
				this.OnPropertyChanging("esl_name");
				this.SetAttributeValue("esl_name", value);
				this.OnPropertyChanged("esl_name");
			}
		}
		
		/// <summary>
		/// [Required] 'esl_PackageId'.<br />
		/// The associated signature package containing the signer
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_packageid")]
		public Microsoft.Xrm.Sdk.EntityReference esl_packageId {
			get {
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.EntityReference>("esl_packageid");
			}
			set {
				this.OnPropertyChanging("esl_packageId");
				this.SetAttributeValue("esl_packageid", value);
				this.OnPropertyChanged("esl_packageId");
			}
		}
		
		/// <summary>
		/// [Optional] 'esl_PlaceHolder'.<br />
		/// The placeholder page
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_placeholder")]
		public string esl_placeholder {
			get {
				return this.GetAttributeValue<string>("esl_placeholder");
			}
			set {
				this.OnPropertyChanging("esl_placeholder");
				this.SetAttributeValue("esl_placeholder", value);
				this.OnPropertyChanged("esl_placeholder");
			}
		}
		
		/// <summary>
		/// [Optional] 'esl_Question1'.<br />
		/// The first question during authentication challenge.
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_question1")]
		public string esl_question1 {
			get {
				return this.GetAttributeValue<string>("esl_question1");
			}
			set {
				this.OnPropertyChanging("esl_question1");
				this.SetAttributeValue("esl_question1", value);
				this.OnPropertyChanged("esl_question1");
			}
		}
		
		/// <summary>
		/// [Optional] 'esl_Question2'.<br />
		/// The second question during authentication challenge.
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_question2")]
		public string esl_question2 {
			get {
				return this.GetAttributeValue<string>("esl_question2");
			}
			set {
				this.OnPropertyChanging("esl_question2");
				this.SetAttributeValue("esl_question2", value);
				this.OnPropertyChanged("esl_question2");
			}
		}
		
		/// <summary>
		/// 'esl_Reassign'.<br />
		/// Indicate to the signer that the package has been reassigned.
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_reassign")]
		public System.Nullable<bool> esl_reassign {
			get {
				return this.GetAttributeValue<System.Nullable<bool>>("esl_reassign");
			}
			set {
				this.OnPropertyChanging("esl_reassign");
				this.SetAttributeValue("esl_reassign", value);
				this.OnPropertyChanged("esl_reassign");
			}
		}
		
		/// <summary>
		/// [Optional] 'esl_RoleId'.<br />
		/// Current membership type
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_roleid")]
		public string esl_roleid {
			get {
				return this.GetAttributeValue<string>("esl_roleid");
			}
			set {
				this.OnPropertyChanging("esl_roleid");
				this.SetAttributeValue("esl_roleid", value);
				this.OnPropertyChanged("esl_roleid");
			}
		}
		
		/// <summary>
		/// Unique identifier for Signer entity.
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_signerid")]
		public System.Nullable<System.Guid> esl_signerId {
			get {
				return this.GetAttributeValue<System.Nullable<System.Guid>>("esl_signerid");
			}
			set {
				this.OnPropertyChanging("esl_signerId");
				this.SetAttributeValue("esl_signerid", value);
				if (value.HasValue) {
					base.Id = value.Value;
				}
				else {
					base.Id = System.Guid.Empty;
				}
				this.OnPropertyChanged("esl_signerId");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_signerid")]
		public override System.Guid Id {
			get {
				return base.Id;
			}
			set {
				this.esl_signerId = value;
			}
		}
		
		/// <summary>
		/// [Optional] 'esl_SignerLabelId'.<br />
		/// The associated signing order label. This is intended for use by scripts for setting signing orders.
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_signerlabelid")]
		public Microsoft.Xrm.Sdk.EntityReference esl_signerlabelId {
			get {
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.EntityReference>("esl_signerlabelid");
			}
			set {
				this.OnPropertyChanging("esl_signerlabelId");
				this.SetAttributeValue("esl_signerlabelid", value);
				this.OnPropertyChanged("esl_signerlabelId");
			}
		}
		
		/// <summary>
		/// 'esl_SignerStatus'.<br />
		/// 
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_signerstatus")]
		public string esl_signerstatus {
			get {
				return this.GetAttributeValue<string>("esl_signerstatus");
			}
			set {
				this.OnPropertyChanging("esl_signerstatus");
				this.SetAttributeValue("esl_signerstatus", value);
				this.OnPropertyChanged("esl_signerstatus");
			}
		}
		
		/// <summary>
		/// 'esl_SignerType'.<br />
		/// How the signer is registered: contact | user | lead
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_signertype")]
		public Microsoft.Xrm.Sdk.OptionSetValue esl_signertype {
			get {
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.OptionSetValue>("esl_signertype");
			}
			set {
				this.OnPropertyChanging("esl_signertype");
				this.SetAttributeValue("esl_signertype", (value == null) ? null : new Microsoft.Xrm.Sdk.OptionSetValue(value.Value));
				this.OnPropertyChanged("esl_signertype");
			}
		}
		
		/// <summary>
		/// 'esl_SigningOrder'.<br />
		/// Order of the Signer to sign
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_signingorder")]
		public System.Nullable<int> esl_signingorder {
			get {
				return this.GetAttributeValue<System.Nullable<int>>("esl_signingorder");
			}
			set {
				this.OnPropertyChanging("esl_signingorder");
				this.SetAttributeValue("esl_signingorder", value);
				this.OnPropertyChanged("esl_signingorder");
			}
		}
		
		/// <summary>
		/// 'esl_SigningStatus'.<br />
		/// The signing status of the signer.
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_signingstatus")]
		public Microsoft.Xrm.Sdk.OptionSetValue esl_signingstatus {
			get {
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.OptionSetValue>("esl_signingstatus");
			}
			set {
				this.OnPropertyChanging("esl_signingstatus");
				if ((value == null)) {
					this.SetAttributeValue("esl_signingstatus", null);
				}
				else {
					this.SetAttributeValue("esl_signingstatus", new Microsoft.Xrm.Sdk.OptionSetValue(value.Value));
				}
				this.OnPropertyChanged("esl_signingstatus");
			}
		}
		
		/// <summary>
		/// 'esl_SigningStatusModifiedDate'.<br />
		/// The last status change date of signer.
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_signingstatusmodifieddate")]
		public System.Nullable<System.DateTime> esl_signingstatusmodifieddate {
			get {
				return this.GetAttributeValue<System.Nullable<System.DateTime>>("esl_signingstatusmodifieddate");
			}
			set {
				this.OnPropertyChanging("esl_signingstatusmodifieddate");
				this.SetAttributeValue("esl_signingstatusmodifieddate", value);
				this.OnPropertyChanged("esl_signingstatusmodifieddate");
			}
		}
		
		/// <summary>
		/// [Optional] 'esl_SmsPhone'.<br />
		/// Phone number for SMS signing
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_smsphone")]
		public string esl_smsphone {
			get {
				return this.GetAttributeValue<string>("esl_smsphone");
			}
			set {
				this.OnPropertyChanging("esl_smsphone");
				this.SetAttributeValue("esl_smsphone", value);
				this.OnPropertyChanged("esl_smsphone");
			}
		}
		
		/// <summary>
		/// [Optional] 'esl_Title'.<br />
		/// The signer's title
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_title")]
		public string esl_title {
			get {
				return this.GetAttributeValue<string>("esl_title");
			}
			set {
				this.OnPropertyChanging("esl_title");
				this.SetAttributeValue("esl_title", value);
				this.OnPropertyChanged("esl_title");
			}
		}
		
		/// <summary>
		/// [Optional] 'esl_UserId'.<br />
		/// The associated system user of the signer
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_userid")]
		public Microsoft.Xrm.Sdk.EntityReference esl_userId {
			get {
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.EntityReference>("esl_userid");
			}
			set {
				this.OnPropertyChanging("esl_userId");
				this.SetAttributeValue("esl_userid", value);
				this.OnPropertyChanged("esl_userId");
			}
		}
		
		/// <summary>
		/// 'ModifiedOn'.<br />
		/// Date and time when the record was modified.
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("modifiedon")]
		public System.Nullable<System.DateTime> ModifiedOn {
			get {
				return this.GetAttributeValue<System.Nullable<System.DateTime>>("modifiedon");
			}
		}
		
		/// <summary>
		/// 'OrganizationId'.<br />
		/// Unique identifier of the organization associated with the entity.
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("organizationid")]
		public Microsoft.Xrm.Sdk.EntityReference OrganizationId {
			get {
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.EntityReference>("organizationid");
			}
		}
		
		/// <summary>
		/// 'statecode'.<br />
		/// State of the signer record.
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("statecode")]
		public esl_signerState? statecode {
			get {
				Microsoft.Xrm.Sdk.OptionSetValue optionSet = this.GetAttributeValue<Microsoft.Xrm.Sdk.OptionSetValue>("statecode");
				if ((optionSet != null)) {
					return ((esl_signerState)(System.Enum.ToObject(typeof(esl_signerState), optionSet.Value)));
				}
				else {
					return null;
				}
			}
			set {
				this.OnPropertyChanging("statecode");
				if ((value == null)) {
					this.SetAttributeValue("statecode", null);
				}
				else {
					this.SetAttributeValue("statecode", new Microsoft.Xrm.Sdk.OptionSetValue(((int)(value))));
				}
				this.OnPropertyChanged("statecode");
			}
		}
		
		/// <summary>
		/// 'statuscode'.<br />
		/// Reason for the status of the signer record.
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("statuscode")]
		public Microsoft.Xrm.Sdk.OptionSetValue statuscode {
			get {
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.OptionSetValue>("statuscode");
			}
			set {
				this.OnPropertyChanging("statuscode");
				if ((value == null)) {
					this.SetAttributeValue("statuscode", null);
				}
				else {
					this.SetAttributeValue("statuscode", new Microsoft.Xrm.Sdk.OptionSetValue(value.Value));
				}
				this.OnPropertyChanged("statuscode");
			}
		}
		
		/// <summary>
		/// N:1, 'esl_contact_signers'
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_contactid")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("esl_contact_signers")]
		public renmeRia.Connector.Data.Contact esl_contact_signers {
			get {
				return this.GetRelatedEntity<renmeRia.Connector.Data.Contact>("esl_contact_signers", null);
			}
			set {
				this.OnPropertyChanging("esl_contact_signers");
				this.SetRelatedEntity<renmeRia.Connector.Data.Contact>("esl_contact_signers", null, value);
				this.OnPropertyChanged("esl_contact_signers");
			}
		}
		
		/// <summary>
		/// N:1, 'esl_lead_signer'
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_leadid")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("esl_lead_signer")]
		public renmeRia.Connector.Data.Lead esl_lead_signer {
			get {
				return this.GetRelatedEntity<renmeRia.Connector.Data.Lead>("esl_lead_signer", null);
			}
			set {
				this.OnPropertyChanging("esl_lead_signer");
				this.SetRelatedEntity<renmeRia.Connector.Data.Lead>("esl_lead_signer", null, value);
				this.OnPropertyChanged("esl_lead_signer");
			}
		}
		
		/// <summary>
		/// N:1, 'esl_package_signer'
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_packageid")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("esl_package_signer")]
		public renmeRia.Connector.Data.esl_package esl_package_signer {
			get {
				return this.GetRelatedEntity<renmeRia.Connector.Data.esl_package>("esl_package_signer", null);
			}
			set {
				this.OnPropertyChanging("esl_package_signer");
				this.SetRelatedEntity<renmeRia.Connector.Data.esl_package>("esl_package_signer", null, value);
				this.OnPropertyChanged("esl_package_signer");
			}
		}
		
		/// <summary>
		/// N:1, 'esl_signerlabel_signer'
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_signerlabelid")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("esl_signerlabel_signer")]
		public renmeRia.Connector.Data.esl_signerlabel esl_signerlabel_signer {
			get {
				return this.GetRelatedEntity<renmeRia.Connector.Data.esl_signerlabel>("esl_signerlabel_signer", null);
			}
			set {
				this.OnPropertyChanging("esl_signerlabel_signer");
				this.SetRelatedEntity<renmeRia.Connector.Data.esl_signerlabel>("esl_signerlabel_signer", null, value);
				this.OnPropertyChanged("esl_signerlabel_signer");
			}
		}
		
		/// <summary>
		/// N:1, 'esl_systemuser_signers'
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_userid")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("esl_systemuser_signers")]
		public renmeRia.Connector.Data.SystemUser esl_systemuser_signers {
			get {
				return this.GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("esl_systemuser_signers", null);
			}
			set {
				this.OnPropertyChanging("esl_systemuser_signers");
				this.SetRelatedEntity<renmeRia.Connector.Data.SystemUser>("esl_systemuser_signers", null, value);
				this.OnPropertyChanged("esl_systemuser_signers");
			}
		}
		
		/// <summary>
		/// N:1, 'lk_esl_signer_createdby'
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("createdby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_signer_createdby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_signer_createdby {
			get {
				return this.GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_signer_createdby", null);
			}
		}
		
		/// <summary>
		/// N:1, 'lk_esl_signer_createdonbehalfby'
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("createdonbehalfby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_signer_createdonbehalfby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_signer_createdonbehalfby {
			get {
				return this.GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_signer_createdonbehalfby", null);
			}
		}
		
		/// <summary>
		/// N:1, 'lk_esl_signer_modifiedby'
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("modifiedby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_signer_modifiedby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_signer_modifiedby {
			get {
				return this.GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_signer_modifiedby", null);
			}
		}
		
		/// <summary>
		/// N:1, 'lk_esl_signer_modifiedonbehalfby'
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("modifiedonbehalfby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_signer_modifiedonbehalfby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_signer_modifiedonbehalfby {
			get {
				return this.GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_signer_modifiedonbehalfby", null);
			}
		}

		#endregion

		#region renmeRia Custom Properties

		public esl_package Package { get; set; }

		public esl_signerlabel Label => esl_signerlabel_signer;

		public string FullName => $"{esl_firstname} {esl_lastname}";

		/// <summary>
		/// Check if basic info is accomplished.
		/// </summary>
		/// <returns></returns>
		public bool HasEmptyBasicInfo() {
			return string.IsNullOrWhiteSpace(esl_emailaddress) ||
				   string.IsNullOrWhiteSpace(esl_firstname) ||
				   string.IsNullOrWhiteSpace(esl_lastname);
		}

		/// <summary>
		/// Check if first authentication question is accomplished.
		/// </summary>
		/// <returns></returns>
		public bool HasIncompleteQuestion1() {
			return string.IsNullOrWhiteSpace(esl_question1) || string.IsNullOrWhiteSpace(esl_answer1);
		}

		/// <summary>
		/// Check if second authentication question is accomplished.
		/// </summary>
		/// <returns></returns>
		public bool HasIncompleteQuestion2() {
			return !string.IsNullOrWhiteSpace(esl_question2) && string.IsNullOrWhiteSpace(esl_answer2);
		}

		public SignerSigningStatus SigningStatus =>
			esl_signingstatus?.Value.ToEnum<SignerSigningStatus>() ?? SignerSigningStatus.NoActionTaken;

		/// <summary>
		/// Returns the related entity reference based on the given type.
		/// </summary>
		/// <param name="recordType">Type of the record (contact/lead/user).</param>
		/// <returns></returns>
		public Microsoft.Xrm.Sdk.EntityReference GetRelatedRecord(string recordType) {
			Microsoft.Xrm.Sdk.EntityReference recordRef = null;

			// Determine the related record type and id.
			if (recordType == "contact" && esl_signertype.Value == renmeRia.Connector.Data.esl_signertype.Contact.ToInt()) {
				recordRef = esl_contactId;
			} else if (recordType == "lead" && esl_signertype.Value == renmeRia.Connector.Data.esl_signertype.Lead.ToInt()) {
				recordRef = esl_leadId;
			} else if (recordType == "systemuser" && esl_signertype.Value == renmeRia.Connector.Data.esl_signertype.User.ToInt()) {
				recordRef = esl_userId;
			}

			return recordRef;
		}

		/// <summary>
		/// Returns the related entity reference based on the signer type.
		/// </summary>
		/// <returns></returns>
		public Microsoft.Xrm.Sdk.EntityReference GetRelatedRecord() {
			string type = string.Empty;
			System.Guid guid = System.Guid.Empty;

			// Determine the related record type and id.
			if (esl_signertype.Value == renmeRia.Connector.Data.esl_signertype.Contact.ToInt()) {
				guid = esl_contactId.Id;
				type = "contact";
			} else if (esl_signertype.Value == renmeRia.Connector.Data.esl_signertype.Lead.ToInt()) {
				guid = esl_leadId.Id;
				type = "lead";
			} else if (esl_signertype.Value == renmeRia.Connector.Data.esl_signertype.User.ToInt()) {
				guid = esl_userId.Id;
				type = "systemuser";
			}

			return guid == System.Guid.Empty ? null : new Microsoft.Xrm.Sdk.EntityReference(type, guid);
		}

		#endregion
	}
}
