// Missing from the first commit: the metadata of a registered document (ЭМД) handed to the clients, written from its caller (EMDRIntegrationProcessHandler.getMetadataRequest).
using System;

namespace DORVEZO.Entities.Messaging
{
    /// <summary>
    /// Метаданные ЭМД из РЭМД: a copy of the registry's metadata, the output of
    /// GetMetaDataProcess. Values not sent by the registry keep their defaults.
    /// </summary>
    [Serializable()]
    public class EmdrMetaData
    {
        public int documentVersionField;
        public bool documentVersionFieldSpecified;
        public string kindField;
        public string systemNameField;
        public string regionField;
        public string organizationField;
        public department departmentField;
        public string documentNumberField;
        public DateTime creationDateField;
        public DateTime? storeTillDateField;
        public DateTime registrationDateField;
        public string patientSnilsField;
        public string patientLocalIdField;
        public string descriptionField;
        /// <summary>
        /// Null when the registry sent no signer.
        /// </summary>
        public signer[] signerField;
        public string contentTypeField;
        public byte[] pluggableAttributesField;

        /// <summary>
        /// Подразделение.
        /// </summary>
        [Serializable()]
        public class department
        {
            public string localIdField;
            public string nameField;
        }

        /// <summary>
        /// Подписант.
        /// </summary>
        [Serializable()]
        public class signer
        {
            public string localIdField;
            public string roleField;
            public string surnameField;
            public string nameField;
            public string patrNameField;
            /// <summary>
            /// Null when the registry did not send it.
            /// </summary>
            public DateTime? birthDateField;
            public string snilsField;
            public string positionField;
            public string specialityField;
            public string organizationField;
            public string emailField;
            public string phoneField;
        }
    }
}
