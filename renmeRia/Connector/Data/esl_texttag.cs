using renmeRia.Connector.Extensions;

namespace renmeRia.Connector.Data
{
	/// <summary>
	/// Document can contain multiple text tags
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute()]
	[Microsoft.Xrm.Sdk.Client.EntityLogicalNameAttribute("esl_texttag")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
	public class esl_texttag : Microsoft.Xrm.Sdk.Entity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public esl_texttag() : 
				base(EntityLogicalName)
		{
		}
		
		public const string EntityLogicalName = "esl_texttag";
		
		public const int EntityTypeCode = 10019;
		
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
		
		[System.Diagnostics.DebuggerNonUserCode()]
		private void OnPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		private void OnPropertyChanging(string propertyName)
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, new System.ComponentModel.PropertyChangingEventArgs(propertyName));
			}
		}
		
		#region Attributes
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("createdon")]
		public System.Nullable<System.DateTime> CreatedOn
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.DateTime>>("createdon");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_characterindex")]
		public System.Nullable<int> esl_characterindex
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<int>>("esl_characterindex");
			}
			set
			{
				this.OnPropertyChanging("esl_characterindex");
				this.SetAttributeValue("esl_characterindex", value);
				this.OnPropertyChanged("esl_characterindex");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_defaultvalue")]
		public string esl_defaultvalue
		{
			get
			{
				return this.GetAttributeValue<string>("esl_defaultvalue");
			}
			set
			{
				this.OnPropertyChanging("esl_defaultvalue");
				this.SetAttributeValue("esl_defaultvalue", value);
				this.OnPropertyChanged("esl_defaultvalue");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_defaultvaluecb")]
		public System.Nullable<bool> esl_defaultvaluecb
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_defaultvaluecb");
			}
			set
			{
				this.OnPropertyChanging("esl_defaultvaluecb");
				this.SetAttributeValue("esl_defaultvaluecb", value);
				this.OnPropertyChanged("esl_defaultvaluecb");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_defaultvalueml")]
		public string esl_defaultvalueml
		{
			get
			{
				return this.GetAttributeValue<string>("esl_defaultvalueml");
			}
			set
			{
				this.OnPropertyChanging("esl_defaultvalueml");
				this.SetAttributeValue("esl_defaultvalueml", value);
				this.OnPropertyChanged("esl_defaultvalueml");
			}
		}
		
		/// <summary>
		/// Height in pixels
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_height")]
		public System.Nullable<int> esl_height
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<int>>("esl_height");
			}
			set
			{
				this.OnPropertyChanging("esl_height");
				this.SetAttributeValue("esl_height", value);
				this.OnPropertyChanged("esl_height");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_leftoffset")]
		public System.Nullable<int> esl_leftoffset
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<int>>("esl_leftoffset");
			}
			set
			{
				this.OnPropertyChanging("esl_leftoffset");
				this.SetAttributeValue("esl_leftoffset", value);
				this.OnPropertyChanged("esl_leftoffset");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_list")]
		public string esl_list
		{
			get
			{
				return this.GetAttributeValue<string>("esl_list");
			}
			set
			{
				this.OnPropertyChanging("esl_list");
				this.SetAttributeValue("esl_list", value);
				this.OnPropertyChanged("esl_list");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_maximumlength")]
		public System.Nullable<int> esl_maximumlength
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<int>>("esl_maximumlength");
			}
			set
			{
				this.OnPropertyChanging("esl_maximumlength");
				this.SetAttributeValue("esl_maximumlength", value);
				this.OnPropertyChanged("esl_maximumlength");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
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
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_occurrence")]
		public System.Nullable<int> esl_occurrence
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<int>>("esl_occurrence");
			}
			set
			{
				this.OnPropertyChanging("esl_occurrence");
				this.SetAttributeValue("esl_occurrence", value);
				this.OnPropertyChanged("esl_occurrence");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_outputtype")]
		public Microsoft.Xrm.Sdk.OptionSetValue esl_outputtype
		{
			get
			{
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.OptionSetValue>("esl_outputtype");
			}
			set
			{
				this.OnPropertyChanging("esl_outputtype");
				if ((value == null))
				{
					this.SetAttributeValue("esl_outputtype", null);
				}
				else
				{
					this.SetAttributeValue("esl_outputtype", new Microsoft.Xrm.Sdk.OptionSetValue(value.Value));
				}
				this.OnPropertyChanged("esl_outputtype");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_page")]
		public System.Nullable<int> esl_page
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<int>>("esl_page");
			}
			set
			{
				this.OnPropertyChanging("esl_page");
				this.SetAttributeValue("esl_page", value);
				this.OnPropertyChanged("esl_page");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_radiogroup")]
		public string esl_radiogroup
		{
			get
			{
				return this.GetAttributeValue<string>("esl_radiogroup");
			}
			set
			{
				this.OnPropertyChanging("esl_radiogroup");
				this.SetAttributeValue("esl_radiogroup", value);
				this.OnPropertyChanged("esl_radiogroup");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_required")]
		public System.Nullable<bool> esl_required
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_required");
			}
			set
			{
				this.OnPropertyChanging("esl_required");
				this.SetAttributeValue("esl_required", value);
				this.OnPropertyChanged("esl_required");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_signerlabelid")]
		public Microsoft.Xrm.Sdk.EntityReference esl_signerlabelId
		{
			get
			{
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.EntityReference>("esl_signerlabelid");
			}
			set
			{
				this.OnPropertyChanging("esl_signerlabelId");
				this.SetAttributeValue("esl_signerlabelid", value);
				this.OnPropertyChanged("esl_signerlabelId");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_text")]
		public string esl_text
		{
			get
			{
				return this.GetAttributeValue<string>("esl_text");
			}
			set
			{
				this.OnPropertyChanging("esl_text");
				this.SetAttributeValue("esl_text", value);
				this.OnPropertyChanged("esl_text");
			}
		}
		
		/// <summary>
		/// Unique identifier for entity instances
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_texttagid")]
		public System.Nullable<System.Guid> esl_texttagId
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.Guid>>("esl_texttagid");
			}
			set
			{
				this.OnPropertyChanging("esl_texttagId");
				this.SetAttributeValue("esl_texttagid", value);
				if (value.HasValue)
				{
					base.Id = value.Value;
				}
				else
				{
					base.Id = System.Guid.Empty;
				}
				this.OnPropertyChanged("esl_texttagId");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_texttagid")]
		public override System.Guid Id
		{
			get
			{
				return base.Id;
			}
			set
			{
				this.esl_texttagId = value;
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_topoffset")]
		public System.Nullable<int> esl_topoffset
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<int>>("esl_topoffset");
			}
			set
			{
				this.OnPropertyChanging("esl_topoffset");
				this.SetAttributeValue("esl_topoffset", value);
				this.OnPropertyChanged("esl_topoffset");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_type")]
		public Microsoft.Xrm.Sdk.OptionSetValue esl_type
		{
			get
			{
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.OptionSetValue>("esl_type");
			}
			set
			{
				this.OnPropertyChanging("esl_type");
				this.SetAttributeValue("esl_type", (value == null) ? null : new Microsoft.Xrm.Sdk.OptionSetValue(value.Value));
				this.OnPropertyChanged("esl_type");
			}
		}
		
		/// <summary>
		/// Width in pixels
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_width")]
		public System.Nullable<int> esl_width
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<int>>("esl_width");
			}
			set
			{
				this.OnPropertyChanging("esl_width");
				this.SetAttributeValue("esl_width", value);
				this.OnPropertyChanged("esl_width");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("modifiedon")]
		public System.Nullable<System.DateTime> ModifiedOn
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.DateTime>>("modifiedon");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("organizationid")]
		public Microsoft.Xrm.Sdk.EntityReference OrganizationId
		{
			get
			{
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.EntityReference>("organizationid");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("statecode")]
		public System.Nullable<esl_texttagState> statecode
		{
			get
			{
				Microsoft.Xrm.Sdk.OptionSetValue value = this.GetAttributeValue<Microsoft.Xrm.Sdk.OptionSetValue>("statecode");
				if ((value != null))
				{
					return ((esl_texttagState)(System.Enum.ToObject(typeof(esl_texttagState), value.Value)));
				}
				else
				{
					return default(System.Nullable<esl_texttagState>);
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
					this.SetAttributeValue("statecode", new Microsoft.Xrm.Sdk.OptionSetValue(((int)(value))));
				}
				this.OnPropertyChanged("statecode");
			}
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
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
		/// N:1, esl_label_texttag
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_signerlabelid")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("esl_label_texttag")]
		public renmeRia.Connector.Data.esl_signerlabel esl_label_texttag
		{
			get
			{
				return this.GetRelatedEntity<renmeRia.Connector.Data.esl_signerlabel>("esl_label_texttag", null);
			}
			set
			{
				this.OnPropertyChanging("esl_label_texttag");
				this.SetRelatedEntity<renmeRia.Connector.Data.esl_signerlabel>("esl_label_texttag", null, value);
				this.OnPropertyChanged("esl_label_texttag");
			}
		}

		/// <summary>
		/// N:1, lk_esl_texttag_createdby
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("createdby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_texttag_createdby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_texttag_createdby
		{
			get
			{
				return this.GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_texttag_createdby", null);
			}
		}

		/// <summary>
		/// N:1, lk_esl_texttag_createdonbehalfby
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("createdonbehalfby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_texttag_createdonbehalfby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_texttag_createdonbehalfby
		{
			get
			{
				return this.GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_texttag_createdonbehalfby", null);
			}
		}

		/// <summary>
		/// N:1, lk_esl_texttag_modifiedby
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("modifiedby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_texttag_modifiedby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_texttag_modifiedby
		{
			get
			{
				return this.GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_texttag_modifiedby", null);
			}
		}

		/// <summary>
		/// N:1, lk_esl_texttag_modifiedonbehalfby
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("modifiedonbehalfby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_texttag_modifiedonbehalfby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_texttag_modifiedonbehalfby
		{
			get
			{
				return this.GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_texttag_modifiedonbehalfby", null);
			}
		}
		
		#endregion

		#region Labels

		public esl_signerlabel Label { get; set; }

		private string _value;

		public string Value
		{
			get => _value ?? (_value = (esl_outputtype.ToEnum<esl_texttag_esl_outputtype>() == esl_texttag_esl_outputtype.InputCheckbox
				? (esl_defaultvaluecb ?? false).ToString()
				: (esl_outputtype.ToEnum<esl_texttag_esl_outputtype>() == esl_texttag_esl_outputtype.InputTextArea ||
				esl_outputtype.ToEnum<esl_texttag_esl_outputtype>() == esl_texttag_esl_outputtype.InputList
					? esl_defaultvalueml :
					(esl_outputtype.ToEnum<esl_texttag_esl_outputtype>() == esl_texttag_esl_outputtype.InputLabel ||
					esl_outputtype.ToEnum<esl_texttag_esl_outputtype>() == esl_texttag_esl_outputtype.InputTextField
						? esl_defaultvalue
						: (esl_outputtype.ToEnum<esl_texttag_esl_outputtype>() == esl_texttag_esl_outputtype.InputRadio
							? (esl_defaultvaluecb ?? false).ToString()
							: null)))));
			set => _value = value;
		}

		#endregion

		public Microsoft.Xrm.Sdk.EntityReference GetRelated(esl_fieldreference @ref)
		{
			Microsoft.Xrm.Sdk.EntityReference entityReference = null;

			var type = @ref.esl_mappingtype.ToEnum<esl_fieldreference_esl_mappingtype>();
			switch (type)
			{
				case esl_fieldreference_esl_mappingtype.Signer:
					entityReference = Label.Signer.GetRelatedRecord(@ref.esl_relatedobjecttype);
					break;

				case esl_fieldreference_esl_mappingtype.RelatedEntity:
					var package = Label?.Signer?.Package;
					if (package != null && package.esl_lookupentitytype == @ref.esl_relatedobjecttype)
					{
						entityReference = new Microsoft.Xrm.Sdk.EntityReference(package.esl_lookupentitytype,
							new System.Guid(package.esl_loopkuprecordguid));
					}

					break;
			}

			return entityReference;
		}
	}
}
