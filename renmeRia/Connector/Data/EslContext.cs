namespace renmeRia.Connector.Data
{
    using renmeRia.Connector.Contract;
    using renmeRia.Connector.Contract.Service;
    using renmeRia.Connector.Extensions;
    using Microsoft.Xrm.Sdk;
    using Microsoft.Xrm.Sdk.Client;
    using Microsoft.Xrm.Sdk.Messages;
    using Microsoft.Xrm.Sdk.Metadata;
    using Microsoft.Xrm.Sdk.Query;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Represents a source of entities bound to a CrmSchema.csdl file.
    /// </summary>
    [GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public class EslContext : OrganizationServiceContext, IEslContext
    {
        #region Fields
        private readonly IRalnevioSetting _settings;
        private readonly ISharePointService _spService;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public EslContext(IOrganizationService service) : base(service)
        {
        }
        #endregion

        #region Queries

        /// <summary>
        /// <para>'Annotation'.</para>
        /// </summary>
        public IQueryable<Annotation> AnnotationSet
        {
            get
            {
                return this.CreateQuery<Annotation>();
            }
        }

        /// <summary>
        /// <para>'Contact'.</para>
        /// </summary>
        public IQueryable<Contact> ContactSet
        {
            get
            {
                return this.CreateQuery<Contact>();
            }
        }

        /// <summary>
        /// <para>'esl_account'.</para>
        /// </summary>
        public IQueryable<esl_account> esl_accountSet
        {
            get
            {
                return this.CreateQuery<esl_account>();
            }
        }

        /// <summary>
        /// <para>'esl_convention'.</para>
        /// </summary>
        public IQueryable<esl_convention> esl_conventionSet
        {
            get
            {
                return this.CreateQuery<esl_convention>();
            }
        }

        /// <summary>
        /// <para>'esl_document'.</para>
        /// </summary>
        public IQueryable<esl_document> esl_documentSet
        {
            get
            {
                return this.CreateQuery<esl_document>();
            }
        }

        /// <summary>
        /// <para>'esl_renmerianotification'.</para>
        /// </summary>
        public IQueryable<esl_renmerianotification> esl_renmerianotificationSet
        {
            get
            {
                return this.CreateQuery<esl_renmerianotification>();
            }
        }

        /// <summary>
        /// <para>'esl_fieldmapping'.</para>
        /// </summary>
        public IQueryable<esl_fieldmapping> esl_fieldmappingSet
        {
            get
            {
                return this.CreateQuery<esl_fieldmapping>();
            }
        }

        /// <summary>
        /// <para>'esl_fieldreference'.</para>
        /// </summary>
        public IQueryable<esl_fieldreference> esl_fieldreferenceSet
        {
            get
            {
                return this.CreateQuery<esl_fieldreference>();
            }
        }

        /// <summary>
        /// <para>'esl_language'.</para>
        /// </summary>
        public IQueryable<esl_language> esl_languageSet
        {
            get
            {
                return this.CreateQuery<esl_language>();
            }
        }

        /// <summary>
        /// <para>'esl_package'.</para>
        /// </summary>
        public IQueryable<esl_package> esl_packageSet
        {
            get
            {
                return this.CreateQuery<esl_package>();
            }
        }

        /// <summary>
        /// <para>'esl_plugincommand'.</para>
        /// </summary>
        public IQueryable<esl_plugincommand> esl_plugincommandSet
        {
            get
            {
                return this.CreateQuery<esl_plugincommand>();
            }
        }

        /// <summary>
        /// <para>'esl_signer'.</para>
        /// </summary>
        public IQueryable<esl_signer> esl_signerSet
        {
            get
            {
                return this.CreateQuery<esl_signer>();
            }
        }

        /// <summary>
        /// <para>'esl_signerlabel'.</para>
        /// </summary>
        public IQueryable<esl_signerlabel> esl_signerlabelSet
        {
            get
            {
                return this.CreateQuery<esl_signerlabel>();
            }
        }

        /// <summary>
        /// <para>'esl_template'.</para>
        /// </summary>
        public IQueryable<esl_template> esl_templateSet
        {
            get
            {
                return this.CreateQuery<esl_template>();
            }
        }

        /// <summary>
        /// <para>'esl_templatedocument'.</para>
        /// </summary>
        public IQueryable<esl_templatedocument> esl_templatedocumentSet
        {
            get
            {
                return this.CreateQuery<esl_templatedocument>();
            }
        }

        /// <summary>
        /// <para>'esl_templatesigner'.</para>
        /// </summary>
        public IQueryable<esl_templatesigner> esl_templatesignerSet
        {
            get
            {
                return this.CreateQuery<esl_templatesigner>();
            }
        }

        /// <summary>
        /// <para>'esl_texttag'.</para>
        /// </summary>
        public IQueryable<esl_texttag> esl_texttagSet
        {
            get
            {
                return this.CreateQuery<esl_texttag>();
            }
        }

        /// <summary>
        /// <para>'Lead'.</para>
        /// </summary>
        public IQueryable<Lead> LeadSet
        {
            get
            {
                return this.CreateQuery<Lead>();
            }
        }

        /// <summary>
        /// <para>'SystemUser'.</para>
        /// </summary>
        public IQueryable<SystemUser> SystemUserSet
        {
            get
            {
                return this.CreateQuery<SystemUser>();
            }
        }
        #endregion

        public EslContext(IOrganizationService service, IRalnevioSetting settings, ISharePointService spService) : base(service)
        {
            _settings = settings;
            _spService = spService;
        }


        public esl_signer GetSignerFromUser(Guid userId)
        {
            var user = SystemUserSet.First(u => u.Id == userId);
            var signer = new esl_signer
            {
                esl_name = "Default Signer",
                esl_signertype = esl_signertype.User.ToOptionSetValue(),
                esl_userId = user.ToEntityReference(),
                esl_emailaddress = user.InternalEMailAddress?.ToLowerInvariant(),
                esl_firstname = user.FirstName,
                esl_lastname = user.LastName,
                esl_authenticationmethod = esl_authenticationmethod.Email.ToOptionSetValue(),
                esl_signingorder = 1,
                esl_ispackageowner = true
            };

            if (!string.IsNullOrEmpty(user.JobTitle))
            {
                signer.esl_title = user.JobTitle;
            }

            if (string.IsNullOrWhiteSpace(signer.esl_emailaddress))
            {
                throw new renmeRiaException(@"Package cannot be created. Package creator should have an Email Id.");
            }

            return signer;
        }

        public esl_templatesigner GetTemplateSignerFromUser(Guid userId)
        {
            var user = SystemUserSet.First(u => u.Id == userId);
            var signer = new esl_templatesigner
            {
                esl_name = "Default Signer",
                esl_signertype = esl_signertype.User.ToOptionSetValue(),
                esl_userId = user.ToEntityReference(),
                esl_emailaddress = user.InternalEMailAddress?.ToLowerInvariant(),
                esl_firstname = user.FirstName,
                esl_lastname = user.LastName,
                esl_authenticationmethod = esl_authenticationmethod.Email.ToOptionSetValue(),
                esl_signingorder = 1,
                esl_ispackageowner = true
            };

            if (!string.IsNullOrEmpty(user.JobTitle))
            {
                signer.esl_title = user.JobTitle;
            }

            if (string.IsNullOrWhiteSpace(signer.esl_emailaddress))
            {
                throw new renmeRiaException(@"Template cannot be created. Template creator should have an Email Id.");
            }

            return signer;
        }

        public EntityMetadata GetEntityMetadata(Entity target)
        {
            return GetMetadata(target.LogicalName);
        }

        public EntityMetadata GetMetadata(string logicalName)
        {
            var request = new RetrieveEntityRequest()
            {
                EntityFilters = EntityFilters.All,
                LogicalName = logicalName
            };

            return ((RetrieveEntityResponse)Execute(request)).EntityMetadata;
        }

        public bool Exists(Entity target, IEnumerable<LinkEntity> linkEntities, IList<ConditionExpression> conditions, bool ignorePrimaryNameAttribute)
        {
            var metadata = GetEntityMetadata(target);
            if (metadata == null)
            {
                return false;
            }

            var query = new QueryExpression
            {
                EntityName = target.LogicalName,
                ColumnSet = new ColumnSet(metadata.PrimaryNameAttribute)
            };

            query.LinkEntities.AddRange(linkEntities);

            var primaryNameAttributeValue = target.GetAttributeValue<string>(metadata.PrimaryNameAttribute);
            if (!ignorePrimaryNameAttribute)
            {
                query.Criteria.AddCondition(metadata.PrimaryNameAttribute, ConditionOperator.Equal, primaryNameAttributeValue);
            }

            if (conditions != null)
            {
                foreach (var condition in conditions)
                {
                    query.Criteria.AddCondition(condition);
                }
            }

            int? count = GetEntities(query)?.Count;
            return count > 1;
        }

        public IList<Entity> GetEntities(QueryBase query)
        {
            return ((RetrieveMultipleResponse)Execute(new RetrieveMultipleRequest { Query = query })).EntityCollection.Entities;
        }

        public esl_package LoadPackage(Guid id, bool children)
        {
            var package = esl_packageSet.First(p => p.Id == id);
            package.Origin = _settings.Origin;

            if (children)
            {
                LoadChildren(package);
            }

            return package;
        }

        public esl_template LoadTemplate(Guid id, bool children)
        {
            var template = esl_templateSet.First(p => p.Id == id);
            template.Origin = _settings.Origin;

            if (children)
            {
                LoadChildren(template);
            }

            return template;
        }

        public void LoadChildren(esl_package package)
        {
            if (package == null)
            {
                return;
            }
            LoadDocuments(package);
            LoadSigners(package);
            LoadProperty(package, "esl_language_package");
            LoadProperty(package, "esl_template_package");
            LoadProperty(package, "esl_convention_package");
            LoadChildren(package.Convention);
            LoadProperty(package, "esl_package_fieldreference");
        }

        public void LoadChildren(esl_convention parent)
        {
            if (parent == null)
            {
                return;
            }

            LoadProperty(parent, "esl_convention_signerlabel");
            parent.esl_convention_signerlabel?.ToList().ForEach(l =>
            {
                l.Parent = parent;
                LoadChildren(l);
            });

            LoadProperty(parent, "esl_convention_fieldmapping");
            parent.FieldMappings.ForEach(m => LoadProperty(m, "esl_fieldmapping_fieldreference"));
        }

        public void LoadChildren(esl_signerlabel parent)
        {
            if (parent == null)
            {
                return;
            }

            LoadProperty(parent, "esl_label_texttag");
            parent.esl_label_texttag?.ToList().ForEach(
                t =>
                {
                    t.Label = parent;
                });
        }

        public void LoadDocuments(esl_package parent)
        {
            LoadProperty(parent, "esl_package_document");
            parent.Documents.ForEach(Load);
        }
        #region Load documents routines

        private void ExtractFirstDocument(ICrmDocument d, Annotation note)
        {
            d.DocumentBytes = Convert.FromBase64String(note.DocumentBody);
            d.MimeType = note.MimeType;
        }
        
        /// <summary>
        /// Extracts the file from SharePoint
        /// </summary>
        /// <param name="d">d.esl_filename must begin with "sharepoint://"</param>
        private void ExtractSpDocument(ICrmDocument d)
        {
            string spUri = Regex.Replace(d.esl_filename, @"^sharepoint://", string.Empty);
            d.DocumentBytes = _spService.GetDocumentBody(spUri, false);

            d.MimeType = "application/octet-stream";
        }

        private void ExtractNote(ICrmDocument d)
        {
            var Id = Regex.Replace(d.esl_filename, @"^note://", string.Empty);
            var guid = new Guid(Id);
            var note = AnnotationSet.FirstOrDefault(n => n.Id == guid);

            if (note == null)
            {
                return;
            }

            ExtractFirstDocument(d, note);
        }
        #endregion
        public void LoadSigners(esl_package parent)
        {
            LoadSigners(parent, true);
        }

        public void LoadSigners(esl_package parent, bool labels)
        {
            LoadProperty(parent, "esl_package_signer");
            if (labels)
            {
                parent.Signers.ForEach(Load);
            }
        }

        public void Load(esl_signer signer)
        {
            LoadProperty(signer, "esl_signerlabel_signer");
            if (signer.Label != null)
            {
                LoadProperty(signer.Label, "esl_label_texttag");
                signer.Label.Email = signer.esl_emailaddress;
            }
        }

        public void Load(esl_document d)
        {
            LoadProperty(d, "esl_document_Annotations");

            if (d.esl_document_Annotations != null
                && d.esl_document_Annotations.Any())
            {
                ExtractFirstDocument(d, d.esl_document_Annotations.First());
            }
            else if (Regex.IsMatch(d.esl_filename ?? string.Empty, @"^note://"))
            {
                ExtractNote(d);
            }
            else if (Regex.IsMatch(d.esl_filename ?? string.Empty, @"^sharepoint://"))
            {
                ExtractSpDocument(d);
            }
        }

        public void Load(esl_templatedocument d)
        {
            try
            {
                LoadProperty(d, "esl_templatedocument_Annotations");

                if (d.esl_templatedocument_Annotations != null
                    && d.esl_templatedocument_Annotations.Any())
                {
                    ExtractFirstDocument(d, d.esl_templatedocument_Annotations.First());
                }
                else if (Regex.IsMatch(d.esl_filename, @"^note://"))
                {
                    ExtractNote(d);
                }
                else if (Regex.IsMatch(d.esl_filename, @"^sharepoint://"))
                {
                    ExtractSpDocument(d);
                }
            }
            catch (Exception)
            {
            }
        }

        public void LoadChildren(esl_template parent)
        {
            LoadDocuments(parent);
            LoadSigners(parent);
            LoadConvention(parent);
        }

        public void LoadSigners(esl_template parent)
        {
            LoadProperty(parent, "esl_template_signer");
        }

        public void Load(esl_convention parent)
        {
            if (parent == null)
            {
                return;
            }
            LoadProperty(parent, "esl_convention_fieldmapping");
            parent.FieldMappings.ForEach(m => LoadProperty(m, "esl_fieldmapping_fieldreference"));

            LoadProperty(parent, "esl_convention_signerlabel");
            parent.Labels.ForEach(m => LoadProperty(m, "esl_label_texttag"));
        }

        private void LoadDocuments(esl_template parent)
        {
            LoadProperty(parent, "esl_template_document");
            (parent.esl_template_document?.ToList() ?? new List<esl_templatedocument>()).ForEach(Load);
        }

        private void LoadConvention(esl_template parent)
        {
            LoadProperty(parent, "esl_convention_template");
            Load(parent.esl_convention_template);
        }

        MergeOption IEslContext.MergeOption
        {
            get { return MergeOption; }

            set { MergeOption = value; }
        }

        void IEslContext.ClearChanges()
        {
            ClearChanges();
        }

        IQueryable<Entity> IEslContext.CreateQuery(string entityLogicalName)
        {
            return CreateQuery(entityLogicalName);
        }

        void IEslContext.LoadProperty(Entity entity, string propertyName)
        {
            LoadProperty(entity, propertyName);
        }

        void IEslContext.LoadProperty(Entity entity, Relationship relationship)
        {
            LoadProperty(entity, relationship);
        }

        bool IEslContext.Detach(Entity entity, bool recursive)
        {
            return Detach(entity, recursive);
        }

        OrganizationResponse IEslContext.Execute(OrganizationRequest request)
        {
            return Execute(request);
        }
    }
}
