using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
using Microsoft.Xrm.Sdk.Messages;
using Microsoft.Xrm.Sdk.Query;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
namespace renmeRia.Connector.Data
{
	[System.Runtime.Serialization.DataContractAttribute()]
	[Microsoft.Xrm.Sdk.Client.EntityLogicalNameAttribute("esl_signerlabel")]
	[System.CodeDom.Compiler.GeneratedCode("CrmSvcUtil", "8.2.0.749")]
	[System.Diagnostics.DebuggerStepThrough()]
	public class esl_signerlabel : Microsoft.Xrm.Sdk.Entity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged
	{
		
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public esl_signerlabel() : 
				base(EntityLogicalName)
		{
		}
		
		public const string EntityLogicalName = "esl_signerlabel";

		public const int EntityTypeCode = 10015;
		#region Attributes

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
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_convention")]
		public string esl_convention
		{
			get
			{
				return this.GetAttributeValue<string>("esl_convention");
			}
			set
			{
				this.OnPropertyChanging("esl_convention");
				this.SetAttributeValue("esl_convention", value);
				this.OnPropertyChanged("esl_convention");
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
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_inputcheckbox")]
		public System.Nullable<bool> esl_inputcheckbox
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_inputcheckbox");
			}
			set
			{
				this.OnPropertyChanging("esl_inputcheckbox");
				this.SetAttributeValue("esl_inputcheckbox", value);
				this.OnPropertyChanged("esl_inputcheckbox");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_inputcustomfield1")]
		public System.Nullable<bool> esl_inputcustomfield1
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_inputcustomfield1");
			}
			set
			{
				this.OnPropertyChanging("esl_inputcustomfield1");
				this.SetAttributeValue("esl_inputcustomfield1", value);
				this.OnPropertyChanged("esl_inputcustomfield1");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_inputcustomfield2")]
		public System.Nullable<bool> esl_inputcustomfield2
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_inputcustomfield2");
			}
			set
			{
				this.OnPropertyChanging("esl_inputcustomfield2");
				this.SetAttributeValue("esl_inputcustomfield2", value);
				this.OnPropertyChanged("esl_inputcustomfield2");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_inputlabel")]
		public System.Nullable<bool> esl_inputlabel
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_inputlabel");
			}
			set
			{
				this.OnPropertyChanging("esl_inputlabel");
				this.SetAttributeValue("esl_inputlabel", value);
				this.OnPropertyChanged("esl_inputlabel");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_inputlist")]
		public System.Nullable<bool> esl_inputlist
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_inputlist");
			}
			set
			{
				this.OnPropertyChanging("esl_inputlist");
				this.SetAttributeValue("esl_inputlist", value);
				this.OnPropertyChanged("esl_inputlist");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_inputradio")]
		public System.Nullable<bool> esl_inputradio
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_inputradio");
			}
			set
			{
				this.OnPropertyChanging("esl_inputradio");
				this.SetAttributeValue("esl_inputradio", value);
				this.OnPropertyChanged("esl_inputradio");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_inputtextarea")]
		public System.Nullable<bool> esl_inputtextarea
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_inputtextarea");
			}
			set
			{
				this.OnPropertyChanging("esl_inputtextarea");
				this.SetAttributeValue("esl_inputtextarea", value);
				this.OnPropertyChanged("esl_inputtextarea");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_inputtextfield")]
		public System.Nullable<bool> esl_inputtextfield
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_inputtextfield");
			}
			set
			{
				this.OnPropertyChanging("esl_inputtextfield");
				this.SetAttributeValue("esl_inputtextfield", value);
				this.OnPropertyChanged("esl_inputtextfield");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_labelsigned")]
		public System.Nullable<bool> esl_labelsigned
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_labelsigned");
			}
			set
			{
				this.OnPropertyChanging("esl_labelsigned");
				this.SetAttributeValue("esl_labelsigned", value);
				this.OnPropertyChanged("esl_labelsigned");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_labelsignercompany")]
		public System.Nullable<bool> esl_labelsignercompany
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_labelsignercompany");
			}
			set
			{
				this.OnPropertyChanging("esl_labelsignercompany");
				this.SetAttributeValue("esl_labelsignercompany", value);
				this.OnPropertyChanged("esl_labelsignercompany");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_labelsignername1")]
		public System.Nullable<bool> esl_labelsignername1
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_labelsignername1");
			}
			set
			{
				this.OnPropertyChanging("esl_labelsignername1");
				this.SetAttributeValue("esl_labelsignername1", value);
				this.OnPropertyChanged("esl_labelsignername1");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_labelsignertitle")]
		public System.Nullable<bool> esl_labelsignertitle
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_labelsignertitle");
			}
			set
			{
				this.OnPropertyChanging("esl_labelsignertitle");
				this.SetAttributeValue("esl_labelsignertitle", value);
				this.OnPropertyChanged("esl_labelsignertitle");
			}
		}
		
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
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_qrcode")]
		public System.Nullable<bool> esl_qrcode
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_qrcode");
			}
			set
			{
				this.OnPropertyChanging("esl_qrcode");
				this.SetAttributeValue("esl_qrcode", value);
				this.OnPropertyChanged("esl_qrcode");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_signaturecapture")]
		public System.Nullable<bool> esl_signaturecapture
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_signaturecapture");
			}
			set
			{
				this.OnPropertyChanging("esl_signaturecapture");
				this.SetAttributeValue("esl_signaturecapture", value);
				this.OnPropertyChanged("esl_signaturecapture");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_signaturefullname")]
		public System.Nullable<bool> esl_signaturefullname
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_signaturefullname");
			}
			set
			{
				this.OnPropertyChanging("esl_signaturefullname");
				this.SetAttributeValue("esl_signaturefullname", value);
				this.OnPropertyChanged("esl_signaturefullname");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_signatureinitials")]
		public System.Nullable<bool> esl_signatureinitials
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_signatureinitials");
			}
			set
			{
				this.OnPropertyChanging("esl_signatureinitials");
				this.SetAttributeValue("esl_signatureinitials", value);
				this.OnPropertyChanged("esl_signatureinitials");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_signaturemobilecapture1")]
		public System.Nullable<bool> esl_signaturemobilecapture1
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_signaturemobilecapture1");
			}
			set
			{
				this.OnPropertyChanging("esl_signaturemobilecapture1");
				this.SetAttributeValue("esl_signaturemobilecapture1", value);
				this.OnPropertyChanged("esl_signaturemobilecapture1");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_signerlabelid")]
		public System.Nullable<System.Guid> esl_signerlabelId
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.Guid>>("esl_signerlabelid");
			}
			set
			{
				this.OnPropertyChanging("esl_signerlabelId");
				this.SetAttributeValue("esl_signerlabelid", value);
				if (value.HasValue)
				{
					base.Id = value.Value;
				}
				else
				{
					base.Id = System.Guid.Empty;
				}
				this.OnPropertyChanged("esl_signerlabelId");
			}
		}

        [Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_signerlabelid")]
        public override System.Guid Id
        {
            get
            {
                return base.Id;
            }
            set
            {
                this.esl_signerlabelId = value;
            }
        }

        [Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_texttagtype")]
		public Microsoft.Xrm.Sdk.OptionSetValue esl_texttagtype
		{
			get
			{
				return this.GetAttributeValue<Microsoft.Xrm.Sdk.OptionSetValue>("esl_texttagtype");
			}
			set
			{
				this.OnPropertyChanging("esl_texttagtype");
				this.SetAttributeValue("esl_texttagtype", (value == null) ? null : new Microsoft.Xrm.Sdk.OptionSetValue(value.Value));
				this.OnPropertyChanged("esl_texttagtype");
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
		/// Unique identifier of the organization with which the record is associated.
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
		/// Status of the Signer Label
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("statecode")]
		public esl_signerlabelState? statecode
		{
			get
			{
				Microsoft.Xrm.Sdk.OptionSetValue optionSet = this.GetAttributeValue<Microsoft.Xrm.Sdk.OptionSetValue>("statecode");
				return ((optionSet == null) ? (esl_signerlabelState?)null : (esl_signerlabelState)System.Enum.ToObject(typeof(esl_signerlabelState), optionSet.Value));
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
		/// Reason for the status of the Signer Label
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

        [Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("esl_label_texttag")]
		public System.Collections.Generic.IEnumerable<renmeRia.Connector.Data.esl_texttag> esl_label_texttag
		{
			get
			{
				return this.GetRelatedEntities<renmeRia.Connector.Data.esl_texttag>("esl_label_texttag", null);
			}
			set
			{
				this.OnPropertyChanging("esl_label_texttag");
				this.SetRelatedEntities<renmeRia.Connector.Data.esl_texttag>("esl_label_texttag", null, value);
				this.OnPropertyChanged("esl_label_texttag");
			}
		}

        [Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("esl_signerlabel_signer")]
		public System.Collections.Generic.IEnumerable<renmeRia.Connector.Data.esl_signer> esl_signerlabel_signer
		{
			get
			{
				return this.GetRelatedEntities<renmeRia.Connector.Data.esl_signer>("esl_signerlabel_signer", null);
			}
			set
			{
				this.OnPropertyChanging("esl_signerlabel_signer");
				this.SetRelatedEntities<renmeRia.Connector.Data.esl_signer>("esl_signerlabel_signer", null, value);
				this.OnPropertyChanged("esl_signerlabel_signer");
			}
		}

        /// <summary>
		/// N:1, esl_convention_signerlabel
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_conventionid")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("esl_convention_signerlabel")]
		public renmeRia.Connector.Data.esl_convention esl_convention_signerlabel
		{
			get
			{
				return this.GetRelatedEntity<renmeRia.Connector.Data.esl_convention>("esl_convention_signerlabel", null);
			}
			set
			{
				this.OnPropertyChanging("esl_convention_signerlabel");
				this.SetRelatedEntity<renmeRia.Connector.Data.esl_convention>("esl_convention_signerlabel", null, value);
				this.OnPropertyChanged("esl_convention_signerlabel");
			}
		}

        /// <summary>
		/// N:1, esl_package_signerlabel
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_packageid")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("esl_package_signerlabel")]
		public renmeRia.Connector.Data.esl_package esl_package_signerlabel
		{
			get
			{
				return this.GetRelatedEntity<renmeRia.Connector.Data.esl_package>("esl_package_signerlabel", null);
			}
			set
			{
				this.OnPropertyChanging("esl_package_signerlabel");
				this.SetRelatedEntity<renmeRia.Connector.Data.esl_package>("esl_package_signerlabel", null, value);
				this.OnPropertyChanged("esl_package_signerlabel");
			}
		}

        /// <summary>
		/// N:1, lk_esl_signerlabel_createdby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("createdby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_signerlabel_createdby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_signerlabel_createdby
		{
			get
			{
				return this.GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_signerlabel_createdby", null);
			}
		}

        /// <summary>
		/// N:1, lk_esl_signerlabel_createdonbehalfby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("createdonbehalfby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_signerlabel_createdonbehalfby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_signerlabel_createdonbehalfby
		{
			get
			{
				return this.GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_signerlabel_createdonbehalfby", null);
			}
		}

        /// <summary>
		/// N:1, lk_esl_signerlabel_modifiedby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("modifiedby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_signerlabel_modifiedby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_signerlabel_modifiedby
		{
			get
			{
				return this.GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_signerlabel_modifiedby", null);
			}
		}

        /// <summary>
		/// N:1, lk_esl_signerlabel_modifiedonbehalfby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("modifiedonbehalfby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_signerlabel_modifiedonbehalfby")]
		public renmeRia.Connector.Data.SystemUser lk_esl_signerlabel_modifiedonbehalfby
		{
			get
			{
				return this.GetRelatedEntity<renmeRia.Connector.Data.SystemUser>("lk_esl_signerlabel_modifiedonbehalfby", null);
			}
		}
		#endregion

		public event PropertyChangedEventHandler PropertyChanged;

        public event PropertyChangingEventHandler PropertyChanging;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        private void OnPropertyChanging(string propertyName)
        {
            PropertyChangingEventHandler handler = this.PropertyChanging;
            if (handler != null)
            {
                handler(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        public renmeRia.Connector.Data.esl_convention Parent { get; set; }
        public renmeRia.Connector.Data.esl_signer Signer { get; set; }

        public List<renmeRia.Connector.Data.esl_texttag> Tags =>
            (esl_label_texttag != null) ? esl_label_texttag.OrderBy(t => t.esl_outputtype.Value).ToList() : new List<esl_texttag>();

        public string Email { get; set; }
    }
}
