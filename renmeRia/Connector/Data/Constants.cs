using System;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
using Microsoft.Xrm.Sdk.Messages;
using Microsoft.Xrm.Sdk.Query;
namespace renmeRia.Connector.Data
{
    public static class Constants
    {
        #region Page 
        public const string TemplateIdKey = "TemplateId";
        public const string IsTempate = "IsTemplate";
        #endregion
        #region Plugin Step
        public const string POST_IMAGE = "PostImage";
        public const string PRE_IMAGE = "PreImage";
        public const string BOTH_IMAGE = "CustomImage";
        public const string UPDATE = "Update";
        public const string CREATE = "Create";
        public const string DELETE = "Delete";
        public const string SETSTATE = "SetStateDynamicEntity";
        public const int PRE_OPERATION = 20;
        public const int POST_OPERATION = 40;
        public const int PRE_VALIDATION = 10;
        #endregion
        public const string PostfixDateFormat = " yyyy-MMM-dd HH:mm";
        public static class Notification
        {
            public const string REPLAY = "$replay";
        }

        #region Exceptions
        public const string exceptionPLACEHOLDER_NOTALLOWED = "Placeholder is not allowed. Please change placeholder with any other signer type.";
        public const string exceptionNOT_ALLOWED_TO_ADD_MORE_THAN_ONE_ESLACCOUNT = "You can not create more than one e-SignLive account.";
        public const string exceptionATLEAST_ONE_SIGNER = "Please add atleast one signer.";
        public const string exceptionATLEAST_ONE_DOCUMENT = "A package must have at least one document.";
        public const string exception_SEND_PACKAGE_BEFORE_START_SIGNING = "Please send package before start signing.";
        public const string exception_PACKAGE_IS_IN_COMPLETED_STATUS = "Package cannot be deactivated because all signers have signed the document(s).";
        public const string exception_PACKAGE_IS_IN_COMPLETED_STATUS_CANNOT_STARTSIGN = "You have already signed this document.";
        public const string exception_SIGNATURE_NOT_REQUIRED = "You are not a signer for this package.";
        public const string exception_DELETE_UNABLE_TO_RETRIEVE_ESL_PACKAGE = "Delete: unable to retrieve ESL package ";
        public const string exception_PACKAGE_OF_STATUS = "Package with status ";
        public const string exception_CAN_NOT_BE_ARCHIVE = "Can not be ARCHIVED.";
        public const string exception_CAN_NOT_BE_DELETED = " Can not be deleted.";
        public const string exception_TEMPLATE_OF_STATUS = "Template with status ";
        public const string exception_TRASH_UNABLE_TO_RETRIEVE_ESL_PACKAGE = "Trash: unable to retrieve ESL package ";
        public const string exception_TRASH_UNABLE_TO_RETRIEVE_ESL_TEMPLATE = "Trash: unable to retrieve ESL Template ";
        public const string exception_UPDATE_UNABLE_TO_RETRIEVE_ESL_TEMPLATE = "Update: unable to retrieve ESL Template ";
        public const string exception_TEMPLATE_CANNOT_BE_AVTIVATED = "Template can not be activate";
        public const string exception_NOT_ABLE_TO_ACTIVATE_TEMPLATE = "Not able to activate template.";
        public const string exception_UNABLE_TO_RETRIEVE_ESL_TEMPLATE = "Unable to retrieve ESL Template ";
        public const string exception_TEMPLATE_CANNOT_BE_DEACTIVATED = "Template can not be De-Activated";
        public const string exception_UPDATE_UNABLE_TO_RETRIEVE_ESL_PACKAGE = "Update: unable to retrieve ESL package ";
        public const string exception_CONNECTION_STRING_NULL = "Connections String is null!.";
        public const string exception_RENMERIA_ACCOUNT_NOT_FOUND = "Renmeria Account record not found.";
        public const string exception_DESCRIPTION_LIMIT = "Description has more than 250 characters.";
        public const string exception_INVALIDE_FILE_TYPE_ATTACHED = "Only MS Word and PDF files can be attached.";
        public const string exception_NUMBER_OF_DOCUMENT_ATTACHED = "Only one document can be attached at a time.";
        public const string exception_SAME_NAME_DOCUMENT = "Document with same name already exists.";
        public const string exception_CAN_NOT_UPDATE_PACKAGE_IN_COMPLETED_STATUS = "You cannot modify document(s) with a package status of Completed.";
        public const string exception_NOT_ALLOWED_TO_ADD_MORE_THAN_ONE_NOTE = "Not allowed to add more then one document.";
        public const string exception_NOT_ALLOWED_TO_REMOVE_NOTES = "You cannot remove the attachment.";
        public const string exception_TARGET_NAME_OF_ENTITY = "target name is not esl_document";
        public const string exception_PACKAGE_WITH_SAME_NAME = "Package with same name already exists.";
        public const string exception_PACKAGE_NOT_HAS_EMAIL = "Package cannot be created. Package creator should have an Email Id.";
        public const string exception_NO_ESL_LANGUAGE_FOUND = "No ESL Language Set. Please contact your administrator.";
        public const string exception_UNABLE_TO_RETRIEVE_ESL_PACKAGE = "Unable to retrieve ESL package ";
        public const string exception_UNABLE_TO_RETRIEVE_CONFIGURATION_SETTINGS = "Unable to retrieve configuation settings.";
        #endregion
        #region SharePoint Request Constants
        public static class SharepointRequest
        {
            public const string RequestContextInfoValue = "_api/contextinfo";
            public const string SharedDocumentsFilePath = "{0}_api/web/GetFolderByServerRelativeUrl('{1}')";
            public const string GetDocumentQuery = "{0}_api/web/getfilebyserverrelativeurl('{1}')/$value";
            public const string GetDocumentList = "{0}_api/web/Lists/GetByTitle('{1}')/Items?$select=GUID,File/Name,Modified,Created,File/Extension,File/Type,File/Length,Author/Title,File/ServerRelativeUrl&$expand=File,Author&$top={2}";
            public const string GetDocumentFullList = "{0}_api/web/lists/GetByTitle('{1}')/items";
            public const string SharePointDocumentList = "SharePointDocumentList";
            public const string DocumentUrl = "DocumentUrl";
            public const string STSEndPoint = "https://login.microsoftonline.com/extSTS.srf";
            public const string PackageName = "PackageName";
        }
        #endregion

