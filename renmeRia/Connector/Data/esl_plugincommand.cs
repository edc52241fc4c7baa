using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
using Microsoft.Xrm.Sdk.Messages;
using Microsoft.Xrm.Sdk.Query;
namespace renmeRia.Connector.Data
{
	#region Entities

	#region esl_plugincommand

	/// <summary>
	/// 'esl_plugincommand'.<br />
	/// </summary>
	[DataContract, EntityLogicalName("esl_plugincommand")]
	[System.CodeDom.Compiler.GeneratedCode("CrmSvcUtil", "8.2.0.749")]
	public class esl_plugincommand : Entity, INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		public esl_plugincommand() : 
				base(EntityLogicalName)
		{
		}
		
		public const string EntityLogicalName = "esl_plugincommand";
		public const int EntityTypeCode = 10013;
		#region Attributes

		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;
		
		// Private Methods 
		private void OnPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void OnPropertyChanging(String propertyName)
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
			}
		}
		
		[AttributeLogicalName("createdon")]
		public System.Nullable<System.DateTime> CreatedOn
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.DateTime>>("createdon");
			}
		}
		
		[AttributeLogicalName("esl_errormessage")]
		public string esl_errormessage
		{
			[DebuggerNonUserCode()]
			get
			{
				return this.GetAttributeValue<string>("esl_errormessage");
			}
			[DebuggerNonUserCode()]
			set
			{
				this.OnPropertyChanging("esl_errormessage");
				this.SetAttributeValue("esl_errormessage", value);
				this.OnPropertyChanged("esl_errormessage");
			}
		}
		
		[AttributeLogicalName("esl_name")]
		public string esl_name
		{
			[DebuggerNonUserCode()]
			get
			{
				return this.GetAttributeValue<string>("esl_name");
			}
			[DebuggerNonUserCode()]
			set
			{
				this.OnPropertyChanging("esl_name");
				this.SetAttributeValue("esl_name", value);
				this.OnPropertyChanged("esl_name");
			}
		}
		
		[AttributeLogicalName("esl_parameter1")]
		public string esl_parameter1
		{
			[DebuggerNonUserCode()]
			get
			{
				return this.GetAttributeValue<string>("esl_parameter1");
			}
			[DebuggerNonUserCode()]
			set
			{
				this.OnPropertyChanging("esl_parameter1");
				this.SetAttributeValue("esl_parameter1", value);
				this.OnPropertyChanged("esl_parameter1");
			}
		}
		
		[AttributeLogicalName("esl_parameter2")]
		public string esl_parameter2
		{
			[DebuggerNonUserCode()]
			get
			{
				return this.GetAttributeValue<string>("esl_parameter2");
			}
			[DebuggerNonUserCode()]
			set
			{
				this.OnPropertyChanging("esl_parameter2");
				this.SetAttributeValue("esl_parameter2", value);
				this.OnPropertyChanged("esl_parameter2");
			}
		}
		
		[AttributeLogicalName("esl_parameter3")]
		public string esl_parameter3
		{
			[DebuggerNonUserCode()]
			get
			{
				return this.GetAttributeValue<string>("esl_parameter3");
			}
			[DebuggerNonUserCode()]
			set
			{
				this.OnPropertyChanging("esl_parameter3");
				this.SetAttributeValue("esl_parameter3", value);
				this.OnPropertyChanged("esl_parameter3");
			}
		}
		
		[AttributeLogicalName("esl_plugincommandid")]
		public System.Nullable<System.Guid> esl_plugincommandId
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.Guid>>("esl_plugincommandid");
			}
			[DebuggerNonUserCode()]
			set
			{
				this.OnPropertyChanging("esl_plugincommandId");
				this.SetAttributeValue("esl_plugincommandid", value);
				if (value.HasValue)
				{
					base.Id = value.Value;
				}
				else
				{
					base.Id = System.Guid.Empty;
				}
				this.OnPropertyChanged("esl_plugincommandId");
			}
		}
		
		[AttributeLogicalName("esl_plugincommandid")]
		public override System.Guid Id
		{
			get
			{
				return base.Id;
			}
			set
			{
				this.esl_plugincommandId = value;
			}
		}
		
		[AttributeLogicalName("esl_request")]
		public string esl_request
		{
			[DebuggerNonUserCode()]
			get
			{
				return this.GetAttributeValue<string>("esl_request");
			}
			[DebuggerNonUserCode()]
			set
			{
				this.OnPropertyChanging("esl_request");
				this.SetAttributeValue("esl_request", value);
				this.OnPropertyChanged("esl_request");
			}
		}
		
		[AttributeLogicalName("esl_response")]
		public string esl_response
		{
			[DebuggerNonUserCode()]
			get
			{
				return this.GetAttributeValue<string>("esl_response");
			}
			[DebuggerNonUserCode()]
			set
			{
				this.OnPropertyChanging("esl_response");
				this.SetAttributeValue("esl_response", value);
				this.OnPropertyChanged("esl_response");
			}
		}
		
		[AttributeLogicalName("esl_successmessage")]
		public string esl_successmessage
		{
			[DebuggerNonUserCode()]
			get
			{
				return this.GetAttributeValue<string>("esl_successmessage");
			}
			[DebuggerNonUserCode()]
			set
			{
				this.OnPropertyChanging("esl_successmessage");
				this.SetAttributeValue("esl_successmessage", value);
				this.OnPropertyChanged("esl_successmessage");
			}
		}
		
		[AttributeLogicalName("modifiedon")]
		public System.Nullable<System.DateTime> ModifiedOn
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.DateTime>>("modifiedon");
			}
		}
		
		[AttributeLogicalName("organizationid")]
		public EntityReference OrganizationId
		{
			get
			{
				return this.GetAttributeValue<EntityReference>("organizationid");
			}
		}
		
		[AttributeLogicalName("statecode")]
		public esl_plugincommandState? statecode
		{
			[DebuggerNonUserCode()]
			get
			{
				OptionSetValue value = this.GetAttributeValue<OptionSetValue>("statecode");
				if ((value != null))
				{
					return ((esl_plugincommandState)(System.Enum.ToObject(typeof(esl_plugincommandState), value.Value)));
				}
				else
				{
					return default(esl_plugincommandState?);
				}
			}
			[DebuggerNonUserCode()]
			set
			{
				this.OnPropertyChanging("statecode");
				if ((value == null))
				{
					this.SetAttributeValue("statecode", null);
				}
				else
				{
					this.SetAttributeValue("statecode", new OptionSetValue((int)(value)));
				}
				this.OnPropertyChanged("statecode");
			}
		}
		
		[AttributeLogicalName("statuscode")]
		public OptionSetValue statuscode
		{
			[DebuggerNonUserCode()]
			get
			{
				return this.GetAttributeValue<OptionSetValue>("statuscode");
			}
			[DebuggerNonUserCode()]
			set
			{
				this.OnPropertyChanging("statuscode");
				if ((value == null))
				{
					this.SetAttributeValue("statuscode", null);
				}
				else
				{
					this.SetAttributeValue("statuscode", new OptionSetValue(value.Value));
				}
				this.OnPropertyChanged("statuscode");
			}
		}
		#endregion
		#region Relationships

		[AttributeLogicalName("createdby"), RelationshipSchemaName("lk_esl_plugincommand_createdby")]
		public SystemUser lk_esl_plugincommand_createdby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_plugincommand_createdby", null);
			}
		}
		
		[AttributeLogicalName("createdonbehalfby"), RelationshipSchemaName("lk_esl_plugincommand_createdonbehalfby")]
		public SystemUser lk_esl_plugincommand_createdonbehalfby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_plugincommand_createdonbehalfby", null);
			}
		}
		
		[AttributeLogicalName("modifiedby"), RelationshipSchemaName("lk_esl_plugincommand_modifiedby")]
		public SystemUser lk_esl_plugincommand_modifiedby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_plugincommand_modifiedby", null);
			}
		}
		
		[AttributeLogicalName("modifiedonbehalfby"), RelationshipSchemaName("lk_esl_plugincommand_modifiedonbehalfby")]
		public SystemUser lk_esl_plugincommand_modifiedonbehalfby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_plugincommand_modifiedonbehalfby", null);
			}
		}
		#endregion

		public static class Fields
		{
			public const string esl_parameter1 = "esl_parameter1";
			public const string esl_parameter2 = "esl_parameter2";
			public const string esl_response = "esl_response";
		}
	}

	#endregion

	#endregion

}
