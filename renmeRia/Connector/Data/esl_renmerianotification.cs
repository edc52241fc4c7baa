using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
using Microsoft.Xrm.Sdk.Messages;
using Microsoft.Xrm.Sdk.Query;
using renmeRia.Connector;
namespace renmeRia.Connector.Data
{
	#region Entities

	#region esl_renmerianotification

	/// <summary>
	/// 'esl_renmerianotification'.<br />
	/// 
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("CrmSvcUtil", "8.2.0.749")]
	[DataContract, EntityLogicalName("esl_renmerianotification")]
	public class esl_renmerianotification : Microsoft.Xrm.Sdk.Entity, INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		public esl_renmerianotification() : 
				base(EntityLogicalName)
		{
		}
		
		public const string EntityLogicalName = "esl_renmerianotification";
		public const int EntityTypeCode = 10008;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void OnPropertyChanging(string propertyName)
		{
			if (PropertyChanging != null)
			{
				PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
			}
		}
		
		#region Attributes

		[AttributeLogicalName("createdon")]
		public System.DateTime? CreatedOn
		{
			get
			{
				return GetAttributeValue<System.DateTime?>("createdon");
			}
		}
		
		[AttributeLogicalName("esl_actiontriggerdisabled")]
		public System.Boolean? esl_ActionTriggerDisabled
		{
			get
			{
				return GetAttributeValue<System.Boolean?>("esl_actiontriggerdisabled");
			}
			set
			{
				OnPropertyChanging("esl_ActionTriggerDisabled");
				SetAttributeValue("esl_actiontriggerdisabled", value);
				OnPropertyChanged("esl_ActionTriggerDisabled");
			}
		}
		
		[AttributeLogicalName("esl_renmerianotificationid")]
		public System.Guid? esl_renmerianotificationId
		{
			get
			{
				return GetAttributeValue<System.Guid?>("esl_renmerianotificationid");
			}
			set
			{
				OnPropertyChanging("esl_renmerianotificationId");
				SetAttributeValue("esl_renmerianotificationid", value);
				if (value != null)
					base.Id = value.Value;
				else
					base.Id = System.Guid.Empty;
				OnPropertyChanged("esl_renmerianotificationId");
			}
		}
		
		[AttributeLogicalName("esl_renmerianotificationid")]
		public override System.Guid Id
		{
			get
			{
				return base.Id;
			}
			set
			{
				esl_renmerianotificationId = value;
			}
		}
		
		[AttributeLogicalName("esl_id")]
		public System.String esl_id
		{
			get
			{
				return GetAttributeValue<System.String>("esl_id");
			}
			set
			{
				OnPropertyChanging("esl_id");
				SetAttributeValue("esl_id", value);
				OnPropertyChanged("esl_id");
			}
		}
		
		[AttributeLogicalName("esl_log")]
		public System.String esl_log
		{
			get
			{
				return GetAttributeValue<System.String>("esl_log");
			}
			set
			{
				OnPropertyChanging("esl_log");
				SetAttributeValue("esl_log", value);
				OnPropertyChanged("esl_log");
			}
		}
		
		[AttributeLogicalName("esl_message")]
		public System.String esl_message
		{
			get
			{
				return GetAttributeValue<System.String>("esl_message");
			}
			set
			{
				OnPropertyChanging("esl_message");
				SetAttributeValue("esl_message", value);
				OnPropertyChanged("esl_message");
			}
		}
		
		[AttributeLogicalName("esl_package")]
		public Microsoft.Xrm.Sdk.EntityReference esl_Package
		{
			get
			{
				return GetAttributeValue<Microsoft.Xrm.Sdk.EntityReference>("esl_package");
			}
			set
			{
				OnPropertyChanging("esl_Package");
				SetAttributeValue("esl_package", value);
				OnPropertyChanged("esl_Package");
			}
		}
		
		[AttributeLogicalName("esl_packageid")]
		public System.String esl_packageid
		{
			get
			{
				return GetAttributeValue<System.String>("esl_packageid");
			}
			set
			{
				OnPropertyChanging("esl_packageid");
				SetAttributeValue("esl_packageid", value);
				OnPropertyChanged("esl_packageid");
			}
		}
		
		[AttributeLogicalName("esl_processed")]
		public System.String esl_processed
		{
			get
			{
				return GetAttributeValue<System.String>("esl_processed");
			}
			set
			{
				OnPropertyChanging("esl_processed");
				SetAttributeValue("esl_processed", value);
				OnPropertyChanged("esl_processed");
			}
		}
		
		[AttributeLogicalName("esl_session")]
		public System.String esl_session
		{
			get
			{
				return GetAttributeValue<System.String>("esl_session");
			}
			set
			{
				OnPropertyChanging("esl_session");
				SetAttributeValue("esl_session", value);
				OnPropertyChanged("esl_session");
			}
		}
		
		[AttributeLogicalName("esl_status")]
		public System.String esl_status
		{
			get
			{
				return GetAttributeValue<System.String>("esl_status");
			}
			set
			{
				OnPropertyChanging("esl_status");
				SetAttributeValue("esl_status", value);
				OnPropertyChanged("esl_status");
			}
		}
		
		[AttributeLogicalName("modifiedon")]
		public System.DateTime? ModifiedOn
		{
			get
			{
				return GetAttributeValue<System.DateTime?>("modifiedon");
			}
		}
		
		[AttributeLogicalName("organizationid")]
		public Microsoft.Xrm.Sdk.EntityReference OrganizationId
		{
			get
			{
				return GetAttributeValue<Microsoft.Xrm.Sdk.EntityReference>("organizationid");
			}
		}
		
		[AttributeLogicalName("statecode")]
		public esl_renmerianotificationState? statecode
		{
			get
			{
				var value = GetAttributeValue<OptionSetValue>("statecode");
				return value == null ? (esl_renmerianotificationState?)null : (esl_renmerianotificationState?)value.Value;
			}
			set
			{
				OnPropertyChanging("statecode");
				if (value == null)
					SetAttributeValue("statecode", null);
				else
					SetAttributeValue("statecode", new Microsoft.Xrm.Sdk.OptionSetValue((int)value));
				OnPropertyChanged("statecode");
			}
		}
		
		[AttributeLogicalName("statuscode")]
		public OptionSetValue statuscode
		{
			get
			{
				return GetAttributeValue<OptionSetValue>("statuscode");
			}
			set
			{
				OnPropertyChanging("statuscode");
				if (value == null)
					SetAttributeValue("statuscode", null);
				else
					SetAttributeValue("statuscode", new Microsoft.Xrm.Sdk.OptionSetValue(value.Value));
				OnPropertyChanged("statuscode");
			}
		}
		#endregion
		
		#region Relationships

		#region esl_renmerianotification_package

		/// <summary>
		/// N:1, 'esl_renmerianotification_package'
		/// </summary>
		[AttributeLogicalName("esl_package"), RelationshipSchemaName("esl_renmerianotification_package")]
		public renmeRia.Connector.Data.esl_package esl_renmerianotification_package
		{
			get
			{
				return GetRelatedEntity<renmeRia.Connector.Data.esl_package>("esl_renmerianotification_package", null);
			}
			set
			{
				OnPropertyChanging("esl_renmerianotification_package");
				SetRelatedEntity<renmeRia.Connector.Data.esl_package>("esl_renmerianotification_package", null, value);
				OnPropertyChanged("esl_renmerianotification_package");
			}
		}
		
		#endregion

		#region lk_esl_renmerianotification_createdby

		/// <summary>
		/// N:1, 'lk_esl_renmerianotification_createdby'
		/// </summary>
		[AttributeLogicalName("createdby"), RelationshipSchemaName("lk_esl_renmerianotification_createdby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_renmerianotification_createdby
		{
			get
			{
				return GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_renmerianotification_createdby", null);
			}
		}
		#endregion

		#region lk_esl_renmerianotification_createdonbehalfby

		/// <summary>
		/// N:1, 'lk_esl_renmerianotification_createdonbehalfby'
		/// </summary>
		[AttributeLogicalName("createdonbehalfby"), RelationshipSchemaName("lk_esl_renmerianotification_createdonbehalfby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_renmerianotification_createdonbehalfby
		{
			get
			{
				return GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_renmerianotification_createdonbehalfby", null);
			}
		}
		#endregion

		#region lk_esl_renmerianotification_modifiedby

		/// <summary>
		/// N:1, 'lk_esl_renmerianotification_modifiedby'
		/// </summary>
		[AttributeLogicalName("modifiedby"), RelationshipSchemaName("lk_esl_renmerianotification_modifiedby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_renmerianotification_modifiedby
		{
			get
			{
				return GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_renmerianotification_modifiedby", null);
			}
		}
		#endregion

		#region lk_esl_renmerianotification_modifiedonbehalfby

		/// <summary>
		/// N:1, 'lk_esl_renmerianotification_modifiedonbehalfby'
		/// </summary>
		[AttributeLogicalName("modifiedonbehalfby"), RelationshipSchemaName("lk_esl_renmerianotification_modifiedonbehalfby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_renmerianotification_modifiedonbehalfby
		{
			get
			{
				return GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_renmerianotification_modifiedonbehalfby", null);
			}
		}
		#endregion
		#endregion
	}

	#endregion

	#endregion

}
