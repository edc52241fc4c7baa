namespace renmeRia.Connector.Data
{
	/// <summary>
	/// Stores the field mapping rows.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute()]
	[Microsoft.Xrm.Sdk.Client.EntityLogicalNameAttribute("esl_fieldmapping")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
	public class esl_fieldmapping : Microsoft.Xrm.Sdk.Entity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged
	{
		
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public esl_fieldmapping() : 
				base(EntityLogicalName)
		{
		}

		public const string EntityLogicalName = "esl_fieldmapping";
		
		public const int EntityTypeCode = 10009;

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
		
		private void OnPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void OnPropertyChanging(string propertyName)
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, new System.ComponentModel.PropertyChangingEventArgs(propertyName));
			}
		}
		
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
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_conventionid")]
		public Microsoft.Xrm.Sdk.EntityReference esl_conventionId
		{
			get
			{
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.EntityReference>("esl_conventionid");
			}
			set
			{
				this.OnPropertyChanging("esl_conventionId");
				this.SetAttributeValue("esl_conventionid", value);
				this.OnPropertyChanged("esl_conventionId");
			}
		}



		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_defaultinsertvalue")]
		public string esl_defaultinsertvalue
		{
			get
			{
				return this.GetAttributeValue<string>("esl_defaultinsertvalue");
			}
			set
			{
				this.OnPropertyChanging("esl_defaultinsertvalue");
				this.SetAttributeValue("esl_defaultinsertvalue", value);
				this.OnPropertyChanged("esl_defaultinsertvalue");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_enabled")]
		public System.Nullable<bool> esl_enabled
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_enabled");
			}
			set
			{
				this.OnPropertyChanging("esl_enabled");
				this.SetAttributeValue("esl_enabled", value);
				this.OnPropertyChanged("esl_enabled");
			}
		}
		
		/// <summary>
		/// Unique identifier for entity instances
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_fieldmappingid")]
		public System.Nullable<System.Guid> esl_fieldmappingId
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.Guid>>("esl_fieldmappingid");
			}
			set
			{
				this.OnPropertyChanging("esl_fieldmappingId");
				this.SetAttributeValue("esl_fieldmappingid", value);
				if (value.HasValue)
				{
					base.Id = value.Value;
				}
				else
				{
					base.Id = System.Guid.Empty;
				}
				this.OnPropertyChanged("esl_fieldmappingId");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_fieldmappingid")]
		public override System.Guid Id
		{
			get
			{
				return base.Id;
			}
			set
			{
				this.esl_fieldmappingId = value;
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_fieldname")]
		public string esl_fieldname
		{
			get
			{
				return this.GetAttributeValue<string>("esl_fieldname");
			}
			set
			{
				this.OnPropertyChanging("esl_fieldname");
				this.SetAttributeValue("esl_fieldname", value);
				this.OnPropertyChanged("esl_fieldname");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_mappingtype")]
		public Microsoft.Xrm.Sdk.OptionSetValue esl_mappingtype
		{
			get
			{
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.OptionSetValue>("esl_mappingtype");
			}
			set
			{
				this.OnPropertyChanging("esl_mappingtype");
				if ((value == null))
				{
					this.SetAttributeValue("esl_mappingtype", null);
				}
				else
				{
					this.SetAttributeValue("esl_mappingtype", new Microsoft.Xrm.Sdk.OptionSetValue(value.Value));
				}
				this.OnPropertyChanged("esl_mappingtype");
			}
		}
		
		/// <summary>
		/// The name of the custom entity.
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
		/// Date and time when the record was modified.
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
		/// Unique identifier of the organization with which the entity is associated.
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("organizationid")]
		public Microsoft.Xrm.Sdk.EntityReference OrganizationId
		{
			get
			{
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.EntityReference>("organizationid");
			}
		}
		
		/// <summary>
		/// Status of the Custom Entity
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("statecode")]
		public esl_fieldmappingState? statecode
		{
			get
			{
				Microsoft.Xrm.Sdk.OptionSetValue enumValue = this.GetAttributeValue<Microsoft.Xrm.Sdk.OptionSetValue>("statecode");
				if ((enumValue != null))
				{
					return ((esl_fieldmappingState)(System.Enum.ToObject(typeof(esl_fieldmappingState), enumValue.Value)));
				}
				else
				{
					return null;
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
		/// Reason for the status of the Custom Entity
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
		/// 1:N, esl_fieldmapping_fieldreference
		/// </summary>
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("esl_fieldmapping_fieldreference")]
		public System.Collections.Generic.IEnumerable<esl_fieldreference> esl_fieldmapping_fieldreference
		{
			get
			{
				return this.GetRelatedEntities<esl_fieldreference>("esl_fieldmapping_fieldreference", null);
			}
			set
			{
				this.OnPropertyChanging("esl_fieldmapping_fieldreference");
				this.SetRelatedEntities<esl_fieldreference>("esl_fieldmapping_fieldreference", null, value);
				this.OnPropertyChanged("esl_fieldmapping_fieldreference");
			}
		}
		
		/// <summary>
		/// N:1, esl_convention_fieldmapping
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_conventionid")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("esl_convention_fieldmapping")]
		public esl_convention esl_convention_fieldmapping
		{
			get
			{
				return this.GetRelatedEntity<esl_convention>("esl_convention_fieldmapping", null);
			}
			set
			{
				this.OnPropertyChanging("esl_convention_fieldmapping");
				this.SetRelatedEntity<esl_convention>("esl_convention_fieldmapping", null, value);
				this.OnPropertyChanged("esl_convention_fieldmapping");
			}
		}
		
		/// <summary>
		/// N:1, lk_esl_fieldmapping_createdby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("createdby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_fieldmapping_createdby")]
		public SystemUser lk_esl_fieldmapping_createdby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_fieldmapping_createdby", null);
			}
		}
		
		/// <summary>
		/// N:1, lk_esl_fieldmapping_createdonbehalfby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("createdonbehalfby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_fieldmapping_createdonbehalfby")]
		public SystemUser lk_esl_fieldmapping_createdonbehalfby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_fieldmapping_createdonbehalfby", null);
			}
		}

		/// <summary>
		/// N:1, lk_esl_fieldmapping_modifiedby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("modifiedby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_fieldmapping_modifiedby")]
		public SystemUser lk_esl_fieldmapping_modifiedby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_fieldmapping_modifiedby", null);
			}
		}
		
		/// <summary>
		/// N:1, lk_esl_fieldmapping_modifiedonbehalfby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("modifiedonbehalfby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_fieldmapping_modifiedonbehalfby")]
		public SystemUser lk_esl_fieldmapping_modifiedonbehalfby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_fieldmapping_modifiedonbehalfby", null);
			}
		}
	}
}
