using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
namespace renmeRia.Connector.Data
{
	/// <summary>
	/// 'esl_templatedocument'.<br />
	/// Document of a signature package template
	/// </summary>
	[DataContract, EntityLogicalName("esl_templatedocument")]
	[System.CodeDom.Compiler.GeneratedCode("CrmSvcUtil", "8.2.0.749")]
	public class esl_templatedocument : Entity, INotifyPropertyChanging, INotifyPropertyChanged, ICrmDocument
	{
		public esl_templatedocument() : 
				base(EntityLogicalName)
		{
		}
		
		public const string EntityLogicalName = "esl_templatedocument";
		public const int EntityTypeCode = 10017;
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
		
		[AttributeLogicalName("esl_acceptonly")]
		public bool? esl_acceptonly
		{
			get
			{
				return this.GetAttributeValue<bool?>("esl_acceptonly");
			}
			set
			{
				this.OnPropertyChanging("esl_acceptonly");
				this.SetAttributeValue("esl_acceptonly", value);
				this.OnPropertyChanged("esl_acceptonly");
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
		
		[AttributeLogicalName("esl_documentorder")]
		public int? esl_documentorder
		{
			get
			{
				return this.GetAttributeValue<int?>("esl_documentorder");
			}
			set
			{
				this.OnPropertyChanging("esl_documentorder");
				this.SetAttributeValue("esl_documentorder", value);
				this.OnPropertyChanged("esl_documentorder");
			}
		}
		
		[AttributeLogicalName("esl_esldocid")]
		public string esl_esldocid
		{
			get
			{
				return this.GetAttributeValue<string>("esl_esldocid");
			}
			set
			{
				this.OnPropertyChanging("esl_esldocid");
				this.SetAttributeValue("esl_esldocid", value);
				this.OnPropertyChanged("esl_esldocid");
			}
		}
		
		[AttributeLogicalName("esl_filename")]
		public string esl_filename
		{
			get
			{
				return this.GetAttributeValue<string>("esl_filename");
			}
			set
			{
				this.OnPropertyChanging("esl_filename");
				this.SetAttributeValue("esl_filename", value);
				this.OnPropertyChanged("esl_filename");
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
		
		[AttributeLogicalName("esl_templatedocumentid")]
		public System.Nullable<System.Guid> esl_templatedocumentId
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.Guid>>("esl_templatedocumentid");
			}
			set
			{
				this.OnPropertyChanging("esl_templatedocumentId");
				this.SetAttributeValue("esl_templatedocumentid", value);
				if (value.HasValue)
				{
					base.Id = value.Value;
				}
				else
				{
					base.Id = System.Guid.Empty;
				}
				this.OnPropertyChanged("esl_templatedocumentId");
			}
		}
		
		[AttributeLogicalName("esl_templatedocumentid")]
		public override System.Guid Id
		{
			get
			{
				return base.Id;
			}
			set
			{
				this.esl_templatedocumentId = value;
			}
		}
		
		[AttributeLogicalName("esl_templateid")]
		public EntityReference esl_templateId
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
		
		[AttributeLogicalName("statecode")]
		public esl_templatedocumentState? statecode
		{
			get
			{
				OptionSetValue value = this.GetAttributeValue<OptionSetValue>("statecode");
				if ((value != null))
				{
					return ((esl_templatedocumentState)(System.Enum.ToObject(typeof(esl_templatedocumentState), value.Value)));
				}
				else
				{
					return default(esl_templatedocumentState?);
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
		#endregion
		#region Relationships
		
		/// <summary>
		/// 1:N, 'esl_templatedocument_Annotations'
		/// </summary>
		[RelationshipSchemaName("esl_templatedocument_Annotations")]
		public IEnumerable<Annotation> esl_templatedocument_Annotations
		{
			get
			{
				return this.GetRelatedEntities<Annotation>("esl_templatedocument_Annotations", null);
			}
			set
			{
				this.OnPropertyChanging("esl_templatedocument_Annotations");
				this.SetRelatedEntities<Annotation>("esl_templatedocument_Annotations", null, value);
				this.OnPropertyChanged("esl_templatedocument_Annotations");
			}
		}
		
		/// <summary>
		/// N:1, 'esl_template_document'
		/// </summary>
		[AttributeLogicalName("esl_templateid"), RelationshipSchemaName("esl_template_document")]
		public esl_template esl_template_document
		{
			get
			{
				return this.GetRelatedEntity<esl_template>("esl_template_document", null);
			}
			set
			{
				this.OnPropertyChanging("esl_template_document");
				this.SetRelatedEntity<esl_template>("esl_template_document", null, value);
				this.OnPropertyChanged("esl_template_document");
			}
		}
		#endregion

		#region renmeRia Custom Properties

		public byte[] DocumentBytes
		{
			get { return _documentBytes ?? new byte[0] { }; }
			set { _documentBytes = value; }
		}
		private byte[] _documentBytes;

		public string MimeType { get; set; }

		#endregion
	}
}