        #region Web Request
        public static class WebRequest
        {
            public const string RequestDigestKey = "X-RequestDigest";
            public const string RequestMimeType = "application/octet-stream";
            public const string RequestAcceptJson = "application/json;";
            public const string RequestAcceptValue = "application/json; odata=verbose";
            public const string RequestContentType = "application/json; odata=verbose; charset=utf-8;";
        }
        #endregion
        #region Message
        public const string WriteBack = "Write Back";
        public const string PackageCreation = "Dynamic Package Creation";
        #endregion

        /// <summary>
        /// ESL connector Id.
        /// </summary>
        public const string ConnectorId = "dynamicscrm";
        /// <summary>
        /// ESL connector version.
        /// </summary>
        public const string EslConnectorApiVersion = "v2";
        /// <summary>
        /// ESL Connector API.
        /// </summary>
        public const string Api = "/connectors/api";
    }

    /// <summary>
    /// 'Contact'.<br />
    /// Person with whom a business unit has a relationship, such as customer, supplier, and colleague.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum ContactState
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 1,
    }
    /// <summary>
    /// 'Lead'.<br />
    /// Prospect or potential sale that might be converted into an account, contact, or opportunity.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum LeadState
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Open = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Qualified = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disqualified = 2,
    }
    /// <summary>
    /// 'esl_account'.<br />
    /// esl_account
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_accountState
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 1,
    }
    /// <summary>
    /// 'esl_convention'.<br />
    /// esl_convention
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_conventionState
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 1,
    }
    /// <summary>
    /// 'esl_document'.<br />
    /// esl_document
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_documentState
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 1,
    }
    /// <summary>
    /// 'esl_renmerianotification'.<br />
    /// esl_renmerianotification
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_renmerianotificationState
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 1,
    }
    /// <summary>
    /// 'esl_fieldmapping'.<br />
    /// esl_fieldmapping
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_fieldmappingState
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 1,
    }
    /// <summary>
    /// 'esl_fieldreference'.<br />
    /// esl_fieldreference
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_fieldreferenceState
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 1,
    }
    /// <summary>
    /// 'esl_language'.<br />
    /// esl_language
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_languageState
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 1,
    }
    /// <summary>
    /// 'esl_package'.<br />
    /// esl_package
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_packageState
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Completed = 1,
    }
    /// <summary>
    /// 'esl_plugincommand'.<br />
    /// esl_CRMPLUGINCOMMAND
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_plugincommandState
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 1,
    }
    /// <summary>
    /// 'esl_signer'.<br />
    /// esl_signer
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_signerState
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 1,
    }
    /// <summary>
    /// 'esl_signerlabel'.<br />
    /// esl_signerlabel
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_signerlabelState
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 1,
    }
    /// <summary>
    /// 'esl_template'.<br />
    /// esl_template
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_templateState
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 1,
    }
    /// <summary>
    /// 'esl_templatedocument'.<br />
    /// esl_templatedocument
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_templatedocumentState
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 1,
    }
    /// <summary>
    /// 'esl_templatesigner'.<br />
    /// esl_templatesigner
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_templatesignerState
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 1,
    }
    /// <summary>
    /// 'esl_texttag'.<br />
    /// esl_texttag
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_texttagState
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 1,
    }
    /// <summary>
    /// 'Contact'.<br />
    /// Person with whom a business unit has a relationship, such as customer, supplier, and colleague.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum contact_familystatuscode
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Single = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Married = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Divorced = 3,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Widowed = 4,
    }

    /// <summary>
    /// 'Contact'.<br />
    /// Person with whom a business unit has a relationship, such as customer, supplier, and colleague.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum contact_statuscode
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 2,
    }

    /// <summary>
    /// 'esl_account'.<br />
    /// esl_account
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_account_statuscode
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 2,
    }

    /// <summary>
    /// 'esl_convention'.<br />
    /// esl_convention
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_convention_statuscode
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Draft = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Activated = 100000000,
    }

    /// <summary>
    /// 'esl_document'.<br />
    /// esl_document
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_document_statuscode
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 2,
    }

    /// <summary>
    /// 'esl_renmerianotification'.<br />
    /// esl_renmerianotification
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_renmerianotification_statuscode
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 2,
    }

    /// <summary>
    /// 'esl_fieldmapping'.<br />
    /// esl_fieldmapping
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_fieldmapping_esl_mappingtype
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Signer = 100000000,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RelatedEntity = 100000001,
    }

    /// <summary>
    /// 'esl_fieldmapping'.<br />
    /// esl_fieldmapping
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_fieldmapping_statuscode
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 2,
    }

    /// <summary>
    /// 'esl_fieldreference'.<br />
    /// esl_fieldreference
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_fieldreference_esl_mappingtype
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Signer = 100000000,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RelatedEntity = 100000001,
    }

    /// <summary>
    /// 'esl_fieldreference'.<br />
    /// esl_fieldreference
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_fieldreference_statuscode
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 2,
    }

    /// <summary>
    /// 'esl_language'.<br />
    /// esl_language
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_language_statuscode
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 2,
    }

    /// <summary>
    /// 'esl_package'.<br />
    /// esl_package
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_package_statuscode
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Draft = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Prepared = 100000005,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Expired = 100000008,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OptedOut = 100000009,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Declined = 100000010,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sent = 100000000,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Completed = 100000001,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Archived = 100000006,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Trashed = 100000007,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PendingDownload = 100000011,
    }

    /// <summary>
    /// 'esl_plugincommand'.<br />
    /// esl_CRMPLUGINCOMMAND
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_plugincommand_statuscode
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Active = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 2,
    }

    /// <summary>
    /// 'esl_signer'.<br />
    /// esl_signer
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_signer_esl_signingstatus
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Declined = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Optedout = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Completed = 3,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Noactiontaken = 5,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Emailsent = 6,
    }

    /// <summary>
    /// 'esl_template'.<br />
    /// esl_template
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_template_statuscode
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Draft = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Prepared = 100000000,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Activated = 100000001,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Archived = 100000002,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Trashed = 100000003,
    }

    /// <summary>
    /// 'esl_texttag'.<br />
    /// esl_texttag
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_texttag_esl_outputtype
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SignatureFullName = 859300000,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SignatureInitials = 859300001,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SignatureCapture = 859300002,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SignatureMobileCapture = 859300003,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AutofillSignerName = 859300004,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AutofillSignerTitle = 859300005,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AutofillSignerCompany = 859300006,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AutofillSignedDate = 859300007,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InputLabel = 859300008,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InputTextField = 859300009,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InputTextArea = 859300010,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InputCheckbox = 859300011,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InputRadio = 859300012,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InputList = 859300013,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QRCode = 859300014,
    }

    /// <summary>
    /// 'esl_texttag'.<br />
    /// esl_texttag
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_texttagtype
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PDFFormField = 859300000,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StaticPosition = 859300001,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TextAnchor = 859300002,
    }

    /// <summary>
    /// 'esl_signer'.<br />
    /// esl_signer
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_signertype
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Contact = 859300000,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        User = 859300001,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Lead = 859300002,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SomeoneIInvite = 859300003,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Placeholder = 859300004,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LocalSigner = 859300005,
    }

    /// <summary>
    /// 'sdkmessageprocessingstep'.<br />
    /// Stage in the execution pipeline that a plug-in is to execute.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public static class sdkmessageprocessingstep
    {
        [System.Runtime.Serialization.DataContractAttribute()]
        public enum StageEnum
        {
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PreValidation = 10,
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PreOperation = 20,
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PostOperation = 40,
        }
    }

    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("CrmSvcUtil", "8.2.0.749")]
    public enum esl_authenticationmethod
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Email = 859300000,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QA = 859300001,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SMS = 859300002,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 859300003
    }

    public enum PackageEvents
    {
        None = 0,
        [Description("PACKAGE_TRASH")]
        PACKAGE_TRASH = 859300000,
        [Description("PACKAGE_COMPLETE")]
        PACKAGE_COMPLETE = 859300003,
        [Description("PACKAGE_ARCHIVE")]
        PACKAGE_ARCHIVE = 859300004,
        [Description("PACKAGE_CREATE")]
        PACKAGE_CREATE = 859300007,
        [Description("PACKAGE_EXPIRE")]
        PACKAGE_EXPIRE = 859300008,
        AcceptedEvents = 859300100,
        [Description("PACKAGE_READY_FOR_COMPLETE")]
        PACKAGE_READY_FOR_COMPLETE = 859300102,
        [Description("PACKAGE_RESTORE")]
        PACKAGE_RESTORE = 859300103,
        [Description("PACKAGE_DELETE")]
        PACKAGE_DELETE = 859300104,
        [Description("PACKAGE_DEACTIVATE")]
        PACKAGE_DEACTIVATE = 859300105,
        [Description("PACKAGE_ACTIVATE")]
        PACKAGE_ACTIVATE = 859300106,
        [Description("PACKAGE_DECLINE")]
        PACKAGE_DECLINE = 859300107,
        [Description("PACKAGE_OPT_OUT")]
        PACKAGE_OPT_OUT = 859300108,
        NonPackage = 859300200,
        [Description("SIGNER_COMPLETE")]
        SIGNER_COMPLETE = 859300201,
        [Description("DOCUMENT_SIGNED")]
        DOCUMENT_SIGNED = 859300202,
        [Description("ROLE_REASSIGN")]
        ROLE_REASSIGN = 859300203,
    }

    public enum SignerSigningStatus
    {
        [Description("Declined")]
        Declined = 1,
        [Description("Opted out")]
        OptedOut = 2,
        [Description("Completed")]
        Completed = 3,
        [Description("Signing in progress")]
        SigningInProgress = 4,
        [Description("No action taken")]
        NoActionTaken = 5,
        [Description("Signature not required")]
        SignatureNotRequired = 6
    }
}
