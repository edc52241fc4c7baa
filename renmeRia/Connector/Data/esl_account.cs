#pragma warning disable CS1591

using System;
using System.Linq;
using System.Net;
using System.Text;

namespace renmeRia.Connector.Data
{
	/// <summary>
	/// Custom entity that store renmeRia related information
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute()]
	[Microsoft.Xrm.Sdk.Client.EntityLogicalNameAttribute("esl_account")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
	public class esl_account : Microsoft.Xrm.Sdk.Entity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, renmeRia.Connector.Contract.IRalnevioSetting
	{
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public esl_account() : 
				base(EntityLogicalName)
		{
		}

		public const string EntityLogicalName = "esl_account";
		
		public const int EntityTypeCode = 10005;

        public string Origin { get; set; } = "dynamics";

        #region INotifyPropertyChanged / INotifyPropertyChanging Members

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Occurs when a property value is changing.
		/// </summary>
		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// 	Raises the PropertyChanged event.
		/// </summary>
		/// <param name="propertyName">The name of the property that's changed.</param>
		private void OnPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// 	Raises the PropertyChanging event.
		/// </summary>
		/// <param name="propertyName">The name of the property that's changing.</param>
		private void OnPropertyChanging(string propertyName)
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, new System.ComponentModel.PropertyChangingEventArgs(propertyName));
			}
		}
        #endregion
		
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
		
		
		/// <summary>
		/// 'AcceptedFileTypes'.<br />
		/// 
		///         Accepted file types
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_acceptedfiletypes")]
		public string esl_acceptedfiletypes
		{
			get
			{
				return this.GetAttributeValue<string>("esl_acceptedfiletypes");
			}
			set
			{
				this.OnPropertyChanging("esl_acceptedfiletypes");
				this.SetAttributeValue("esl_acceptedfiletypes", value);
				this.OnPropertyChanged("esl_acceptedfiletypes");
			}
		}
		
		/// <summary>
		/// Unique identifier for entity instances
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_accountid")]
		public System.Nullable<System.Guid> esl_accountId
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<System.Guid>>("esl_accountid");
			}
			set
			{
				this.OnPropertyChanging("esl_accountId");
				this.SetAttributeValue("esl_accountid", value);
				if (value.HasValue)
				{
					base.Id = value.Value;
				}
				else
				{
					base.Id = System.Guid.Empty;
				}
				this.OnPropertyChanged("esl_accountId");
			}
		}
		
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_accountid")]
		public override System.Guid Id
		{
			get
			{
				return base.Id;
			}
			set
			{
				this.esl_accountId = value;
			}
		}
		
		/// <summary>
		/// 'APIKey'.<br />
		/// 
		///         API Key
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_apikey")]
		public string esl_apikey
		{
			get
			{
				return this.GetAttributeValue<string>("esl_apikey");
			}
			set
			{
				this.OnPropertyChanging("esl_apikey");
				this.SetAttributeValue("esl_apikey", value);
				this.OnPropertyChanged("esl_apikey");
			}
		}
		
		/// <summary>
		/// 'APIUrl'.<br />
		/// 
		///         API Url
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_apiurl")]
		public string esl_apiurl
		{
			get
			{
				return this.GetAttributeValue<string>("esl_apiurl");
			}
			set
			{
				this.OnPropertyChanging("esl_apiurl");
				this.SetAttributeValue("esl_apiurl", value);
				this.OnPropertyChanged("esl_apiurl");
			}
		}
		
		/// <summary>
		/// 'esl_callbackurl'.<br />
		/// 
		///         callbackurl
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_callbackurl")]
		public string esl_callbackurl
		{
			get
			{
				return this.GetAttributeValue<string>("esl_callbackurl");
			}
			set
			{
				this.OnPropertyChanging("esl_callbackurl");
				this.SetAttributeValue("esl_callbackurl", value);
				this.OnPropertyChanged("esl_callbackurl");
			}
		}
		
		/// <summary>
		/// 'ClientId'.<br />
		/// 
		///         Client Id
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_clientid")]
		public string esl_clientid
		{
			get
			{
				return this.GetAttributeValue<string>("esl_clientid");
			}
			set
			{
				this.OnPropertyChanging("esl_clientid");
				this.SetAttributeValue("esl_clientid", value);
				this.OnPropertyChanged("esl_clientid");
			}
		}

        /// <summary>
		/// 'DesignerURL'.<br />
		/// 
		///         Designer URL
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_designerurl")]
        public string esl_designerurl
        {
            get
            {
                return this.GetAttributeValue<string>("esl_designerurl");
            }
            set
            {
                this.OnPropertyChanging("esl_designerurl");
                this.SetAttributeValue("esl_designerurl", value);
                this.OnPropertyChanged("esl_designerurl");
            }
        }

        /// <summary>
        /// 'Email'.<br />
        /// 
        ///         Email
        ///         .
        /// </summary>
        [Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_email")]
		public string esl_email
		{
			get
			{
				return this.GetAttributeValue<string>("esl_email");
			}
			set
			{
				this.OnPropertyChanging("esl_email");
				this.SetAttributeValue("esl_email", value);
				this.OnPropertyChanged("esl_email");
			}
		}
		
		/// <summary>
		/// 'EntitiesWithNotes'.<br />
		/// 
		///         Entities with notes
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_entitieswithnotes")]
		public string esl_entitieswithnotes
		{
			get
			{
				return this.GetAttributeValue<string>("esl_entitieswithnotes");
			}
			set
			{
				this.OnPropertyChanging("esl_entitieswithnotes");
				this.SetAttributeValue("esl_entitieswithnotes", value);
				this.OnPropertyChanged("esl_entitieswithnotes");
			}
		}
		
		/// <summary>
		/// 'is SharePointOnline'.<br />
		/// 
		///         is SharePointOnline
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_issharepointonline")]
		public System.Nullable<bool> esl_issharepointonline
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_issharepointonline");
			}
			set
			{
				this.OnPropertyChanging("esl_issharepointonline");
				this.SetAttributeValue("esl_issharepointonline", value);
				this.OnPropertyChanged("esl_issharepointonline");
			}
		}
		
		/// <summary>
		/// 'MaximumDocumentSize'.<br />
		/// 
		///         Maximum document size in megabytes
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_maximumdocumentsize")]
		public System.Nullable<decimal> esl_maximumdocumentsize
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<decimal>>("esl_maximumdocumentsize");
			}
			set
			{
				this.OnPropertyChanging("esl_maximumdocumentsize");
				this.SetAttributeValue("esl_maximumdocumentsize", value);
				this.OnPropertyChanged("esl_maximumdocumentsize");
			}
		}
		
		/// <summary>
		/// 'MaximumNumberOfDocuments'.<br />
		/// 
		///         Maximum number of documents
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_maximumnumberofdocuments")]
		public System.Nullable<int> esl_maximumnumberofdocuments
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<int>>("esl_maximumnumberofdocuments");
			}
			set
			{
				this.OnPropertyChanging("esl_maximumnumberofdocuments");
				this.SetAttributeValue("esl_maximumnumberofdocuments", value);
				this.OnPropertyChanged("esl_maximumnumberofdocuments");
			}
		}
		
		/// <summary>
		/// 'Name'.<br />
		/// 
		///         Name
		///         .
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
		/// 'PackageNameDateStampFormat'.<br />
		/// 
		///         Date format
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_packagenamedatestampformat")]
		public string esl_packagenamedatestampformat
		{
			get
			{
				return this.GetAttributeValue<string>("esl_packagenamedatestampformat");
			}
			set
			{
				this.OnPropertyChanging("esl_packagenamedatestampformat");
				this.SetAttributeValue("esl_packagenamedatestampformat", value);
				this.OnPropertyChanged("esl_packagenamedatestampformat");
			}
		}
		
		/// <summary>
		/// 'SharePointCompletedDocumentsURL'.<br />
		/// 
		///         Completed Documents URL
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_sharepointcompleteddocumentsurl")]
		public string esl_sharepointcompleteddocumentsurl
		{
			get
			{
				return this.GetAttributeValue<string>("esl_sharepointcompleteddocumentsurl");
			}
			set
			{
				this.OnPropertyChanging("esl_sharepointcompleteddocumentsurl");
				this.SetAttributeValue("esl_sharepointcompleteddocumentsurl", value);
				this.OnPropertyChanged("esl_sharepointcompleteddocumentsurl");
			}
		}
		
		/// <summary>
		/// 'SharePointDocumentsURL'.<br />
		/// 
		///         Source Documents URL
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_sharepointdocumentsurl")]
		public string esl_sharepointdocumentsurl
		{
			get
			{
				return this.GetAttributeValue<string>("esl_sharepointdocumentsurl");
			}
			set
			{
				this.OnPropertyChanging("esl_sharepointdocumentsurl");
				this.SetAttributeValue("esl_sharepointdocumentsurl", value);
				this.OnPropertyChanged("esl_sharepointdocumentsurl");
			}
		}
		
		/// <summary>
		/// 'SharePointFetchCount'.<br />
		/// 
		///         Auto Fetch Interval
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_sharepointfetchcount")]
		public System.Nullable<int> esl_SharePointFetchCount
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<int>>("esl_sharepointfetchcount");
			}
			set
			{
				this.OnPropertyChanging("esl_SharePointFetchCount");
				this.SetAttributeValue("esl_sharepointfetchcount", value);
				this.OnPropertyChanged("esl_SharePointFetchCount");
			}
		}
		
		/// <summary>
		/// 'SharePointIntegration'.<br />
		/// 
		///         Enable integration with Sharepoint
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_sharepointintegration")]
		public System.Nullable<bool> esl_sharepointintegration
		{
			get
			{
				return this.GetAttributeValue<System.Nullable<bool>>("esl_sharepointintegration");
			}
			set
			{
				this.OnPropertyChanging("esl_sharepointintegration");
				this.SetAttributeValue("esl_sharepointintegration", value);
				this.OnPropertyChanged("esl_sharepointintegration");
			}
		}
		
		/// <summary>
		/// 'SharePointPassword'.<br />
		/// 
		///         SharePoint Password
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_sharepointpassword")]
		public string esl_sharepointpassword
		{
			get
			{
				return this.GetAttributeValue<string>("esl_sharepointpassword");
			}
			set
			{
				this.OnPropertyChanging("esl_sharepointpassword");
				this.SetAttributeValue("esl_sharepointpassword", value);
				this.OnPropertyChanged("esl_sharepointpassword");
			}
		}
		
		/// <summary>
		/// 'SharePointSiteHostedUrl'.<br />
		/// 
		///         SharePoint Site Hosted Url
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_sharepointsitehostedurl")]
		public string esl_sharepointsitehostedurl
		{
			get
			{
				return this.GetAttributeValue<string>("esl_sharepointsitehostedurl");
			}
			set
			{
				this.OnPropertyChanging("esl_sharepointsitehostedurl");
				this.SetAttributeValue("esl_sharepointsitehostedurl", value);
				this.OnPropertyChanged("esl_sharepointsitehostedurl");
			}
		}
		
		/// <summary>
		/// 'SharePointUsername'.<br />
		/// 
		///         SharePoint Username
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_sharepointusername")]
		public string esl_sharepointusername
		{
			get
			{
				return this.GetAttributeValue<string>("esl_sharepointusername");
			}
			set
			{
				this.OnPropertyChanging("esl_sharepointusername");
				this.SetAttributeValue("esl_sharepointusername", value);
				this.OnPropertyChanged("esl_sharepointusername");
			}
		}

        /// <summary>
		/// 'SignerURL'.<br />
		/// 
		///         Signer URL
		///         .
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("esl_signerurl")]
        public string esl_signerurl
        {
            get
            {
                return this.GetAttributeValue<string>("esl_signerurl");
            }
            set
            {
                this.OnPropertyChanging("esl_signerurl");
                this.SetAttributeValue("esl_signerurl", value);
                this.OnPropertyChanged("esl_signerurl");
            }
        }

        /// <summary>
        /// Date and time when the record was modified. The date and time are displayed in the time zone selected in Microsoft Dynamics 365.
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
		/// Unique identifier of the organization associated with the entity.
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
		/// Status of the Account
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("statecode")]
		public renmeRia.Connector.Data.esl_accountState? statecode
		{
			get
			{
				Microsoft.Xrm.Sdk.OptionSetValue optionSet = this.GetAttributeValue<Microsoft.Xrm.Sdk.OptionSetValue>("statecode");
				return ((optionSet != null) ? 
					((renmeRia.Connector.Data.esl_accountState)(System.Enum.ToObject(typeof(renmeRia.Connector.Data.esl_accountState), optionSet.Value))) : 
					default(Nullable<renmeRia.Connector.Data.esl_accountState>));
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
		/// Reason for the status of the Account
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
		/// N:1, lk_esl_account_createdby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("createdby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_account_createdby")]
		public SystemUser lk_esl_account_createdby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_account_createdby", null);
			}
		}
		
		/// <summary>
		/// N:1, lk_esl_account_createdonbehalfby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("createdonbehalfby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_account_createdonbehalfby")]
		public SystemUser lk_esl_account_createdonbehalfby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_account_createdonbehalfby", null);
			}
		}
		
		/// <summary>
		/// N:1, lk_esl_account_modifiedby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("modifiedby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_account_modifiedby")]
		public SystemUser lk_esl_account_modifiedby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_account_modifiedby", null);
			}
		}
		
		/// <summary>
		/// N:1, lk_esl_account_modifiedonbehalfby
		/// </summary>
		[Microsoft.Xrm.Sdk.AttributeLogicalNameAttribute("modifiedonbehalfby")]
		[Microsoft.Xrm.Sdk.RelationshipSchemaNameAttribute("lk_esl_account_modifiedonbehalfby")]
		public SystemUser lk_esl_account_modifiedonbehalfby
		{
			get
			{
				return this.GetRelatedEntity<SystemUser>("lk_esl_account_modifiedonbehalfby", null);
			}
		}

        public int MaximumDocumentSize => Convert.ToInt32(esl_maximumdocumentsize ?? 5) * 1024 * 1024;

        private string[] _acceptedFileTypes;
        public string[] AcceptedFileTypes
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                if (this._acceptedFileTypes != null) return this._acceptedFileTypes;
                string text = (this.esl_acceptedfiletypes ?? string.Empty).ToLowerInvariant();
                if (string.IsNullOrWhiteSpace(text)) text = ".doc;.docx;.pdf;.odt;.rtf";
                string[] types = text.Split(new string[] { ";", "," }, StringSplitOptions.RemoveEmptyEntries);
                this._acceptedFileTypes = types.Select((string r) => { return r.StartsWith(".", StringComparison.InvariantCulture) ? r : "." + r; }).ToArray();
                return this._acceptedFileTypes;
            }
        }

        public Contract.UrlParts SplitUrl(string url)
        {
            return SplitSharePointUrl(url);
        }
        public static Contract.UrlParts SplitSharePointUrl(string url)
        {
            Contract.UrlParts parts = new Contract.UrlParts();
            var r = new System.Text.RegularExpressions.Regex(@"(.+)/{(\w+)}");
            parts.SitePath = url;
            parts.DocPath = "Documents";
            if (r.IsMatch(url))
            {
                parts.SitePath = r.Match(url).Groups[1].Value;
                parts.DocPath = r.Match(url).Groups[2].Value;
            }
            if (!parts.SitePath.EndsWith("/")) parts.SitePath += "/";
            return parts;
        }

        public string GetAuthorizationToken()
        {
            return string.Format("Basic {0}",
                Convert.ToBase64String(Encoding.Default.GetBytes(string.Format("{0}:{1}", this.esl_sharepointusername, this.esl_sharepointpassword))));
        }
        public ICredentials GetCredentials()
        {
            return new NetworkCredential(esl_sharepointusername, esl_sharepointpassword);
        }

        public bool HasAcceptedFileType(string extension)
        {
            if (string.IsNullOrWhiteSpace(extension)) return false;
            return AcceptedFileTypes.Contains(extension.ToLowerInvariant());
        }
    }
}
#pragma warning restore CS1591
