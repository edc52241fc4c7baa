using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
using Microsoft.Xrm.Sdk.Messages;
using Microsoft.Xrm.Sdk.Query;
using renmeRia.Connector;
namespace renmeRia.Connector.Data
{
	#region Entities

	#region esl_document

	/// <summary>
	/// 'esl_document'.<br />
	/// 
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("CrmSvcUtil", "8.2.0.749")]
	[DebuggerStepThrough]
	[DataContract, EntityLogicalName("esl_document")]
	public class esl_document : Microsoft.Xrm.Sdk.Entity, INotifyPropertyChanging, INotifyPropertyChanged, ICrmDocument
	{
		
		public esl_document() : 
				base(EntityLogicalName)
		{
		}
		
		public const string EntityLogicalName = "esl_document";
		public const int EntityTypeCode = 10007;
		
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
		
		[AttributeLogicalName("esl_acceptonly")]
		public System.Boolean? esl_acceptonly
		{
			get
			{
				return GetAttributeValue<System.Boolean?>("esl_acceptonly");
			}
			set
			{
				OnPropertyChanging("esl_acceptonly");
				SetAttributeValue("esl_acceptonly", value);
				OnPropertyChanged("esl_acceptonly");
			}
		}
		
		[AttributeLogicalName("esl_description")]
		public System.String esl_description
		{
			get
			{
				return GetAttributeValue<System.String>("esl_description");
			}
			set
			{
				OnPropertyChanging("esl_description");
				SetAttributeValue("esl_description", value);
				OnPropertyChanged("esl_description");
			}
		}
		
		[AttributeLogicalName("esl_documentid")]
		public System.Guid? esl_documentId
		{
			get
			{
				return GetAttributeValue<System.Guid?>("esl_documentid");
			}
			set
			{
				OnPropertyChanging("esl_documentId");
				SetAttributeValue("esl_documentid", value);
				if (value != null)
					base.Id = value.Value;
				else
					base.Id = System.Guid.Empty;
				OnPropertyChanged("esl_documentId");
			}
		}
		
		[AttributeLogicalName("esl_documentid")]
		public override System.Guid Id
		{
			get
			{
				return base.Id;
			}
			set
			{
				esl_documentId = value;
			}
		}
		
		[AttributeLogicalName("esl_documentorder")]
		public System.Int32? esl_documentorder
		{
			get
			{
				return GetAttributeValue<System.Int32?>("esl_documentorder");
			}
			set
			{
				OnPropertyChanging("esl_documentorder");
				SetAttributeValue("esl_documentorder", value);
				OnPropertyChanged("esl_documentorder");
			}
		}
		
		[AttributeLogicalName("esl_esldocid")]
		public System.String esl_esldocid
		{
			get
			{
				return GetAttributeValue<System.String>("esl_esldocid");
			}
			set
			{
				OnPropertyChanging("esl_esldocid");
				SetAttributeValue("esl_esldocid", value);
				OnPropertyChanged("esl_esldocid");
			}
		}
		
		[AttributeLogicalName("esl_filename")]
		public System.String esl_filename
		{
			get
			{
				return GetAttributeValue<System.String>("esl_filename");
			}
			set
			{
				OnPropertyChanging("esl_filename");
				SetAttributeValue("esl_filename", value);
				OnPropertyChanged("esl_filename");
			}
		}
		
		[AttributeLogicalName("esl_name")]
		public System.String esl_name
		{
			get
			{
				return GetAttributeValue<System.String>("esl_name");
			}
			set
			{
				OnPropertyChanging("esl_name");
				SetAttributeValue("esl_name", value);
				OnPropertyChanged("esl_name");
			}
		}
		
		[AttributeLogicalName("esl_packageid")]
		public Microsoft.Xrm.Sdk.EntityReference esl_packageId
		{
			get
			{
				return GetAttributeValue<Microsoft.Xrm.Sdk.EntityReference>("esl_packageid");
			}
			set
			{
				OnPropertyChanging("esl_packageId");
				SetAttributeValue("esl_packageid", value);
				OnPropertyChanged("esl_packageId");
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
		
		[AttributeLogicalName("ownerid")]
		public Microsoft.Xrm.Sdk.EntityReference OwnerId
		{
			get
			{
				return GetAttributeValue<Microsoft.Xrm.Sdk.EntityReference>("ownerid");
			}
			set
			{
				OnPropertyChanging("OwnerId");
				SetAttributeValue("ownerid", value);
				OnPropertyChanged("OwnerId");
			}
		}
		
		[AttributeLogicalName("statecode")]
		public esl_documentState? statecode
		{
			get
			{
				var value = GetAttributeValue<OptionSetValue>("statecode");
				return value == null ? (esl_documentState?)null : (esl_documentState?)value.Value;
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

		#region esl_document_Annotations

		/// <summary>
		/// 1:N, 'esl_document_Annotations'
		/// </summary>
		[RelationshipSchemaName("esl_document_Annotations")]
		public System.Collections.Generic.IEnumerable<renmeRia.Connector.Data.Annotation> esl_document_Annotations
		{
			get
			{
				return GetRelatedEntities<renmeRia.Connector.Data.Annotation>("esl_document_Annotations", null);
			}
			set
			{
				OnPropertyChanging("esl_document_Annotations");
				SetRelatedEntities<renmeRia.Connector.Data.Annotation>("esl_document_Annotations", null, value);
				OnPropertyChanged("esl_document_Annotations");
			}
		}
		
		#endregion

		#region esl_package_document

		/// <summary>
		/// N:1, 'esl_package_document'
		/// </summary>
		[AttributeLogicalName("esl_packageid"), RelationshipSchemaName("esl_package_document")]
		public renmeRia.Connector.Data.esl_package esl_package_document
		{
			get
			{
				return GetRelatedEntity<renmeRia.Connector.Data.esl_package>("esl_package_document", null);
			}
			set
			{
				OnPropertyChanging("esl_package_document");
				SetRelatedEntity<renmeRia.Connector.Data.esl_package>("esl_package_document", null, value);
				OnPropertyChanged("esl_package_document");
			}
		}
		
		#endregion

		#region lk_esl_document_createdby

		/// <summary>
		/// N:1, 'lk_esl_document_createdby'
		/// </summary>
		[AttributeLogicalName("createdby"), RelationshipSchemaName("lk_esl_document_createdby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_document_createdby
		{
			get
			{
				return GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_document_createdby", null);
			}
		}
		#endregion

		#region lk_esl_document_createdonbehalfby

		/// <summary>
		/// N:1, 'lk_esl_document_createdonbehalfby'
		/// </summary>
		[AttributeLogicalName("createdonbehalfby"), RelationshipSchemaName("lk_esl_document_createdonbehalfby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_document_createdonbehalfby
		{
			get
			{
				return GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_document_createdonbehalfby", null);
			}
		}
		#endregion

		#region lk_esl_document_modifiedby

		/// <summary>
		/// N:1, 'lk_esl_document_modifiedby'
		/// </summary>
		[AttributeLogicalName("modifiedby"), RelationshipSchemaName("lk_esl_document_modifiedby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_document_modifiedby
		{
			get
			{
				return GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_document_modifiedby", null);
			}
		}
		#endregion

		#region lk_esl_document_modifiedonbehalfby

		/// <summary>
		/// N:1, 'lk_esl_document_modifiedonbehalfby'
		/// </summary>
		[AttributeLogicalName("modifiedonbehalfby"), RelationshipSchemaName("lk_esl_document_modifiedonbehalfby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_document_modifiedonbehalfby
		{
			get
			{
				return GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_document_modifiedonbehalfby", null);
			}
		}
		#endregion

		#region user_esl_document

		/// <summary>
		/// N:1, 'user_esl_document'
		/// </summary>
		[AttributeLogicalName("owninguser"), RelationshipSchemaName("user_esl_document")]
		public renmeRia.Connector.Data.SystemUser user_esl_document
		{
			get
			{
				return GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("user_esl_document", null);
			}
		}
		#endregion
		#endregion

		public byte[] DocumentBytes
		{
			get { return _documentBytes ?? new byte[0] { }; }
			set { _documentBytes = value; }
		}
		private byte[] _documentBytes;

		public string MimeType { get; set; }
	}

	#endregion

	#endregion

}
