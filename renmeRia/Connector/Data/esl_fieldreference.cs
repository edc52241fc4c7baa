namespace renmeRia.Connector.Data
{
	/// <summary>
	/// Stores the details of the mapped fields from package to CRM.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute()]
	[Microsoft.Xrm.Sdk.Client.EntityLogicalNameAttribute("esl_fieldreference")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
	public class esl_fieldreference : Microsoft.Xrm.Sdk.Entity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged
	{
		
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public esl_fieldreference() : 
				base(EntityLogicalName)
		{
		}

		public const string EntityLogicalName = "esl_fieldreference";
		
		public const int EntityTypeCode = 10010;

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
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_dynamicscrmfieldtype")]
		public string esl_dynamicscrmfieldtype
		{
			get
			{
				return this.GetAttributeValue<string>("esl_dynamicscrmfieldtype");
			}
			set
			{
				this.OnPropertyChanging("esl_dynamicscrmfieldtype");
				this.SetAttributeValue("esl_dynamicscrmfieldtype", value);
				this.OnPropertyChanged("esl_dynamicscrmfieldtype");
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
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_fieldmappingid")]
		public Microsoft.Xrm.Sdk.EntityReference esl_fieldmappingid
		{
			get
			{
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.EntityReference>("esl_fieldmappingid");
			}
			set
			{
				this.OnPropertyChanging("esl_fieldmappingid");
				this.SetAttributeValue("esl_fieldmappingid", value);
				this.OnPropertyChanged("esl_fieldmappingid");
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
		
		/// <summary>
		/// Unique identifier for entity instances
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_fieldreferenceid")]
		public System.Nullable<System.Guid> esl_fieldreferenceId
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.Guid>>("esl_fieldreferenceid");
			}
			set
			{
				this.OnPropertyChanging("esl_fieldreferenceId");
				this.SetAttributeValue("esl_fieldreferenceid", value);
				if (value.HasValue)
				{
					base.Id = value.Value;
				}
				else
				{
					base.Id = System.Guid.Empty;
				}
				this.OnPropertyChanged("esl_fieldreferenceId");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_fieldreferenceid")]
		public override System.Guid Id
		{
			get
			{
				return base.Id;
			}
			set
			{
				this.esl_fieldreferenceId = value;
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_fieldschemapath")]
		public string esl_fieldschemapath
		{
			get
			{
				return this.GetAttributeValue<string>("esl_fieldschemapath");
			}
			set
			{
				this.OnPropertyChanging("esl_fieldschemapath");
				this.SetAttributeValue("esl_fieldschemapath", value);
				this.OnPropertyChanged("esl_fieldschemapath");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_insert")]
		public System.Nullable<bool> esl_insert
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_insert");
			}
			set
			{
				this.OnPropertyChanging("esl_insert");
				this.SetAttributeValue("esl_insert", value);
				this.OnPropertyChanged("esl_insert");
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
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_packageid")]
		public Microsoft.Xrm.Sdk.EntityReference esl_packageId
		{
			get
			{
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.EntityReference>("esl_packageid");
			}
			set
			{
				this.OnPropertyChanging("esl_packageId");
				this.SetAttributeValue("esl_packageid", value);
				this.OnPropertyChanged("esl_packageId");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_relatedobjecttype")]
		public string esl_relatedobjecttype
		{
			get
			{
				return this.GetAttributeValue<string>("esl_relatedobjecttype");
			}
			set
			{
				this.OnPropertyChanging("esl_relatedobjecttype");
				this.SetAttributeValue("esl_relatedobjecttype", value);
				this.OnPropertyChanged("esl_relatedobjecttype");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_writeback")]
		public System.Nullable<bool> esl_writeback
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_writeback");
			}
			set
			{
				this.OnPropertyChanging("esl_writeback");
				this.SetAttributeValue("esl_writeback", value);
				this.OnPropertyChanged("esl_writeback");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_writebackdoesnotoverwriteexisting")]
		public System.Nullable<bool> esl_writebackdoesnotoverwriteexisting
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_writebackdoesnotoverwriteexisting");
			}
			set
			{
				this.OnPropertyChanging("esl_writebackdoesnotoverwriteexisting");
				this.SetAttributeValue("esl_writebackdoesnotoverwriteexisting", value);
				this.OnPropertyChanged("esl_writebackdoesnotoverwriteexisting");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_writebackdoesnotwriteempty")]
		public System.Nullable<bool> esl_writebackdoesnotwriteempty
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_writebackdoesnotwriteempty");
			}
			set
			{
				this.OnPropertyChanging("esl_writebackdoesnotwriteempty");
				this.SetAttributeValue("esl_writebackdoesnotwriteempty", value);
				this.OnPropertyChanged("esl_writebackdoesnotwriteempty");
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
		public esl_fieldreferenceState? statecode
		{
			get
			{
				Microsoft.Xrm.Sdk.OptionSetValue enumValue = this.GetAttributeValue<Microsoft.Xrm.Sdk.OptionSetValue>("statecode");
				if ((enumValue != null))
				{
					return ((esl_fieldreferenceState)(System.Enum.ToObject(typeof(esl_fieldreferenceState), enumValue.Value)));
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
		/// N:1, esl_fieldmapping_fieldreference
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_fieldmappingid")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("esl_fieldmapping_fieldreference")]
		public esl_fieldmapping esl_fieldmapping_fieldreference
		{
			get
			{
				return this.GetRelatedEntity<esl_fieldmapping>("esl_fieldmapping_fieldreference", null);
			}
			set
			{
				this.OnPropertyChanging("esl_fieldmapping_fieldreference");
				this.SetRelatedEntity<esl_fieldmapping>("esl_fieldmapping_fieldreference", null, value);
				this.OnPropertyChanged("esl_fieldmapping_fieldreference");
			}
		}
		
		/// <summary>
		/// N:1, esl_package_fieldreference
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_packageid")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("esl_package_fieldreference")]
		public esl_package esl_package_fieldreference
		{
			get
			{
				return this.GetRelatedEntity<esl_package>("esl_package_fieldreference", null);
			}
			set
			{
				this.OnPropertyChanging("esl_package_fieldreference");
				this.SetRelatedEntity<esl_package>("esl_package_fieldreference", null, value);
				this.OnPropertyChanged("esl_package_fieldreference");
			}
		}
		
		/// <summary>
		/// N:1, lk_esl_fieldreference_createdby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("createdby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_fieldreference_createdby")]
		public SystemUser lk_esl_fieldreference_createdby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_fieldreference_createdby", null);
			}
		}
		
		/// <summary>
		/// N:1, lk_esl_fieldreference_createdonbehalfby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("createdonbehalfby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_fieldreference_createdonbehalfby")]
		public SystemUser lk_esl_fieldreference_createdonbehalfby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_fieldreference_createdonbehalfby", null);
			}
		}
		
		/// <summary>
		/// N:1, lk_esl_fieldreference_modifiedby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("modifiedby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_fieldreference_modifiedby")]
		public SystemUser lk_esl_fieldreference_modifiedby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_fieldreference_modifiedby", null);
			}
		}
		
		/// <summary>
		/// N:1, lk_esl_fieldreference_modifiedonbehalfby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("modifiedonbehalfby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_fieldreference_modifiedonbehalfby")]
		public SystemUser lk_esl_fieldreference_modifiedonbehalfby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_fieldreference_modifiedonbehalfby", null);
			}
		}
	}
}
