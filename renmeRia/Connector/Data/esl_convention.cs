#pragma warning disable CS1591

using System;
using System.Collections.Generic;
using System.Linq;

namespace renmeRia.Connector.Data
{
	/// <summary>
	/// Person's Global Convention Setting
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute()]
	[Microsoft.Xrm.Sdk.Client.EntityLogicalNameAttribute("esl_convention")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	public class esl_convention : Microsoft.Xrm.Sdk.Entity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public esl_convention() : 
				base(EntityLogicalName)
		{
		}

		public const string EntityLogicalName = "esl_convention";
		
		public const int EntityTypeCode = 10006;

		#region INotifyPropertyChanged / INotifyPropertyChanging Members

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Occurs when a property value is changing.
		/// </summary>
		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// 	Raises the PropertyChanged event.
		/// </summary>
		/// <param name="propertyName">The name of the property that's changed.</param>
		private void OnPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// 	Raises the PropertyChanging event.
		/// </summary>
		/// <param name="propertyName">The name of the property that's changing.</param>
		private void OnPropertyChanging(string propertyName)
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, new System.ComponentModel.PropertyChangingEventArgs(propertyName));
			}
		}
		#endregion
		
		/// <summary>
		/// Date and time when the record was created.
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("createdon")]
		public System.Nullable<System.DateTime> CreatedOn
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.DateTime>>("createdon");
			}
		}
		
		/// <summary>
		/// 'esl_conventionId'.<br />
		/// 
		///         Unique identifier for the convention
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_conventionid")]
		public System.Nullable<System.Guid> esl_conventionId
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.Guid>>("esl_conventionid");
			}
			set
			{
				this.OnPropertyChanging("esl_conventionId");
				this.SetAttributeValue("esl_conventionid", value);
				if (value.HasValue)
				{
					base.Id = value.Value;
				}
				else
				{
					base.Id = System.Guid.Empty;
				}
				this.OnPropertyChanged("esl_conventionId");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_conventionid")]
		public override System.Guid Id
		{
			get
			{
				return base.Id;
			}
			set
			{
				this.esl_conventionId = value;
			}
		}
		
		/// <summary>
		/// 'esl_Description'.<br />
		/// 
		///         The additional information notes for the convention
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_description")]
		public string esl_description
		{
			get
			{
				return this.GetAttributeValue<string>("esl_description");
			}
			set
			{
				this.OnPropertyChanging("esl_description");
				this.SetAttributeValue("esl_description", value);
				this.OnPropertyChanged("esl_description");
			}
		}
		
		/// <summary>
		/// 'esl_Name'.<br />
		/// 
		///         Name of templates convention
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_name")]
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
		
		/// <summary>
		/// Date and time when the record was modified. The date and time are displayed in the time zone selected in Microsoft Dynamics 365.
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("modifiedon")]
		public System.Nullable<System.DateTime> ModifiedOn
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.DateTime>>("modifiedon");
			}
		}
		
		/// <summary>
		/// Owner Id
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("ownerid")]
		public Microsoft.Xrm.Sdk.EntityReference OwnerId
		{
			get
			{
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.EntityReference>("ownerid");
			}
			set
			{
				this.OnPropertyChanging("OwnerId");
				this.SetAttributeValue("ownerid", value);
				this.OnPropertyChanged("OwnerId");
			}
		}
		
		/// <summary>
		/// Status of the Template
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("statecode")]
		public renmeRia.Connector.Data.esl_conventionState? statecode
		{
			get
			{
				Microsoft.Xrm.Sdk.OptionSetValue optionSet = this.GetAttributeValue<Microsoft.Xrm.Sdk.OptionSetValue>("statecode");
				return ((optionSet != null) ? 
					((renmeRia.Connector.Data.esl_conventionState)(System.Enum.ToObject(typeof(renmeRia.Connector.Data.esl_conventionState), optionSet.Value))) : 
					default(Nullable<renmeRia.Connector.Data.esl_conventionState>));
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
		/// Reason for the status of the Template
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("statuscode")]
		public Microsoft.Xrm.Sdk.OptionSetValue statuscode
		{
			get
			{
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.OptionSetValue>("statuscode");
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
		/// 1:N, esl_convention_fieldmapping
		/// </summary>
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("esl_convention_fieldmapping")]
		public System.Collections.Generic.IEnumerable<renmeRia.Connector.Data.esl_fieldmapping> esl_convention_fieldmapping
		{
			get
			{
				return this.GetRelatedEntities<renmeRia.Connector.Data.esl_fieldmapping>("esl_convention_fieldmapping", null);
			}
			set
			{
				this.OnPropertyChanging("esl_convention_fieldmapping");
				this.SetRelatedEntities<renmeRia.Connector.Data.esl_fieldmapping>("esl_convention_fieldmapping", null, value);
				this.OnPropertyChanged("esl_convention_fieldmapping");
			}
		}
		
		/// <summary>
		/// 1:N, esl_convention_package
		/// </summary>
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("esl_convention_package")]
		public System.Collections.Generic.IEnumerable<renmeRia.Connector.Data.esl_package> esl_convention_package
		{
			get
			{
				return this.GetRelatedEntities<renmeRia.Connector.Data.esl_package>("esl_convention_package", null);
			}
			set
			{
				this.OnPropertyChanging("esl_convention_package");
				this.SetRelatedEntities<renmeRia.Connector.Data.esl_package>("esl_convention_package", null, value);
				this.OnPropertyChanged("esl_convention_package");
			}
		}
		
		/// <summary>
		/// 1:N, esl_convention_signerlabel
		/// </summary>
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("esl_convention_signerlabel")]
		public System.Collections.Generic.IEnumerable<renmeRia.Connector.Data.esl_signerlabel> esl_convention_signerlabel
		{
			get
			{
				return this.GetRelatedEntities<renmeRia.Connector.Data.esl_signerlabel>("esl_convention_signerlabel", null);
			}
			set
			{
				this.OnPropertyChanging("esl_convention_signerlabel");
				this.SetRelatedEntities<renmeRia.Connector.Data.esl_signerlabel>("esl_convention_signerlabel", null, value);
				this.OnPropertyChanged("esl_convention_signerlabel");
			}
		}
		
		/// <summary>
		/// 1:N, esl_convention_template
		/// </summary>
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("esl_convention_template")]
		public System.Collections.Generic.IEnumerable<renmeRia.Connector.Data.esl_template> esl_convention_template
		{
			get
			{
				return this.GetRelatedEntities<renmeRia.Connector.Data.esl_template>("esl_convention_template", null);
			}
			set
			{
				this.OnPropertyChanging("esl_convention_template");
				this.SetRelatedEntities<renmeRia.Connector.Data.esl_template>("esl_convention_template", null, value);
				this.OnPropertyChanged("esl_convention_template");
			}
		}
		
		/// <summary>
		/// N:1, lk_esl_convention_createdby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("createdby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_convention_createdby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_convention_createdby
		{
			get
			{
				return this.GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_convention_createdby", null);
			}
		}
		
		/// <summary>
		/// N:1, lk_esl_convention_createdonbehalfby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("createdonbehalfby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_convention_createdonbehalfby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_convention_createdonbehalfby
		{
			get
			{
				return this.GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_convention_createdonbehalfby", null);
			}
		}
		
		/// <summary>
		/// N:1, lk_esl_convention_modifiedby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("modifiedby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_convention_modifiedby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_convention_modifiedby
		{
			get
			{
				return this.GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_convention_modifiedby", null);
			}
		}
		
		/// <summary>
		/// N:1, lk_esl_convention_modifiedonbehalfby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("modifiedonbehalfby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_convention_modifiedonbehalfby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_convention_modifiedonbehalfby
		{
			get
			{
				return this.GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_convention_modifiedonbehalfby", null);
			}
		}
		
		/// <summary>
		/// N:1, user_esl_convention
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("owninguser")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("user_esl_convention")]
		public renmeRia.Connector.Data.SystemUser user_esl_convention
		{
			get
			{
				return this.GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("user_esl_convention", null);
			}
		}

        public List<esl_signerlabel> Labels => esl_convention_signerlabel?.ToList() ?? new List<esl_signerlabel>();
        public List<esl_fieldmapping> FieldMappings => esl_convention_fieldmapping?.ToList() ?? new List<esl_fieldmapping>();

        public static class Fields
        {
            public const string esl_name = "esl_name";
        }
    }
}
#pragma warning restore CS1591
