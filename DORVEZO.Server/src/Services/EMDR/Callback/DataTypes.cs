namespace DORVEZO.Server.Services.EMDR.Callback {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://egisz.rosminzdrav.ru/iehr/emdr/callback/")]
    [Serializable()]
    [DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public class getDocumentFileRequest {
        
        private string systemField;
        
        private string organizationField;
        
        private string localUidField;
        
        private string kindField;
        
        private string documentNumberField;
        
        private System.DateTime creationDateField;
        
        private System.DateTime creationDateTimeField;
        
        private string emdrIdField;
        
        private int documentVersionField;
        
        private bool documentVersionFieldSpecified;
        
        private System.DateTime registrationDateField;
        
        private System.DateTime registrationDateTimeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string system {
            get {
                return this.systemField;
            }
            set {
                this.systemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string organization {
            get {
                return this.organizationField;
            }
            set {
                this.organizationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string localUid {
            get {
                return this.localUidField;
            }
            set {
                this.localUidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string kind {
            get {
                return this.kindField;
            }
            set {
                this.kindField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string documentNumber {
            get {
                return this.documentNumberField;
            }
            set {
                this.documentNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=5)]
        public System.DateTime creationDate {
            get {
                return this.creationDateField;
            }
            set {
                this.creationDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public System.DateTime creationDateTime {
            get {
                return this.creationDateTimeField;
            }
            set {
                this.creationDateTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string emdrId {
            get {
                return this.emdrIdField;
            }
            set {
                this.emdrIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public int documentVersion {
            get {
                return this.documentVersionField;
            }
            set {
                this.documentVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool documentVersionSpecified {
            get {
                return this.documentVersionFieldSpecified;
            }
            set {
                this.documentVersionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public System.DateTime registrationDate {
            get {
                return this.registrationDateField;
            }
            set {
                this.registrationDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public System.DateTime registrationDateTime {
            get {
                return this.registrationDateTimeField;
            }
            set {
                this.registrationDateTimeField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://egisz.rosminzdrav.ru/iehr/emdr/callback/")]
    [Serializable()]
    [DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public class association {
        
        private associationType typeField;
        
        private string targetField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public associationType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string target {
            get {
                return this.targetField;
            }
            set {
                this.targetField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://egisz.rosminzdrav.ru/iehr/emdr/callback/")]
    [Serializable()]
    [DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public class document {
        
        private string docKindField;
        
        private string emdrIdField;
        
        private int versionField;
        
        private bool versionFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string docKind {
            get {
                return this.docKindField;
            }
            set {
                this.docKindField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string emdrId {
            get {
                return this.emdrIdField;
            }
            set {
                this.emdrIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool versionSpecified {
            get {
                return this.versionFieldSpecified;
            }
            set {
                this.versionFieldSpecified = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://egisz.rosminzdrav.ru/iehr/emdr/callback/")]
    [Serializable()]
    [DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public class sendNoticeRequest {
        
        private string initiatingOrgField;
        
        private document documentField;
        
        private bool isNewDocField;
        
        private association[] associationField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string initiatingOrg {
            get {
                return this.initiatingOrgField;
            }
            set {
                this.initiatingOrgField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public document document {
            get {
                return this.documentField;
            }
            set {
                this.documentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool isNewDoc {
            get {
                return this.isNewDocField;
            }
            set {
                this.isNewDocField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("association", IsNullable=true, Order=3)]
        public association[] association {
            get {
                return this.associationField;
            }
            set {
                this.associationField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://egisz.rosminzdrav.ru/iehr/emdr/callback/")]
    [Serializable()]
    [DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public class registrationWarning {
        
        private string codeField;
        
        private string messageField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://egisz.rosminzdrav.ru/iehr/emdr/callback/")]
    [Serializable()]
    [DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public class registryItem {
        
        private string emdrIdField;
        
        private int documentVersionField;
        
        private bool documentVersionFieldSpecified;
        
        private System.DateTime registrationDateField;
        
        private System.DateTime registrationDateTimeField;
        
        private System.Nullable<System.DateTime> storeTillDateField;
        
        private registrationWarning[] registrationWarningsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string emdrId {
            get {
                return this.emdrIdField;
            }
            set {
                this.emdrIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int documentVersion {
            get {
                return this.documentVersionField;
            }
            set {
                this.documentVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool documentVersionSpecified {
            get {
                return this.documentVersionFieldSpecified;
            }
            set {
                this.documentVersionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime registrationDate {
            get {
                return this.registrationDateField;
            }
            set {
                this.registrationDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public System.DateTime registrationDateTime {
            get {
                return this.registrationDateTimeField;
            }
            set {
                this.registrationDateTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", IsNullable=true, Order=4)]
        public System.Nullable<System.DateTime> storeTillDate {
            get {
                return this.storeTillDateField;
            }
            set {
                this.storeTillDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=5)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public registrationWarning[] registrationWarnings {
            get {
                return this.registrationWarningsField;
            }
            set {
                this.registrationWarningsField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://egisz.rosminzdrav.ru/iehr/emdr/callback/")]
    [Serializable()]
    [DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public class registerDocumentResult {
        
        private string relatesToMessageField;
        
        private responseStatus statusField;
        
        private registryItem registryItemField;
        
        private error[] errorsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string relatesToMessage {
            get {
                return this.relatesToMessageField;
            }
            set {
                this.relatesToMessageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public responseStatus status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public registryItem registryItem {
            get {
                return this.registryItemField;
            }
            set {
                this.registryItemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public error[] errors {
            get {
                return this.errorsField;
            }
            set {
                this.errorsField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://egisz.rosminzdrav.ru")]
    [Serializable()]
    [DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public class education {
        
        private property typeField;
        
        private property specialityField;
        
        private property diplomTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public property type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public property speciality {
            get {
                return this.specialityField;
            }
            set {
                this.specialityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public property diplomType {
            get {
                return this.diplomTypeField;
            }
            set {
                this.diplomTypeField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://egisz.rosminzdrav.ru")]
    [Serializable()]
    [DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public class property {
        
        private string codeField;
        
        private string nameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://egisz.rosminzdrav.ru")]
    [Serializable()]
    [DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public class organization {
        
        private property idField;
        
        private property typeField;
        
        private property positionTypeField;
        
        private property positionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public property id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public property type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public property positionType {
            get {
                return this.positionTypeField;
            }
            set {
                this.positionTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public property position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://egisz.rosminzdrav.ru")]
    [Serializable()]
    [DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public class userInfo {
        
        private string userIdField;
        
        private string lastNameField;
        
        private string firstNameField;
        
        private string middleNameField;
        
        private property roleField;
        
        private organization[] medOrgField;
        
        private property regionField;
        
        private education[] educationField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string userId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string lastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string firstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string middleName {
            get {
                return this.middleNameField;
            }
            set {
                this.middleNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public property role {
            get {
                return this.roleField;
            }
            set {
                this.roleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("medOrg", IsNullable=true, Order=5)]
        public organization[] medOrg {
            get {
                return this.medOrgField;
            }
            set {
                this.medOrgField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public property region {
            get {
                return this.regionField;
            }
            set {
                this.regionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("education", IsNullable=true, Order=7)]
        public education[] education {
            get {
                return this.educationField;
            }
            set {
                this.educationField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://egisz.rosminzdrav.ru/iehr/emdr/callback/")]
    [Serializable()]
    [DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public class callbackResponse {
        
        private responseStatus statusField;
        
        private error[] errorsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public responseStatus status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public error[] errors {
            get {
                return this.errorsField;
            }
            set {
                this.errorsField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://egisz.rosminzdrav.ru/iehr/emdr/callback/")]
    [Serializable()]
    [DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    public class sendDocumentFileRequest {
        
        private string relatesToMessageField;
        
        private responseStatus statusField;
        
        private binaryData fileField;
        
        private error[] errorsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string relatesToMessage {
            get {
                return this.relatesToMessageField;
            }
            set {
                this.relatesToMessageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public responseStatus status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public binaryData file {
            get {
                return this.fileField;
            }
            set {
                this.fileField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public error[] errors {
            get {
                return this.errorsField;
            }
            set {
                this.errorsField = value;
            }
        }
    }
}
