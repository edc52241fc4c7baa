using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
namespace renmeRia.Connector.Data
{
	/// <summary>
	/// 'esl_language'.<br />
	/// Language of the signing ceremony
	/// </summary>
	[DataContract, EntityLogicalName("esl_language")]
	[System.CodeDom.Compiler.GeneratedCode("CrmSvcUtil", "8.2.0.749")]
	public class esl_language : Entity, INotifyPropertyChanging, INotifyPropertyChanged
	{
		public esl_language() : 
				base(EntityLogicalName)
		{
		}
		
		public const string EntityLogicalName = "esl_language";
		public const int EntityTypeCode = 10011;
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
		
		[AttributeLogicalName("esl_languageid")]
		public System.Nullable<System.Guid> esl_languageId
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.Guid>>("esl_languageid");
			}
			set
			{
				this.OnPropertyChanging("esl_languageId");
				this.SetAttributeValue("esl_languageid", value);
				if (value.HasValue)
				{
					base.Id = value.Value;
				}
				else
				{
					base.Id = System.Guid.Empty;
				}
				this.OnPropertyChanged("esl_languageId");
			}
		}
		
		[AttributeLogicalName("esl_languageid")]
		public override System.Guid Id
		{
			get
			{
				return base.Id;
			}
			set
			{
				this.esl_languageId = value;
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
		
		[AttributeLogicalName("esl_value")]
		public string esl_value
		{
			get
			{
				return this.GetAttributeValue<string>("esl_value");
			}
			set
			{
				this.OnPropertyChanging("esl_value");
				this.SetAttributeValue("esl_value", value);
				this.OnPropertyChanged("esl_value");
			}
		}
		#endregion
		#region Relationships
		
		/// <summary>
		/// 1:N, 'esl_language_package'
		/// </summary>
		[RelationshipSchemaName("esl_language_package")]
		public IEnumerable<esl_package> esl_language_package
		{
			get
			{
				return this.GetRelatedEntities<esl_package>("esl_language_package", null);
			}
			set
			{
				this.OnPropertyChanging("esl_language_package");
				this.SetRelatedEntities<esl_package>("esl_language_package", null, value);
				this.OnPropertyChanged("esl_language_package");
			}
		}
		
		/// <summary>
		/// 1:N, 'esl_language_template'
		/// </summary>
		[RelationshipSchemaName("esl_language_template")]
		public IEnumerable<esl_template> esl_language_template
		{
			get
			{
				return this.GetRelatedEntities<esl_template>("esl_language_template", null);
			}
			set
			{
				this.OnPropertyChanging("esl_language_template");
				this.SetRelatedEntities<esl_template>("esl_language_template", null, value);
				this.OnPropertyChanged("esl_language_template");
			}
		}
		#endregion

		#region renmeRia Custom Properties

		public static class Fields
		{
			public const string esl_name = "esl_name";
		}

		#endregion
	}
}
