using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
namespace renmeRia.Connector.Data
{
	/// <summary>
	/// 'esl_template'.<br />
	/// Signature package template
	/// </summary>
	[DataContract, EntityLogicalName("esl_template")]
	[System.CodeDom.Compiler.GeneratedCode("CrmSvcUtil", "8.2.0.749")]
	public class esl_template : Entity, INotifyPropertyChanging, INotifyPropertyChanged
	{
		public esl_template() : 
				base(EntityLogicalName)
		{
		}
		
		public const string EntityLogicalName = "esl_template";
		public const int EntityTypeCode = 10016;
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
		
		[AttributeLogicalName("esl_templateid")]
		public System.Nullable<System.Guid> esl_templateId
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.Guid>>("esl_templateid");
			}
			set
			{
				this.OnPropertyChanging("esl_templateId");
				this.SetAttributeValue("esl_templateid", value);
				if (value.HasValue)
				{
					base.Id = value.Value;
				}
				else
				{
					base.Id = System.Guid.Empty;
				}
				this.OnPropertyChanged("esl_templateId");
			}
		}
		
		[AttributeLogicalName("esl_templateid")]
		public override System.Guid Id
		{
			get
			{
				return base.Id;
			}
			set
			{
				this.esl_templateId = value;
			}
		}
		
		[AttributeLogicalName("esl_webtemplateid")]
		public string esl_webtemplateid
		{
			get
			{
				return this.GetAttributeValue<string>("esl_webtemplateid");
			}
			set
			{
				this.OnPropertyChanging("esl_webtemplateid");
				this.SetAttributeValue("esl_webtemplateid", value);
				this.OnPropertyChanged("esl_webtemplateid");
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
		/// 1:N, 'esl_template_document'
		/// </summary>
		[RelationshipSchemaName("esl_template_document")]
		public IEnumerable<esl_templatedocument> esl_template_document
		{
			get
			{
				return this.GetRelatedEntities<esl_templatedocument>("esl_template_document", null);
			}
			set
			{
				this.OnPropertyChanging("esl_template_document");
				this.SetRelatedEntities<esl_templatedocument>("esl_template_document", null, value);
				this.OnPropertyChanged("esl_template_document");
			}
		}
		
		/// <summary>
		/// 1:N, 'esl_template_signer'
		/// </summary>
		[RelationshipSchemaName("esl_template_signer")]
		public IEnumerable<esl_templatesigner> esl_template_signer
		{
			get
			{
				return this.GetRelatedEntities<esl_templatesigner>("esl_template_signer", null);
			}
			set
			{
				this.OnPropertyChanging("esl_template_signer");
				this.SetRelatedEntities<esl_templatesigner>("esl_template_signer", null, value);
				this.OnPropertyChanged("esl_template_signer");
			}
		}
		
		/// <summary>
		/// N:1, 'esl_convention_template'
		/// </summary>
		[AttributeLogicalName("esl_conventionid"), RelationshipSchemaName("esl_convention_template")]
		public esl_convention esl_convention_template
		{
			get
			{
				return this.GetRelatedEntity<esl_convention>("esl_convention_template", null);
			}
			set
			{
				this.OnPropertyChanging("esl_convention_template");
				this.SetRelatedEntity<esl_convention>("esl_convention_template", null, value);
				this.OnPropertyChanged("esl_convention_template");
			}
		}
		
		/// <summary>
		/// N:1, 'esl_language_template'
		/// </summary>
		[AttributeLogicalName("esl_languageid"), RelationshipSchemaName("esl_language_template")]
		public esl_language esl_language_template
		{
			get
			{
				return this.GetRelatedEntity<esl_language>("esl_language_template", null);
			}
			set
			{
				this.OnPropertyChanging("esl_language_template");
				this.SetRelatedEntity<esl_language>("esl_language_template", null, value);
				this.OnPropertyChanged("esl_language_template");
			}
		}
		#endregion

		#region renmeRia Custom Properties

		public string Origin { get; set; }

		public string SenderSessionToken { get; set; }

		public List<esl_templatedocument> Documents => esl_template_document?.OrderBy(d => d.esl_documentorder ?? 0).ToList() ?? new List<esl_templatedocument>();

		public List<esl_templatesigner> Signers => esl_template_signer?.OrderBy(s => s.esl_signingorder ?? 0).ToList() ?? new List<esl_templatesigner>();

		public esl_templatesigner Owner => Signers.FirstOrDefault(s => s.esl_ispackageowner == true);

		#endregion
	}
}
