using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
using Microsoft.Xrm.Sdk.Messages;
using Microsoft.Xrm.Sdk.Query;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace renmeRia.Connector.Data
{
	/// <summary>
	/// Stores signer information attached to a template (TemplateID).
	/// </summary>
	[DataContract, EntityLogicalName("esl_templatesigner")]
	[GeneratedCode("CrmSvcUtil", "8.2.0.749")]
	
	public class esl_templatesigner : Entity, INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public esl_templatesigner() : 
				base(EntityLogicalName)
		{
		}
		
		public const string EntityLogicalName = "esl_templatesigner";

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

		
		/// <summary>
		/// Safe delegate invocation of the PropertyChanged event.
		/// </summary>
		private void OnPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Safe delegate invocation of the PropertyChanging event.
		/// </summary>
		private void OnPropertyChanging(string propertyName)
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Unique identifier for entity instances
		/// </summary>
		public const int EntityTypeCode = 10018;
		
		/// <summary>
		/// Date and time when the record was created.
		/// </summary>
		[AttributeLogicalName("createdon")]

		public System.Nullable<System.DateTime> CreatedOn
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.DateTime>>("createdon");
			}
		}

		/// <summary>
		/// Pre-filled answer
		/// </summary>
		[AttributeLogicalName("esl_answer1")]

		public string esl_answer1
		{
			get
			{
				return this.GetAttributeValue<string>("esl_answer1");
			}
			set
			{
				this.OnPropertyChanging("esl_answer1");
				this.SetAttributeValue("esl_answer1", value);
				this.OnPropertyChanged("esl_answer1");
			}
		}

		/// <summary>
		/// Pre-filled answer
		/// </summary>
		[AttributeLogicalName("esl_answer2")]

		public string esl_answer2
		{
			get
			{
				return this.GetAttributeValue<string>("esl_answer2");
			}
			set
			{
				this.OnPropertyChanging("esl_answer2");
				this.SetAttributeValue("esl_answer2", value);
				this.OnPropertyChanged("esl_answer2");
			}
		}

		/// <summary>
		/// Select the authentication method for the signer. Email is the default setting.
		/// </summary>
		[AttributeLogicalName("esl_authenticationmethod")]

		public OptionSetValue esl_authenticationmethod
		{
			get
			{
				return this.GetAttributeValue<OptionSetValue>("esl_authenticationmethod");
			}
			set
			{
				this.OnPropertyChanging("esl_authenticationmethod");
				this.SetAttributeValue("esl_authenticationmethod", (value == null) ? null : new OptionSetValue(value.Value));
				this.OnPropertyChanged("esl_authenticationmethod");
			}
		}

		/// <summary>
		/// Automatically prepare the document when a specific tag (such as a signature) is detected?
		/// </summary>
		[AttributeLogicalName("esl_autopreparewithtexttag")]

		public bool? esl_autopreparewithtexttag
		{
			get
			{
				return this.GetAttributeValue<bool?>("esl_autopreparewithtexttag");
			}
			set
			{
				this.OnPropertyChanging("esl_autopreparewithtexttag");
				this.SetAttributeValue("esl_autopreparewithtexttag", value);
				this.OnPropertyChanged("esl_autopreparewithtexttag");
			}
		}

		/// <summary>
		/// Company the signer works for.
		/// </summary>
		[AttributeLogicalName("esl_company")]

		public string esl_company
		{
			get
			{
				return this.GetAttributeValue<string>("esl_company");
			}
			set
			{
				this.OnPropertyChanging("esl_company");
				this.SetAttributeValue("esl_company", value);
				this.OnPropertyChanged("esl_company");
			}
		}

		/// <summary>
		/// Contact responsible for this record.
		/// </summary>
		[AttributeLogicalName("esl_contactid")]

		public Microsoft.Xrm.Sdk.EntityReference esl_contactId
		{
			get
			{
				return this.GetAttributeValue<EntityReference>("esl_contactid");
			}
			set
			{
				this.OnPropertyChanging("esl_contactId");
				this.SetAttributeValue("esl_contactid", value);
				this.OnPropertyChanged("esl_contactId");
			}
		}

		/// <summary>
		/// Select if this signer should receive the complete document when signing this package.
		/// </summary>
		[AttributeLogicalName("esl_deliveryoption")]

		public bool? esl_deliveryoption
		{
			get
			{
				return this.GetAttributeValue<bool?>("esl_deliveryoption");
			}
			set
			{
				this.OnPropertyChanging("esl_deliveryoption");
				this.SetAttributeValue("esl_deliveryoption", value);
				this.OnPropertyChanged("esl_deliveryoption");
			}
		}

		/// <summary>
		/// Email address where the signer receives the invitation to sign.
		/// </summary>
		[AttributeLogicalName("esl_emailaddress")]

		public string esl_emailaddress
		{
			get
			{
				return this.GetAttributeValue<string>("esl_emailaddress");
			}
			set
			{
				this.OnPropertyChanging("esl_emailaddress");
				this.SetAttributeValue("esl_emailaddress", value);
				this.OnPropertyChanged("esl_emailaddress");
			}
		}

		/// <summary>
		/// Signer's first name.
		/// </summary>
		[AttributeLogicalName("esl_firstname")]

		public string esl_firstname
		{
			get
			{
				return this.GetAttributeValue<string>("esl_firstname");
			}
			set
			{
				this.OnPropertyChanging("esl_firstname");
				this.SetAttributeValue("esl_firstname", value);
				this.OnPropertyChanged("esl_firstname");
			}
		}

		/// <summary>
		/// Select if this signer can select an option to download the completed, signed document.
		/// </summary>
		[AttributeLogicalName("esl_ispackageowner")]

		public bool? esl_ispackageowner
		{
			get
			{
				return this.GetAttributeValue<bool?>("esl_ispackageowner");
			}
			set
			{
				this.OnPropertyChanging("esl_ispackageowner");
				this.SetAttributeValue("esl_ispackageowner", value);
				this.OnPropertyChanged("esl_ispackageowner");
			}
		}

		/// <summary>
		/// Signer's last name.
		/// </summary>
		[AttributeLogicalName("esl_lastname")]

		public string esl_lastname
		{
			get
			{
				return this.GetAttributeValue<string>("esl_lastname");
			}
			set
			{
				this.OnPropertyChanging("esl_lastname");
				this.SetAttributeValue("esl_lastname", value);
				this.OnPropertyChanged("esl_lastname");
			}
		}

		/// <summary>
		/// Lead responsible for this record.
		/// </summary>
		[AttributeLogicalName("esl_leadid")]

		public Microsoft.Xrm.Sdk.EntityReference esl_leadId
		{
			get
			{
				return this.GetAttributeValue<EntityReference>("esl_leadid");
			}
			set
			{
				this.OnPropertyChanging("esl_leadId");
				this.SetAttributeValue("esl_leadid", value);
				this.OnPropertyChanged("esl_leadId");
			}
		}

		/// <summary>
		/// Mask answer.
		/// </summary>
		[AttributeLogicalName("esl_maskanswer1")]

		public bool? esl_maskanswer1
		{
			get
			{
				return this.GetAttributeValue<bool?>("esl_maskanswer1");
			}
			set
			{
				this.OnPropertyChanging("esl_maskanswer1");
				this.SetAttributeValue("esl_maskanswer1", value);
				this.OnPropertyChanged("esl_maskanswer1");
			}
		}

		/// <summary>
		/// Mask answer.
		/// </summary>
		[AttributeLogicalName("esl_maskanswer2")]

		public bool? esl_maskanswer2
		{
			get
			{
				return this.GetAttributeValue<bool?>("esl_maskanswer2");
			}
			set
			{
				this.OnPropertyChanging("esl_maskanswer2");
				this.SetAttributeValue("esl_maskanswer2", value);
				this.OnPropertyChanged("esl_maskanswer2");
			}
		}

		/// <summary>
		/// Custom message that the system sends to the signer who is currently performing actions on the document.
		/// </summary>
		[AttributeLogicalName("esl_message")]

		public string esl_message
		{
			get
			{
				return this.GetAttributeValue<string>("esl_message");
			}
			set
			{
				this.OnPropertyChanging("esl_message");
				this.SetAttributeValue("esl_message", value);
				this.OnPropertyChanged("esl_message");
			}
		}

		/// <summary>
		/// Name of the signer attached to the template
		/// </summary>
		[AttributeLogicalName("esl_name")]

		public string esl_name
		{
			get
			{
				return this.GetAttributeValue<string>("esl_name");
			}
			set
			{
				this.OnPropertyChanging("esl_name");
				this.SetAttributeValue("esl_name", value);
				this.OnPropertyChanged("esl_name");
			}
		}

		[AttributeLogicalName("esl_placeholder")]

		public string esl_placeholder
		{
			get
			{
				return this.GetAttributeValue<string>("esl_placeholder");
			}
			set
			{
				this.OnPropertyChanging("esl_placeholder");
				this.SetAttributeValue("esl_placeholder", value);
				this.OnPropertyChanged("esl_placeholder");
			}
		}

		[AttributeLogicalName("esl_question1")]

		public string esl_question1
		{
			get
			{
				return this.GetAttributeValue<string>("esl_question1");
			}
			set
			{
				this.OnPropertyChanging("esl_question1");
				this.SetAttributeValue("esl_question1", value);
				this.OnPropertyChanged("esl_question1");
			}
		}

		[AttributeLogicalName("esl_question2")]

		public string esl_question2
		{
			get
			{
				return this.GetAttributeValue<string>("esl_question2");
			}
			set
			{
				this.OnPropertyChanging("esl_question2");
				this.SetAttributeValue("esl_question2", value);
				this.OnPropertyChanged("esl_question2");
			}
		}

		/// <summary>
		/// Select if this signer can reassign this package to someone else.
		/// </summary>
		[AttributeLogicalName("esl_reassign")]

		public bool? esl_reassign
		{
			get
			{
				return this.GetAttributeValue<bool?>("esl_reassign");
			}
			set
			{
				this.OnPropertyChanging("esl_reassign");
				this.SetAttributeValue("esl_reassign", value);
				this.OnPropertyChanged("esl_reassign");
			}
		}

		/// <summary>
		/// Select the type of signer you want to include in the package.
		/// </summary>
		[AttributeLogicalName("esl_signertype")]

		public OptionSetValue esl_signertype
		{
			get
			{
				return this.GetAttributeValue<OptionSetValue>("esl_signertype");
			}
			set
			{
				this.OnPropertyChanging("esl_signertype");
				this.SetAttributeValue("esl_signertype", (value == null) ? null : new OptionSetValue(value.Value));
				this.OnPropertyChanged("esl_signertype");
			}
		}

		/// <summary>
		/// Specify order in which you would like the signer to receive the package, when applicable.
		/// </summary>
		[AttributeLogicalName("esl_signingorder")]

		public int? esl_signingorder
		{
			get
			{
				return this.GetAttributeValue<int?>("esl_signingorder");
			}
			set
			{
				this.OnPropertyChanging("esl_signingorder");
				this.SetAttributeValue("esl_signingorder", value);
				this.OnPropertyChanged("esl_signingorder");
			}
		}

		/// <summary>
		/// Cell phone where the signer is receives an SMS message inviting him/her to sign the package.
		/// </summary>
		[AttributeLogicalName("esl_smsphone")]

		public string esl_smsphone
		{
			get
			{
				return this.GetAttributeValue<string>("esl_smsphone");
			}
			set
			{
				this.OnPropertyChanging("esl_smsphone");
				this.SetAttributeValue("esl_smsphone", value);
				this.OnPropertyChanged("esl_smsphone");
			}
		}

		/// <summary>
		/// Select the template to use.
		/// </summary>
		[AttributeLogicalName("esl_templateid")]

		public Microsoft.Xrm.Sdk.EntityReference esl_templateId
		{
			get
			{
				return this.GetAttributeValue<EntityReference>("esl_templateid");
			}
			set
			{
				this.OnPropertyChanging("esl_templateId");
				this.SetAttributeValue("esl_templateid", value);
				this.OnPropertyChanged("esl_templateId");
			}
		}

		/// <summary>
		/// Unique identifier for Send Package Signer entity.
		/// </summary>
		[AttributeLogicalName("esl_templatesignerid")]

		public System.Nullable<System.Guid> esl_templatesignerId
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.Guid>>("esl_templatesignerid");
			}
			set
			{
				this.OnPropertyChanging("esl_templatesignerId");
				this.SetAttributeValue("esl_templatesignerid", value);
				if (value.HasValue)
				{
					base.Id = value.Value;
				}
				else
				{
					base.Id = System.Guid.Empty;
				}
				this.OnPropertyChanged("esl_templatesignerId");
			}
		}

		[AttributeLogicalName("esl_templatesignerid")]

		public override System.Guid Id
		{
			get
			{
				return base.Id;
			}
			set
			{
				this.esl_templatesignerId = value;
			}
		}

		/// <summary>
		/// Signer's title.
		/// </summary>
		[AttributeLogicalName("esl_title")]

		public string esl_title
		{
			get
			{
				return this.GetAttributeValue<string>("esl_title");
			}
			set
			{
				this.OnPropertyChanging("esl_title");
				this.SetAttributeValue("esl_title", value);
				this.OnPropertyChanged("esl_title");
			}
		}

		/// <summary>
		/// System User that this signer is prefilled with; will override username/pasword entered on user settings.
		/// </summary>
		[AttributeLogicalName("esl_userid")]

		public Microsoft.Xrm.Sdk.EntityReference esl_userId
		{
			get
			{
				return this.GetAttributeValue<EntityReference>("esl_userid");
			}
			set
			{
				this.OnPropertyChanging("esl_userId");
				this.SetAttributeValue("esl_userid", value);
				this.OnPropertyChanged("esl_userId");
			}
		}

		/// <summary>
		/// Date and time when the record was modified.
		/// </summary>
		[AttributeLogicalName("modifiedon")]

		public System.Nullable<System.DateTime> ModifiedOn
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.DateTime>>("modifiedon");
			}
		}

		/// <summary>
		/// Unique identifier of the organization with which the entity is associated.
		/// </summary>
		[AttributeLogicalName("organizationid")]

		public Microsoft.Xrm.Sdk.EntityReference OrganizationId
		{
			get
			{
				return this.GetAttributeValue<EntityReference>("organizationid");
			}
		}


		/// <summary>
		/// Shows whether the template signer is active or disabled.
		/// </summary>
		[AttributeLogicalName("statecode")]
		public esl_templatesignerState? statecode
		{
			get
			{
				OptionSetValue value = this.GetAttributeValue<OptionSetValue>("statecode");
				if ((value == null))
				{
					return ((esl_templatesignerState?)(null));
				}
				else
				{
					return ((esl_templatesignerState)(System.Enum.ToObject(typeof(esl_templatesignerState), value.Value)));
				}
			}
			set
			{
				this.OnPropertyChanging("statecode");
				if ((value == null))
				{
					this.SetAttributeValue("statecode", null);
				}
				else
				{
					this.SetAttributeValue("statecode", new Microsoft.Xrm.Sdk.OptionSetValue((int)value));
				}
				this.OnPropertyChanged("statecode");
			}
		}

		/// <summary>
		/// Reason for the status of the template signer
		/// </summary>
		[AttributeLogicalName("statuscode")]
		public OptionSetValue statuscode
		{
			get
			{
				return this.GetAttributeValue<OptionSetValue>("statuscode");
			}
			set
			{
				this.OnPropertyChanging("statuscode");
				if ((value == null))
				{
					this.SetAttributeValue("statuscode", null);
				}
				else
				{
					this.SetAttributeValue("statuscode", new Microsoft.Xrm.Sdk.OptionSetValue(value.Value));
				}
				this.OnPropertyChanged("statuscode");
			}
		}

		/// <summary>
		/// N:1, esl_contact_templatesigner
		/// </summary>
		[AttributeLogicalName("esl_contactid"), RelationshipSchemaName("esl_contact_templatesigner")]
		public Contact esl_contact_templatesigner
		{
			get
			{
				return this.GetRelatedEntity<Contact>("esl_contact_templatesigner", null);
			}
			set
			{
				this.OnPropertyChanging("esl_contact_templatesigner");
				this.SetRelatedEntity<Contact>("esl_contact_templatesigner", null, value);
				this.OnPropertyChanged("esl_contact_templatesigner");
			}
		}
		
		/// <summary>
		/// N:1, esl_lead_templatesigner
		/// </summary>
		[AttributeLogicalName("esl_leadid"), RelationshipSchemaName("esl_lead_templatesigner")]
		public Lead esl_lead_templatesigner
		{
			get
			{
				return this.GetRelatedEntity<Lead>("esl_lead_templatesigner", null);
			}
			set
			{
				this.OnPropertyChanging("esl_lead_templatesigner");
				this.SetRelatedEntity<Lead>("esl_lead_templatesigner", null, value);
				this.OnPropertyChanged("esl_lead_templatesigner");
			}
		}
		
		/// <summary>
		/// N:1, esl_systemuser_templatesigner
		/// </summary>
		[AttributeLogicalName("esl_userid"), RelationshipSchemaName("esl_systemuser_templatesigner")]
		public SystemUser esl_systemuser_templatesigner
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("esl_systemuser_templatesigner", null);
			}
			set
			{
				this.OnPropertyChanging("esl_systemuser_templatesigner");
				this.SetRelatedEntity<SystemUser>("esl_systemuser_templatesigner", null, value);
				this.OnPropertyChanged("esl_systemuser_templatesigner");
			}
		}
		
		/// <summary>
		/// N:1, esl_template_signer
		/// </summary>
		[AttributeLogicalName("esl_templateid"), RelationshipSchemaName("esl_template_signer")]
		public esl_template esl_template_signer
		{
			get
			{
				return this.GetRelatedEntity<esl_template>("esl_template_signer", null);
			}
			set
			{
				this.OnPropertyChanging("esl_template_signer");
				this.SetRelatedEntity<esl_template>("esl_template_signer", null, value);
				this.OnPropertyChanged("esl_template_signer");
			}
		}
		
		/// <summary>
		/// N:1, lk_esl_templatesigner_createdby
		/// </summary>
		[AttributeLogicalName("createdby"), RelationshipSchemaName("lk_esl_templatesigner_createdby")]
		public SystemUser lk_esl_templatesigner_createdby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_templatesigner_createdby", null);
			}
		}
		
		/// <summary>
		/// N:1, lk_esl_templatesigner_createdonbehalfby
		/// </summary>
		[AttributeLogicalName("createdonbehalfby"), RelationshipSchemaName("lk_esl_templatesigner_createdonbehalfby")]
		public SystemUser lk_esl_templatesigner_createdonbehalfby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_templatesigner_createdonbehalfby", null);
			}
		}
		
		/// <summary>
		/// N:1, lk_esl_templatesigner_modifiedby
		/// </summary>
		[AttributeLogicalName("modifiedby"), RelationshipSchemaName("lk_esl_templatesigner_modifiedby")]
		public SystemUser lk_esl_templatesigner_modifiedby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_templatesigner_modifiedby", null);
			}
		}
		
		/// <summary>
		/// N:1, lk_esl_templatesigner_modifiedonbehalfby
		/// </summary>
		[AttributeLogicalName("modifiedonbehalfby"), RelationshipSchemaName("lk_esl_templatesigner_modifiedonbehalfby")]
		public SystemUser lk_esl_templatesigner_modifiedonbehalfby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_templatesigner_modifiedonbehalfby", null);
			}
		}

        public string FullName
        {
            get { return string.Format("{0} {1}", esl_firstname, esl_lastname); }
        }

        public bool HasEmptyBasicInfo()
        {
            return
                string.IsNullOrWhiteSpace(esl_emailaddress) ||
                string.IsNullOrWhiteSpace(esl_firstname) ||
                string.IsNullOrWhiteSpace(esl_lastname);
        }

        public bool HasIncompleteQuestion1()
        {
            return string.IsNullOrWhiteSpace(esl_question1) || string.IsNullOrWhiteSpace(esl_answer1);
        }

        public bool HasIncompleteQuestion2()
        {
            return string.IsNullOrWhiteSpace(esl_question2) || string.IsNullOrWhiteSpace(esl_answer2);
        }
    }
}
