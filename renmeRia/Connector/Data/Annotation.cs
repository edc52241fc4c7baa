using System.ComponentModel;
using System.Runtime.Serialization;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
namespace renmeRia.Connector.Data
{
	/// <summary>
	/// 'annotation'.<br />
	/// Note that is attached to one or more objects, including other notes.
	/// </summary>
	[DataContract, EntityLogicalName("annotation")]
	[System.CodeDom.Compiler.GeneratedCode("CrmSvcUtil", "8.2.0.749")]
	public class Annotation : Entity, INotifyPropertyChanging, INotifyPropertyChanged
	{
		public Annotation() : 
				base(EntityLogicalName)
		{
		}
		
		public const string EntityLogicalName = "annotation";
		public const int EntityTypeCode = 5;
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
		
		[AttributeLogicalName("annotationid")]
		public System.Nullable<System.Guid> AnnotationId
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.Guid>>("annotationid");
			}
			set
			{
				this.OnPropertyChanging("AnnotationId");
				this.SetAttributeValue("annotationid", value);
				if (value.HasValue)
				{
					base.Id = value.Value;
				}
				else
				{
					base.Id = System.Guid.Empty;
				}
				this.OnPropertyChanged("AnnotationId");
			}
		}
		
		[AttributeLogicalName("annotationid")]
		public override System.Guid Id
		{
			get
			{
				return base.Id;
			}
			set
			{
				this.AnnotationId = value;
			}
		}
		
		[AttributeLogicalName("documentbody")]
		public string DocumentBody
		{
			get
			{
				return this.GetAttributeValue<string>("documentbody");
			}
			set
			{
				this.OnPropertyChanging("DocumentBody");
				this.SetAttributeValue("documentbody", value);
				this.OnPropertyChanged("DocumentBody");
			}
		}
		
		[AttributeLogicalName("filename")]
		public string FileName
		{
			get
			{
				return this.GetAttributeValue<string>("filename");
			}
			set
			{
				this.OnPropertyChanging("FileName");
				this.SetAttributeValue("filename", value);
				this.OnPropertyChanged("FileName");
			}
		}
		
		[AttributeLogicalName("isdocument")]
		public bool? IsDocument
		{
			get
			{
				return this.GetAttributeValue<bool?>("isdocument");
			}
			set
			{
				this.OnPropertyChanging("IsDocument");
				this.SetAttributeValue("isdocument", value);
				this.OnPropertyChanged("IsDocument");
			}
		}
		
		[AttributeLogicalName("mimetype")]
		public string MimeType
		{
			get
			{
				return this.GetAttributeValue<string>("mimetype");
			}
			set
			{
				this.OnPropertyChanging("MimeType");
				this.SetAttributeValue("mimetype", value);
				this.OnPropertyChanged("MimeType");
			}
		}
		
		[AttributeLogicalName("notetext")]
		public string NoteText
		{
			get
			{
				return this.GetAttributeValue<string>("notetext");
			}
			set
			{
				this.OnPropertyChanging("NoteText");
				this.SetAttributeValue("notetext", value);
				this.OnPropertyChanged("NoteText");
			}
		}
		
		[AttributeLogicalName("objectid")]
		public EntityReference ObjectId
		{
			get
			{
				return this.GetAttributeValue<EntityReference>("objectid");
			}
			set
			{
				this.OnPropertyChanging("ObjectId");
				this.SetAttributeValue("objectid", value);
				this.OnPropertyChanged("ObjectId");
			}
		}
		
		[AttributeLogicalName("objecttypecode")]
		public string ObjectTypeCode
		{
			get
			{
				return this.GetAttributeValue<string>("objecttypecode");
			}
			set
			{
				this.OnPropertyChanging("ObjectTypeCode");
				this.SetAttributeValue("objecttypecode", value);
				this.OnPropertyChanged("ObjectTypeCode");
			}
		}
		
		[AttributeLogicalName("subject")]
		public string Subject
		{
			get
			{
				return this.GetAttributeValue<string>("subject");
			}
			set
			{
				this.OnPropertyChanging("Subject");
				this.SetAttributeValue("subject", value);
				this.OnPropertyChanged("Subject");
			}
		}
		#endregion
		#region Relationships
		
		/// <summary>
		/// N:1, 'esl_document_Annotations'
		/// </summary>
		[AttributeLogicalName("objectid"), RelationshipSchemaName("esl_document_Annotations")]
		public esl_document esl_document_Annotations
		{
			get
			{
				return this.GetRelatedEntity<esl_document>("esl_document_Annotations", null);
			}
			set
			{
				this.OnPropertyChanging("esl_document_Annotations");
				this.SetRelatedEntity<esl_document>("esl_document_Annotations", null, value);
				this.OnPropertyChanged("esl_document_Annotations");
			}
		}
		
		/// <summary>
		/// N:1, 'esl_package_Annotations'
		/// </summary>
		[AttributeLogicalName("objectid"), RelationshipSchemaName("esl_package_Annotations")]
		public esl_package esl_package_Annotations
		{
			get
			{
				return this.GetRelatedEntity<esl_package>("esl_package_Annotations", null);
			}
			set
			{
				this.OnPropertyChanging("esl_package_Annotations");
				this.SetRelatedEntity<esl_package>("esl_package_Annotations", null, value);
				this.OnPropertyChanged("esl_package_Annotations");
			}
		}
		
		/// <summary>
		/// N:1, 'esl_templatedocument_Annotations'
		/// </summary>
		[AttributeLogicalName("objectid"), RelationshipSchemaName("esl_templatedocument_Annotations")]
		public esl_templatedocument esl_templatedocument_Annotations
		{
			get
			{
				return this.GetRelatedEntity<esl_templatedocument>("esl_templatedocument_Annotations", null);
			}
			set
			{
				this.OnPropertyChanging("esl_templatedocument_Annotations");
				this.SetRelatedEntity<esl_templatedocument>("esl_templatedocument_Annotations", null, value);
				this.OnPropertyChanged("esl_templatedocument_Annotations");
			}
		}
		#endregion
	}
}
