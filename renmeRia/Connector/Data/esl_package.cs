using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;

[assembly: ProxyTypesAssembly]
namespace renmeRia.Connector.Data
{
	/// <summary>
	/// 'esl_package'.<br />
	/// Signature package
	/// </summary>
	[DataContract, EntityLogicalName("esl_package")]
	[System.CodeDom.Compiler.GeneratedCode("CrmSvcUtil", "8.2.0.749")]
	public class esl_package : Entity, INotifyPropertyChanging, INotifyPropertyChanged
	{
		public esl_package() : 
				base(EntityLogicalName)
		{
		}
		
		public const string EntityLogicalName = "esl_package";
		public const int EntityTypeCode = 10012;
		#region Attributes

		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;
		
		private void OnPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void OnPropertyChanging(string propertyName)
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
			}
		}
		
		[AttributeLogicalName("esl_autocomplete")]
		public bool? esl_autocomplete
		{
			get
			{
				return this.GetAttributeValue<bool?>("esl_autocomplete");
			}
			set
			{
				this.OnPropertyChanging("esl_autocomplete");
				this.SetAttributeValue("esl_autocomplete", value);
				this.OnPropertyChanged("esl_autocomplete");
			}
		}
		
		[AttributeLogicalName("esl_autopreparewithtexttags")]
		public bool? esl_autopreparewithtexttags
		{
			get
			{
				return this.GetAttributeValue<bool?>("esl_autopreparewithtexttags");
			}
			set
			{
				this.OnPropertyChanging("esl_autopreparewithtexttags");
				this.SetAttributeValue("esl_autopreparewithtexttags", value);
				this.OnPropertyChanged("esl_autopreparewithtexttags");
			}
		}
		
		[AttributeLogicalName("esl_basedontemplate")]
		public EntityReference esl_basedontemplate
		{
			get
			{
				return this.GetAttributeValue<EntityReference>("esl_basedontemplate");
			}
			set
			{
				this.OnPropertyChanging("esl_basedontemplate");
				this.SetAttributeValue("esl_basedontemplate", value);
				this.OnPropertyChanged("esl_basedontemplate");
			}
		}
		
		[AttributeLogicalName("esl_completedsignercount")]
		public string esl_completedsignercount
		{
			get
			{
				return this.GetAttributeValue<string>("esl_completedsignercount");
			}
			set
			{
				this.OnPropertyChanging("esl_completedsignercount");
				this.SetAttributeValue("esl_completedsignercount", value);
				this.OnPropertyChanged("esl_completedsignercount");
			}
		}
		
		[AttributeLogicalName("esl_conventionid")]
		public EntityReference esl_conventionId
		{
			get
			{
				return this.GetAttributeValue<EntityReference>("esl_conventionid");
			}
			set
			{
				this.OnPropertyChanging("esl_conventionId");
				this.SetAttributeValue("esl_conventionid", value);
				this.OnPropertyChanged("esl_conventionId");
			}
		}
		
		[AttributeLogicalName("esl_description")]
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
		
		[AttributeLogicalName("esl_emailmessage")]
		public string esl_emailmessage
		{
			get
			{
				return this.GetAttributeValue<string>("esl_emailmessage");
			}
			set
			{
				this.OnPropertyChanging("esl_emailmessage");
				this.SetAttributeValue("esl_emailmessage", value);
				this.OnPropertyChanged("esl_emailmessage");
			}
		}
		
		[AttributeLogicalName("esl_enforcesignerorder")]
		public bool? esl_enforcesignerorder
		{
			get
			{
				return this.GetAttributeValue<bool?>("esl_enforcesignerorder");
			}
			set
			{
				this.OnPropertyChanging("esl_enforcesignerorder");
				this.SetAttributeValue("esl_enforcesignerorder", value);
				this.OnPropertyChanged("esl_enforcesignerorder");
			}
		}
		
		[AttributeLogicalName("esl_expirationdate")]
		public System.DateTime? esl_expirationdate
		{
			get
			{
				return this.GetAttributeValue<System.DateTime?>("esl_expirationdate");
			}
			set
			{
				this.OnPropertyChanging("esl_expirationdate");
				this.SetAttributeValue("esl_expirationdate", value);
				this.OnPropertyChanged("esl_expirationdate");
			}
		}
		
		[AttributeLogicalName("esl_inpersonsigning")]
		public bool? esl_inpersonsigning
		{
			get
			{
				return this.GetAttributeValue<bool?>("esl_inpersonsigning");
			}
			set
			{
				this.OnPropertyChanging("esl_inpersonsigning");
				this.SetAttributeValue("esl_inpersonsigning", value);
				this.OnPropertyChanged("esl_inpersonsigning");
			}
		}
		
		[AttributeLogicalName("esl_insertdynamiccrmvalues")]
		public bool? esl_insertdynamiccrmvalues
		{
			get
			{
				return this.GetAttributeValue<bool?>("esl_insertdynamiccrmvalues");
			}
			set
			{
				this.OnPropertyChanging("esl_insertdynamiccrmvalues");
				this.SetAttributeValue("esl_insertdynamiccrmvalues", value);
				this.OnPropertyChanged("esl_insertdynamiccrmvalues");
			}
		}
		
		[AttributeLogicalName("esl_issendpackage")]
		public bool? esl_issendpackage
		{
			get
			{
				return this.GetAttributeValue<bool?>("esl_issendpackage");
			}
			set
			{
				this.OnPropertyChanging("esl_issendpackage");
				this.SetAttributeValue("esl_issendpackage", value);
				this.OnPropertyChanged("esl_issendpackage");
			}
		}
		
		[AttributeLogicalName("esl_languageid")]
		public EntityReference esl_languageId
		{
			get
			{
				return this.GetAttributeValue<EntityReference>("esl_languageid");
			}
			set
			{
				this.OnPropertyChanging("esl_languageId");
				this.SetAttributeValue("esl_languageid", value);
				this.OnPropertyChanged("esl_languageId");
			}
		}
		
		[AttributeLogicalName("esl_lookupentitytype")]
		public string esl_lookupentitytype
		{
			get
			{
				return this.GetAttributeValue<string>("esl_lookupentitytype");
			}
			set
			{
				this.OnPropertyChanging("esl_lookupentitytype");
				this.SetAttributeValue("esl_lookupentitytype", value);
				this.OnPropertyChanged("esl_lookupentitytype");
			}
		}
		
		[AttributeLogicalName("esl_lookuprecordname")]
		public string esl_lookuprecordname
		{
			get
			{
				return this.GetAttributeValue<string>("esl_lookuprecordname");
			}
			set
			{
				this.OnPropertyChanging("esl_lookuprecordname");
				this.SetAttributeValue("esl_lookuprecordname", value);
				this.OnPropertyChanged("esl_lookuprecordname");
			}
		}
		
		[AttributeLogicalName("esl_loopkuprecordguid")]
		public string esl_loopkuprecordguid
		{
			get
			{
				return this.GetAttributeValue<string>("esl_loopkuprecordguid");
			}
			set
			{
				this.OnPropertyChanging("esl_loopkuprecordguid");
				this.SetAttributeValue("esl_loopkuprecordguid", value);
				this.OnPropertyChanged("esl_loopkuprecordguid");
			}
		}
		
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
		
		[AttributeLogicalName("esl_packageid")]
		public System.Nullable<System.Guid> esl_packageId
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.Guid>>("esl_packageid");
			}
			set
			{
				this.OnPropertyChanging("esl_packageId");
				this.SetAttributeValue("esl_packageid", value);
				if (value.HasValue)
				{
					base.Id = value.Value;
				}
				else
				{
					base.Id = System.Guid.Empty;
				}
				this.OnPropertyChanged("esl_packageId");
			}
		}
		
		[AttributeLogicalName("esl_packageid")]
		public override System.Guid Id
		{
			get
			{
				return base.Id;
			}
			set
			{
				this.esl_packageId = value;
			}
		}
		
		[AttributeLogicalName("esl_statusdetails")]
		public string esl_statusdetails
		{
			get
			{
				return this.GetAttributeValue<string>("esl_statusdetails");
			}
			set
			{
				this.OnPropertyChanging("esl_statusdetails");
				this.SetAttributeValue("esl_statusdetails", value);
				this.OnPropertyChanged("esl_statusdetails");
			}
		}
		
		[AttributeLogicalName("esl_webpackageid")]
		public string esl_webpackageid
		{
			get
			{
				return this.GetAttributeValue<string>("esl_webpackageid");
			}
			set
			{
				this.OnPropertyChanging("esl_webpackageid");
				this.SetAttributeValue("esl_webpackageid", value);
				this.OnPropertyChanged("esl_webpackageid");
			}
		}
		
		[AttributeLogicalName("ownerid")]
		public EntityReference OwnerId
		{
			get
			{
				return this.GetAttributeValue<EntityReference>("ownerid");
			}
			set
			{
				this.OnPropertyChanging("OwnerId");
				this.SetAttributeValue("ownerid", value);
				this.OnPropertyChanged("OwnerId");
			}
		}
		
		[AttributeLogicalName("statecode")]
		public esl_packageState? statecode
		{
			get
			{
				OptionSetValue value = this.GetAttributeValue<OptionSetValue>("statecode");
				if ((value != null))
				{
					return ((esl_packageState)(System.Enum.ToObject(typeof(esl_packageState), value.Value)));
				}
				else
				{
					return default(esl_packageState?);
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
					this.SetAttributeValue("statecode", new OptionSetValue((int)(value)));
				}
				this.OnPropertyChanged("statecode");
			}
		}
		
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
					this.SetAttributeValue("statuscode", new OptionSetValue(value.Value));
				}
				this.OnPropertyChanged("statuscode");
			}
		}
		#endregion
		#region Relationships
		
		/// <summary>
		/// 1:N, 'esl_package_Annotations'
		/// </summary>
		[RelationshipSchemaName("esl_package_Annotations")]
		public IEnumerable<Annotation> esl_package_Annotations
		{
			get
			{
				return this.GetRelatedEntities<Annotation>("esl_package_Annotations", null);
			}
			set
			{
				this.OnPropertyChanging("esl_package_Annotations");
				this.SetRelatedEntities<Annotation>("esl_package_Annotations", null, value);
				this.OnPropertyChanged("esl_package_Annotations");
			}
		}
		
		/// <summary>
		/// 1:N, 'esl_package_document'
		/// </summary>
		[RelationshipSchemaName("esl_package_document")]
		public IEnumerable<esl_document> esl_package_document
		{
			get
			{
				return this.GetRelatedEntities<esl_document>("esl_package_document", null);
			}
			set
			{
				this.OnPropertyChanging("esl_package_document");
				this.SetRelatedEntities<esl_document>("esl_package_document", null, value);
				this.OnPropertyChanged("esl_package_document");
			}
		}
		
		/// <summary>
		/// 1:N, 'esl_package_fieldreference'
		/// </summary>
		[RelationshipSchemaName("esl_package_fieldreference")]
		public IEnumerable<esl_fieldreference> esl_package_fieldreference
		{
			get
			{
				return this.GetRelatedEntities<esl_fieldreference>("esl_package_fieldreference", null);
			}
			set
			{
				this.OnPropertyChanging("esl_package_fieldreference");
				this.SetRelatedEntities<esl_fieldreference>("esl_package_fieldreference", null, value);
				this.OnPropertyChanged("esl_package_fieldreference");
			}
		}
		
		/// <summary>
		/// 1:N, 'esl_package_signer'
		/// </summary>
		[RelationshipSchemaName("esl_package_signer")]
		public IEnumerable<esl_signer> esl_package_signer
		{
			get
			{
				return this.GetRelatedEntities<esl_signer>("esl_package_signer", null);
			}
			set
			{
				this.OnPropertyChanging("esl_package_signer");
				this.SetRelatedEntities<esl_signer>("esl_package_signer", null, value);
				this.OnPropertyChanged("esl_package_signer");
			}
		}
		
		/// <summary>
		/// 1:N, 'esl_package_signerlabel'
		/// </summary>
		[RelationshipSchemaName("esl_package_signerlabel")]
		public IEnumerable<esl_signerlabel> esl_package_signerlabel
		{
			get
			{
				return this.GetRelatedEntities<esl_signerlabel>("esl_package_signerlabel", null);
			}
			set
			{
				this.OnPropertyChanging("esl_package_signerlabel");
				this.SetRelatedEntities<esl_signerlabel>("esl_package_signerlabel", null, value);
				this.OnPropertyChanged("esl_package_signerlabel");
			}
		}
		
		/// <summary>
		/// N:1, 'esl_convention_package'
		/// </summary>
		[AttributeLogicalName("esl_conventionid"), RelationshipSchemaName("esl_convention_package")]
		public esl_convention esl_convention_package
		{
			get
			{
				return this.GetRelatedEntity<esl_convention>("esl_convention_package", null);
			}
			set
			{
				this.OnPropertyChanging("esl_convention_package");
				this.SetRelatedEntity<esl_convention>("esl_convention_package", null, value);
				this.OnPropertyChanged("esl_convention_package");
			}
		}
		
		/// <summary>
		/// N:1, 'esl_language_package'
		/// </summary>
		[AttributeLogicalName("esl_languageid"), RelationshipSchemaName("esl_language_package")]
		public esl_language esl_language_package
		{
			get
			{
				return this.GetRelatedEntity<esl_language>("esl_language_package", null);
			}
			set
			{
				this.OnPropertyChanging("esl_language_package");
				this.SetRelatedEntity<esl_language>("esl_language_package", null, value);
				this.OnPropertyChanged("esl_language_package");
			}
		}
		
		/// <summary>
		/// N:1, 'esl_template_package'
		/// </summary>
		[AttributeLogicalName("esl_basedontemplate"), RelationshipSchemaName("esl_template_package")]
		public esl_template esl_template_package
		{
			get
			{
				return this.GetRelatedEntity<esl_template>("esl_template_package", null);
			}
			set
			{
				this.OnPropertyChanging("esl_template_package");
				this.SetRelatedEntity<esl_template>("esl_template_package", null, value);
				this.OnPropertyChanged("esl_template_package");
			}
		}
		#endregion

		#region renmeRia Custom Properties

		public esl_package(EntityReference reference) : this()
		{
			Id = reference.Id;
		}

		public static class Fields
		{
			public const string esl_documentorder = "esl_documentorder";
			public const string esl_webpackageid = "esl_webpackageid";
		}

		public string Origin { get; set; }

		public string SenderSessionToken { get; set; }

		public PluginResponse Response { get; set; }

		public bool HasConvention => esl_conventionId != null;

		public bool IsBasedOnTemplate => esl_basedontemplate != null;

		public bool IsDynamicPackage => esl_insertdynamiccrmvalues ?? false;

		public esl_convention Convention => esl_convention_package;

		public List<esl_document> Documents => esl_package_document?.OrderBy(d => d.esl_documentorder ?? 0).ToList() ?? new List<esl_document>();

		public List<esl_signer> Signers => esl_package_signer?.OrderBy(s => s.esl_signingorder ?? 0).ToList() ?? new List<esl_signer>();

		public esl_signer Owner => Signers.FirstOrDefault(s => s.esl_ispackageowner == true);

		public List<esl_signerlabel> Labels => esl_package_signerlabel?.ToList() ?? new List<esl_signerlabel>();

		public List<esl_fieldreference> FieldMappings => esl_package_fieldreference?.ToList() ?? new List<esl_fieldreference>();

		public List<Annotation> Annotations => esl_package_Annotations?.ToList() ?? new List<Annotation>();

		#endregion
	}
}
