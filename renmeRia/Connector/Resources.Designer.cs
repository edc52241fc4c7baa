namespace renmeRia.Connector {
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("renmeRia.Crm.Plugins.Properties.Resources", typeof(Resources).Assembly);

                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string _Noactiontaken {
            get {
                return ResourceManager.GetString("_Noactiontaken", resourceCulture);
            }
        }
        
        public static string _Signaturenotrequired {
            get {
                return ResourceManager.GetString("_Signaturenotrequired", resourceCulture);
            }
        }
        
        public static string CrmFieldTypeDoesNotMatch {
            get {
                return ResourceManager.GetString("CrmFieldTypeDoesNotMatch", resourceCulture);
            }
        }
        
        public static string ERR101 {
            get {
                return ResourceManager.GetString("ERR101", resourceCulture);
            }
        }
        
        public static string ERR102 {
            get {
                return ResourceManager.GetString("ERR102", resourceCulture);
            }
        }
        
        public static string ERR103 {
            get {
                return ResourceManager.GetString("ERR103", resourceCulture);
            }
        }
        
        public static string ERR104 {
            get {
                return ResourceManager.GetString("ERR104", resourceCulture);
            }
        }
        
        public static string ERR105 {
            get {
                return ResourceManager.GetString("ERR105", resourceCulture);
            }
        }
        
        public static string ERR106 {
            get {
                return ResourceManager.GetString("ERR106", resourceCulture);
            }
        }
        
        public static string ERR107 {
            get {
                return ResourceManager.GetString("ERR107", resourceCulture);
            }
        }
        
        public static string ERR113 {
            get {
                return ResourceManager.GetString("ERR113", resourceCulture);
            }
        }
        
        public static string ERR114 {
            get {
                return ResourceManager.GetString("ERR114", resourceCulture);
            }
        }
        
        public static string ERR115 {
            get {
                return ResourceManager.GetString("ERR115", resourceCulture);
            }
        }
        
        public static string ERR116 {
            get {
                return ResourceManager.GetString("ERR116", resourceCulture);
            }
        }
        
        public static string ERR117 {
            get {
                return ResourceManager.GetString("ERR117", resourceCulture);
            }
        }
        
        public static string ERR122 {
            get {
                return ResourceManager.GetString("ERR122", resourceCulture);
            }
        }
        
        public static string ERR126 {
            get {
                return ResourceManager.GetString("ERR126", resourceCulture);
            }
        }
        
        public static string ERR129 {
            get {
                return ResourceManager.GetString("ERR129", resourceCulture);
            }
        }
        
        public static string ERR131 {
            get {
                return ResourceManager.GetString("ERR131", resourceCulture);
            }
        }
        
        public static string ERR134 {
            get {
                return ResourceManager.GetString("ERR134", resourceCulture);
            }
        }
        
        public static string ERR137 {
            get {
                return ResourceManager.GetString("ERR137", resourceCulture);
            }
        }
        
        public static string ERR140 {
            get {
                return ResourceManager.GetString("ERR140", resourceCulture);
            }
        }
        
        public static string ERR141 {
            get {
                return ResourceManager.GetString("ERR141", resourceCulture);
            }
        }
        
        public static string ERR146 {
            get {
                return ResourceManager.GetString("ERR146", resourceCulture);
            }
        }
        
        public static string ERR147 {
            get {
                return ResourceManager.GetString("ERR147", resourceCulture);
            }
        }
        
        public static string ERR148 {
            get {
                return ResourceManager.GetString("ERR148", resourceCulture);
            }
        }
        
        public static string ERR149 {
            get {
                return ResourceManager.GetString("ERR149", resourceCulture);
            }
        }
        
        public static string ERR150 {
            get {
                return ResourceManager.GetString("ERR150", resourceCulture);
            }
        }
        
        public static string ERR155 {
            get {
                return ResourceManager.GetString("ERR155", resourceCulture);
            }
        }
        
        public static string ERR156 {
            get {
                return ResourceManager.GetString("ERR156", resourceCulture);
            }
        }
        
        public static string ERR157 {
            get {
                return ResourceManager.GetString("ERR157", resourceCulture);
            }
        }
        
        public static string ERR158 {
            get {
                return ResourceManager.GetString("ERR158", resourceCulture);
            }
        }
        
        public static string ERR159 {
            get {
                return ResourceManager.GetString("ERR159", resourceCulture);
            }
        }
        
        public static string ERR160 {
            get {
                return ResourceManager.GetString("ERR160", resourceCulture);
            }
        }
        
        public static string ERR161 {
            get {
                return ResourceManager.GetString("ERR161", resourceCulture);
            }
        }
        
        public static string ERR162 {
            get {
                return ResourceManager.GetString("ERR162", resourceCulture);
            }
        }
        
        public static string ERR163 {
            get {
                return ResourceManager.GetString("ERR163", resourceCulture);
            }
        }
        
        public static string ERR164 {
            get {
                return ResourceManager.GetString("ERR164", resourceCulture);
            }
        }
        
        public static string ERR167 {
            get {
                return ResourceManager.GetString("ERR167", resourceCulture);
            }
        }
        
        public static string EvidenceFileName {
            get {
                return ResourceManager.GetString("EvidenceFileName", resourceCulture);
            }
        }
        
        public static string EvidenceFileNote {
            get {
                return ResourceManager.GetString("EvidenceFileNote", resourceCulture);
            }
        }
        
        public static string EvidenceFileSubject {
            get {
                return ResourceManager.GetString("EvidenceFileSubject", resourceCulture);
            }
        }
        
        public static string exception_CAN_NOT_BE {
            get {
                return ResourceManager.GetString("exception_CAN_NOT_BE", resourceCulture);
            }
        }
        
        public static string exception_PACKAGE_CANNOT_CHANGE_TEMPLATE {
            get {
                return ResourceManager.GetString("exception_PACKAGE_CANNOT_CHANGE_TEMPLATE", resourceCulture);
            }
        }
        
        public static string exception_PACKAGE_IN_TRASHED_STATUS_CAN_BE_DELETED {
            get {
                return ResourceManager.GetString("exception_PACKAGE_IN_TRASHED_STATUS_CAN_BE_DELETED", resourceCulture);
            }
        }
        
        public static string exception_TEMPLATE_IN_TRASHED_STATUS_CAN_BE_DELETED {
            get {
                return ResourceManager.GetString("exception_TEMPLATE_IN_TRASHED_STATUS_CAN_BE_DELETED", resourceCulture);
            }
        }
        
        public static string exception_UnableToUpload {
            get {
                return ResourceManager.GetString("exception_UnableToUpload", resourceCulture);
            }
        }
        
        public static string FieldDoesNotExists {
            get {
                return ResourceManager.GetString("FieldDoesNotExists", resourceCulture);
            }
        }
        
        public static string Fullname {
            get {
                return ResourceManager.GetString("Fullname", resourceCulture);
            }
        }
        
        public static string Initials {
            get {
                return ResourceManager.GetString("Initials", resourceCulture);
            }
        }
        
        public static string InputCheckBox {
            get {
                return ResourceManager.GetString("InputCheckBox", resourceCulture);
            }
        }
        
        public static string InputCustomField1 {
            get {
                return ResourceManager.GetString("InputCustomField1", resourceCulture);
            }
        }
        
        public static string InputCustomField2 {
            get {
                return ResourceManager.GetString("InputCustomField2", resourceCulture);
            }
        }
        
        public static string InputLabel {
            get {
                return ResourceManager.GetString("InputLabel", resourceCulture);
            }
        }
        
        public static string InputList {
            get {
                return ResourceManager.GetString("InputList", resourceCulture);
            }
        }
        
        public static string InputRadio {
            get {
                return ResourceManager.GetString("InputRadio", resourceCulture);
            }
        }
        
        public static string InputTextArea {
            get {
                return ResourceManager.GetString("InputTextArea", resourceCulture);
            }
        }
        
        public static string InputTextField {
            get {
                return ResourceManager.GetString("InputTextField", resourceCulture);
            }
        }
        
        public static string LabelQRcode {
            get {
                return ResourceManager.GetString("LabelQRcode", resourceCulture);
            }
        }
        
        public static string LabelSigned {
            get {
                return ResourceManager.GetString("LabelSigned", resourceCulture);
            }
        }
        
        public static string LabelSignerCompany {
            get {
                return ResourceManager.GetString("LabelSignerCompany", resourceCulture);
            }
        }
        
        public static string LabelSignerName {
            get {
                return ResourceManager.GetString("LabelSignerName", resourceCulture);
            }
        }
        
        public static string LabelSignerTitle {
            get {
                return ResourceManager.GetString("LabelSignerTitle", resourceCulture);
            }
        }
        
        public static string MappedRelatedEntityDifferent {
            get {
                return ResourceManager.GetString("MappedRelatedEntityDifferent", resourceCulture);
            }
        }
        
        public static string MiddleOf {
            get {
                return ResourceManager.GetString("MiddleOf", resourceCulture);
            }
        }
        
        public static string MobileCapture {
            get {
                return ResourceManager.GetString("MobileCapture", resourceCulture);
            }
        }
        
        public static string NoWriteback {
            get {
                return ResourceManager.GetString("NoWriteback", resourceCulture);
            }
        }
        
        public static string ReadOnlyFieldWriteBack {
            get {
                return ResourceManager.GetString("ReadOnlyFieldWriteBack", resourceCulture);
            }
        }
        
        public static string SharePointFolderCreationError {
            get {
                return ResourceManager.GetString("SharePointFolderCreationError", resourceCulture);
            }
        }
        
        public static string SignatureCapture {
            get {
                return ResourceManager.GetString("SignatureCapture", resourceCulture);
            }
        }
        
        public static string SignerWriteBackError {
            get {
                return ResourceManager.GetString("SignerWriteBackError", resourceCulture);
            }
        }
        
        public static string SignerWriteBackNoWriteBackCrmField {
            get {
                return ResourceManager.GetString("SignerWriteBackNoWriteBackCrmField", resourceCulture);
            }
        }
        
        public static string SignerWriteBackNoWriteBackSigner {
            get {
                return ResourceManager.GetString("SignerWriteBackNoWriteBackSigner", resourceCulture);
            }
        }
        
        public static string SignerWriteBackSuccess {
            get {
                return ResourceManager.GetString("SignerWriteBackSuccess", resourceCulture);
            }
        }
        
        public static string UnableRetrieveEslPackage {
            get {
                return ResourceManager.GetString("UnableRetrieveEslPackage", resourceCulture);
            }
        }
    }
}
