/*
 * Maps each schema object key to the CLR class the framework should use for it, through one
 * RegisterObjectType call per entity on the given Starter.
 */
using GEst.Common;

namespace DORVEZO.Entities
    {
    /// <summary>
    /// Регистрация типов сущностей схемы
    /// </summary>
    public static class SchemaEntities
        {
        /// <summary>
        /// Регистрация типов сущностей
        /// </summary>
        public static void RegisterObjectTypes(Starter starter)
            {
            // Each key is "DORVEZO." followed by the class name. The framework uses this key to
            // find the CLR type for a schema object, so a key that does not match the schema name
            // leaves that object without its typed class.
            starter.RegisterObjectType("DORVEZO.ACCOUNT", typeof(ACCOUNT));
            // Each typeof is checked at compile time, so registering a class that cannot be
            // resolved from this namespace or GEst.Common stops the build instead of failing at
            // start-up.
            starter.RegisterObjectType("DORVEZO.ACCOUNT_DISCOUNT_CATEGORY", typeof(ACCOUNT_DISCOUNT_CATEGORY));
            // The calls run top to bottom on one Starter; if any call throws, every entry below it
            // stays unregistered.
            starter.RegisterObjectType("DORVEZO.ACL", typeof(ACL));
            starter.RegisterObjectType("DORVEZO.ACL_DORVEZO", typeof(ACL_DORVEZO));
            starter.RegisterObjectType("DORVEZO.ACTIVE_SERVICE", typeof(ACTIVE_SERVICE));
            starter.RegisterObjectType("DORVEZO.ADDRESS", typeof(ADDRESS));
            starter.RegisterObjectType("DORVEZO.ADS_BLOCK", typeof(ADS_BLOCK));
            starter.RegisterObjectType("DORVEZO.ADS_CLIENT", typeof(ADS_CLIENT));
            starter.RegisterObjectType("DORVEZO.ADS_CAMPAIGN", typeof(ADS_CAMPAIGN));
            starter.RegisterObjectType("DORVEZO.ADS_CAMPAIGN_BLOCK", typeof(ADS_CAMPAIGN_BLOCK));
            starter.RegisterObjectType("DORVEZO.ADS_CONTENT", typeof(ADS_CONTENT));
            starter.RegisterObjectType("DORVEZO.ADS_SITE_LINK", typeof(ADS_SITE_LINK));
            starter.RegisterObjectType("DORVEZO.ADS_SITE_LINK_CAMPAIGN", typeof(ADS_SITE_LINK_CAMPAIGN));
            // The ANKETA_* entries register each nested type of that family under its own key; a
            // new type in the family needs its own line.
            starter.RegisterObjectType("DORVEZO.ANKETA", typeof(ANKETA));
            starter.RegisterObjectType("DORVEZO.ANKETA_ANSWER", typeof(ANKETA_ANSWER));
            starter.RegisterObjectType("DORVEZO.ANKETA_ANSWER_QUESTION", typeof(ANKETA_ANSWER_QUESTION));
            starter.RegisterObjectType("DORVEZO.ANKETA_QUESTION", typeof(ANKETA_QUESTION));
            starter.RegisterObjectType("DORVEZO.ANKETA_QUESTION_GROUP", typeof(ANKETA_QUESTION_GROUP));
            starter.RegisterObjectType("DORVEZO.ANKETA_QUESTION_PARAMETR", typeof(ANKETA_QUESTION_PARAMETR));
            starter.RegisterObjectType("DORVEZO.ANKETA_RESULT", typeof(ANKETA_RESULT));
            starter.RegisterObjectType("DORVEZO.ANKETA_RESULT_ANSWER", typeof(ANKETA_RESULT_ANSWER));
            starter.RegisterObjectType("DORVEZO.ANKETA_RESULT_ANSWER_FILE", typeof(ANKETA_RESULT_ANSWER_FILE));
            starter.RegisterObjectType("DORVEZO.ANKETA_RESULT_DESCRIPTION", typeof(ANKETA_RESULT_DESCRIPTION));
            starter.RegisterObjectType("DORVEZO.ANKETA_SITE_REGION_LINK", typeof(ANKETA_SITE_REGION_LINK));
            // ANKETA810 and its _AMB and _ST forms are three separate keys, each bound to its own
            // class.
            starter.RegisterObjectType("DORVEZO.ANKETA810", typeof(ANKETA810));
            starter.RegisterObjectType("DORVEZO.ANKETA810_AMB", typeof(ANKETA810_AMB));
            starter.RegisterObjectType("DORVEZO.ANKETA810_ST", typeof(ANKETA810_ST));
            starter.RegisterObjectType("DORVEZO.ANSWER", typeof(ANSWER));
            starter.RegisterObjectType("DORVEZO.AUTOMATICAL_NOTIFICATION", typeof(AUTOMATICAL_NOTIFICATION));
            starter.RegisterObjectType("DORVEZO.BASKET", typeof(BASKET));
            starter.RegisterObjectType("DORVEZO.BRANCH_CONTACTS", typeof(BRANCH_CONTACTS));
            starter.RegisterObjectType("DORVEZO.BRANCH_TERRITORY", typeof(BRANCH_TERRITORY));
            starter.RegisterObjectType("DORVEZO.BUILD_FILE", typeof(BUILD_FILE));
            starter.RegisterObjectType("DORVEZO.CARD_FILE", typeof(CARD_FILE));
            starter.RegisterObjectType("DORVEZO.CARD_FILE_ADDRESS", typeof(CARD_FILE_ADDRESS));
            starter.RegisterObjectType("DORVEZO.CARD_FILE_REMOTE_BRANCH", typeof(CARD_FILE_REMOTE_BRANCH));
            starter.RegisterObjectType("DORVEZO.CARD_FILE_REMOTE_LPU", typeof(CARD_FILE_REMOTE_LPU));
            starter.RegisterObjectType("DORVEZO.CARD_FILE_REMOTE_SERVER", typeof(CARD_FILE_REMOTE_SERVER));
            starter.RegisterObjectType("DORVEZO.CARD_FILE_STATE", typeof(CARD_FILE_STATE));
            // Picture and preview classes come in pairs here and again for remote branches, remote
            // LPUs and users; each half needs its own entry, since registering one does not cover
            // the other.
            starter.RegisterObjectType("DORVEZO.CERTIFICATE_PICTURE", typeof(CERTIFICATE_PICTURE));
            starter.RegisterObjectType("DORVEZO.CERTIFICATE_PICTURE_PREVIEW", typeof(CERTIFICATE_PICTURE_PREVIEW));
            starter.RegisterObjectType("DORVEZO.CHARGE", typeof(CHARGE));
            starter.RegisterObjectType("DORVEZO.CHARGE_OFF", typeof(CHARGE_OFF));
            starter.RegisterObjectType("DORVEZO.CITY", typeof(CITY));
            starter.RegisterObjectType("DORVEZO.CLIENT", typeof(CLIENT));
            starter.RegisterObjectType("DORVEZO.CLINICAL_EXAMINATION_BASE", typeof(CLINICAL_EXAMINATION_BASE));
            starter.RegisterObjectType("DORVEZO.CLINICAL_EXAMINATION_OVER75", typeof(CLINICAL_EXAMINATION_OVER75));
            starter.RegisterObjectType("DORVEZO.CLINICAL_EXAMINATION_PROFILE", typeof(CLINICAL_EXAMINATION_PROFILE));
            // The OVER75 class and its _V2 form both stay registered, each under its own key, so
            // objects of either schema name keep their typed class.
            starter.RegisterObjectType("DORVEZO.CLINICAL_EXAMINATION_OVER75_V2", typeof(CLINICAL_EXAMINATION_OVER75_V2));
            starter.RegisterObjectType("DORVEZO.CLINICAL_EXAMINATION_SURVEYS_V2", typeof(CLINICAL_EXAMINATION_SURVEYS_V2));
            starter.RegisterObjectType("DORVEZO.CODE_TICKET", typeof(CODE_TICKET));
            starter.RegisterObjectType("DORVEZO.COMMENT", typeof(COMMENT));
            starter.RegisterObjectType("DORVEZO.COMMENTATOR", typeof(COMMENTATOR));
            starter.RegisterObjectType("DORVEZO.COMPLAINT", typeof(COMPLAINT));
            starter.RegisterObjectType("DORVEZO.COMPLAINT_TOPIC", typeof(COMPLAINT_TOPIC));
            starter.RegisterObjectType("DORVEZO.COMPLAINT_FILE", typeof(COMPLAINT_FILE));
            starter.RegisterObjectType("DORVEZO.CONTACTS", typeof(CONTACTS));
            starter.RegisterObjectType("DORVEZO.COUNTRY", typeof(COUNTRY));
            starter.RegisterObjectType("DORVEZO.CURRENT_HTTP_REQUEST_STAT", typeof(CURRENT_HTTP_REQUEST_STAT));
            starter.RegisterObjectType("DORVEZO.DIAGNOSTICS_RESULTS", typeof(DIAGNOSTICS_RESULTS));
            // The key must match the schema name character for character, so keep the spelling
            // exactly as written when editing or copying an entry.
            starter.RegisterObjectType("DORVEZO.DIAGNOSTICS_RESULTS_REGUEST_INFO", typeof(DIAGNOSTICS_RESULTS_REGUEST_INFO));
            starter.RegisterObjectType("DORVEZO.DISCOUNT", typeof(DISCOUNT));
            starter.RegisterObjectType("DORVEZO.DISCOUNT_CATEGORY", typeof(DISCOUNT_CATEGORY));
            starter.RegisterObjectType("DORVEZO.DISCOUNT_DICTIONARY", typeof(DISCOUNT_DICTIONARY));
            starter.RegisterObjectType("DORVEZO.DISCUSSION", typeof(DISCUSSION));
            starter.RegisterObjectType("DORVEZO.DISCUSSION_MEMBER", typeof(DISCUSSION_MEMBER));
            starter.RegisterObjectType("DORVEZO.DISCUSSION_MEMBER_LINK", typeof(DISCUSSION_MEMBER_LINK));
            starter.RegisterObjectType("DORVEZO.DISCUSSION_MESSAGE", typeof(DISCUSSION_MESSAGE));
            starter.RegisterObjectType("DORVEZO.DISTRICT", typeof(DISTRICT));
            starter.RegisterObjectType("DORVEZO.DOCTOR_VISIT_NOTIFY", typeof(DOCTOR_VISIT_NOTIFY));
            starter.RegisterObjectType("DORVEZO.DOCTOR_VISIT_REVIEW", typeof(DOCTOR_VISIT_REVIEW));
            starter.RegisterObjectType("DORVEZO.ESTIMATE", typeof(ESTIMATE));
            starter.RegisterObjectType("DORVEZO.ESTIMATE_BRANCH", typeof(ESTIMATE_BRANCH));
            starter.RegisterObjectType("DORVEZO.ESTIMATE_LPU", typeof(ESTIMATE_LPU));
            starter.RegisterObjectType("DORVEZO.ESTIMATE_PERSONNEL", typeof(ESTIMATE_PERSONNEL));
            starter.RegisterObjectType("DORVEZO.ESTIMATE_PERSONNE_LPU", typeof(ESTIMATE_PERSONNE_LPU));
            starter.RegisterObjectType("DORVEZO.F003_MO", typeof(F003_MO));
            starter.RegisterObjectType("DORVEZO.GOODS", typeof(GOODS));
            starter.RegisterObjectType("DORVEZO.HELPFUL", typeof(HELPFUL));
            starter.RegisterObjectType("DORVEZO.HOSPITALIZATION", typeof(HOSPITALIZATION));
            starter.RegisterObjectType("DORVEZO.HTML_REPORT", typeof(HTML_REPORT));
            // HTTP_REQUEST is registered apart from CURRENT_HTTP_REQUEST_STAT higher up; each key
            // stands on its own.
            starter.RegisterObjectType("DORVEZO.HTTP_REQUEST", typeof(HTTP_REQUEST));
            starter.RegisterObjectType("DORVEZO.KEY_VALUE", typeof(KEY_VALUE));
            starter.RegisterObjectType("DORVEZO.LAW_CONTENT", typeof(LAW_CONTENT));
            starter.RegisterObjectType("DORVEZO.LAW_FILE", typeof(LAW_FILE));
            starter.RegisterObjectType("DORVEZO.LAW_GROUP", typeof(LAW_GROUP));
            starter.RegisterObjectType("DORVEZO.LOGIN_INFO", typeof(LOGIN_INFO));
            starter.RegisterObjectType("DORVEZO.LPU_CONTACTS", typeof(LPU_CONTACTS));
            starter.RegisterObjectType("DORVEZO.LPU_MAIN", typeof(LPU_MAIN));
            starter.RegisterObjectType("DORVEZO.LPU_REQUEST", typeof(LPU_REQUEST));
            starter.RegisterObjectType("DORVEZO.LPU_SCHOOL", typeof(LPU_SCHOOL));
            starter.RegisterObjectType("DORVEZO.MEDICAL_SERVICE", typeof(MEDICAL_SERVICE));
            starter.RegisterObjectType("DORVEZO.MEDICAL_SERVICE_COST", typeof(MEDICAL_SERVICE_COST));
            starter.RegisterObjectType("DORVEZO.METRO_STATION", typeof(METRO_STATION));
            starter.RegisterObjectType("DORVEZO.MO_LICENSE", typeof(MO_LICENSE));
            starter.RegisterObjectType("DORVEZO.MO_TYPE", typeof(MO_TYPE));
            starter.RegisterObjectType("DORVEZO.MOBILE_AUTHENTICATION_INFO", typeof(MOBILE_AUTHENTICATION_INFO));
            starter.RegisterObjectType("DORVEZO.NEWS", typeof(NEWS));
            starter.RegisterObjectType("DORVEZO.NEWS_PICTURE", typeof(NEWS_PICTURE));
            // NEWS_CYRIZO carries the suffix, not the CYRIZO_ prefix used further down, so it is
            // listed with NEWS and not in the CYRIZO block.
            starter.RegisterObjectType("DORVEZO.NEWS_CYRIZO", typeof(NEWS_CYRIZO));
            starter.RegisterObjectType("DORVEZO.NEWS_CYRIZO_PICTURE", typeof(NEWS_CYRIZO_PICTURE));
            starter.RegisterObjectType("DORVEZO.O005_OKOPF", typeof(O005_OKOPF));
            starter.RegisterObjectType("DORVEZO.PACKAGE_SERVICE", typeof(PACKAGE_SERVICE));
            starter.RegisterObjectType("DORVEZO.PACKAGE_SERVICE_ITEM", typeof(PACKAGE_SERVICE_ITEM));
            starter.RegisterObjectType("DORVEZO.PATIENT_SCHOOL", typeof(PATIENT_SCHOOL));
            starter.RegisterObjectType("DORVEZO.PERIOD_DATA", typeof(PERIOD_DATA));
            starter.RegisterObjectType("DORVEZO.PERSON", typeof(PERSON));
            starter.RegisterObjectType("DORVEZO.PERSON_CONTACT", typeof(PERSON_CONTACT));
            starter.RegisterObjectType("DORVEZO.PERSON_LINK", typeof(PERSON_LINK));
            starter.RegisterObjectType("DORVEZO.PERSON_LPU", typeof(PERSON_LPU));
            starter.RegisterObjectType("DORVEZO.PERSON_PICTURE", typeof(PERSON_PICTURE));
            starter.RegisterObjectType("DORVEZO.PERSON_SCHOOL", typeof(PERSON_SCHOOL));
            starter.RegisterObjectType("DORVEZO.PERSONNEL", typeof(PERSONNEL));
            starter.RegisterObjectType("DORVEZO.PERSONNEL_LPU", typeof(PERSONNEL_LPU));
            starter.RegisterObjectType("DORVEZO.PERSONNEL_LPU_HOLIDAY", typeof(PERSONNEL_LPU_HOLIDAY));
            starter.RegisterObjectType("DORVEZO.PERSONNEL_PREVIEW_PICTURE", typeof(PERSONNEL_PREVIEW_PICTURE));
            starter.RegisterObjectType("DORVEZO.PERSONNEL_REVIEW", typeof(PERSONNEL_REVIEW));
            starter.RegisterObjectType("DORVEZO.PHYSICAL_PERSONS", typeof(PHYSICAL_PERSONS));
            starter.RegisterObjectType("DORVEZO.POLITICAL_DISTRICT", typeof(POLITICAL_DISTRICT));
            starter.RegisterObjectType("DORVEZO.POST_TYPE", typeof(POST_TYPE));
            starter.RegisterObjectType("DORVEZO.PRODUCT", typeof(PRODUCT));
            starter.RegisterObjectType("DORVEZO.PRODUCT_FILE", typeof(PRODUCT_FILE));
            starter.RegisterObjectType("DORVEZO.PRODUCT_SERVICE_TYPE", typeof(PRODUCT_SERVICE_TYPE));
            starter.RegisterObjectType("DORVEZO.QUESTION", typeof(QUESTION));
            starter.RegisterObjectType("DORVEZO.QUESTION_CHOICE", typeof(QUESTION_CHOICE));
            starter.RegisterObjectType("DORVEZO.QUESTION_CONTROL", typeof(QUESTION_CONTROL));
            starter.RegisterObjectType("DORVEZO.QUESTION_UPDATE", typeof(QUESTION_UPDATE));
            starter.RegisterObjectType("DORVEZO.QUEUE", typeof(QUEUE));
            starter.RegisterObjectType("DORVEZO.RAJON", typeof(RAJON));
            starter.RegisterObjectType("DORVEZO.RAJONRT", typeof(RAJONRT));
            starter.RegisterObjectType("DORVEZO.RATING", typeof(RATING));
            // The list is mostly alphabetical but not strictly: SITE_REVIEW, MEDICAL_SERVICE_* and
            // CARD_NOTE_SIGNATURE sit among the R entries, so search the whole method for a name
            // before adding it.
            starter.RegisterObjectType("DORVEZO.SITE_REVIEW", typeof(SITE_REVIEW));
            starter.RegisterObjectType("DORVEZO.REACTIVATION_LOGIN_INFO", typeof(REACTIVATION_LOGIN_INFO));
            starter.RegisterObjectType("DORVEZO.REASON_DELETE_ENTRY", typeof(REASON_DELETE_ENTRY));
            starter.RegisterObjectType("DORVEZO.REGION", typeof(REGION));
            starter.RegisterObjectType("DORVEZO.REGION_OBJECT", typeof(REGION_OBJECT));
            starter.RegisterObjectType("DORVEZO.REMOTE_BRANCH", typeof(REMOTE_BRANCH));
            starter.RegisterObjectType("DORVEZO.REMOTE_BRANCH_BED", typeof(REMOTE_BRANCH_BED));
            starter.RegisterObjectType("DORVEZO.REMOTE_BRANCH_MEDICAL_SERVICE", typeof(REMOTE_BRANCH_MEDICAL_SERVICE));
            // These MEDICAL_SERVICE_* types are registered here, apart from MEDICAL_SERVICE and
            // MEDICAL_SERVICE_COST higher up.
            starter.RegisterObjectType("DORVEZO.MEDICAL_SERVICE_ANKETA", typeof(MEDICAL_SERVICE_ANKETA));
            starter.RegisterObjectType("DORVEZO.MEDICAL_SERVICE_CATEGORY", typeof(MEDICAL_SERVICE_CATEGORY));
            starter.RegisterObjectType("DORVEZO.MEDICAL_SERVICE_PERSONNEL_LINKS", typeof(MEDICAL_SERVICE_PERSONNEL_LINKS));
            starter.RegisterObjectType("DORVEZO.MEDICAL_SERVICE_TYPE", typeof(MEDICAL_SERVICE_TYPE));
            starter.RegisterObjectType("DORVEZO.REGISTRATION_APPLICATION", typeof(REGISTRATION_APPLICATION));
            starter.RegisterObjectType("DORVEZO.REMOTE_BRANCH_PICTURE", typeof(REMOTE_BRANCH_PICTURE));
            starter.RegisterObjectType("DORVEZO.REMOTE_BRANCH_PICTURE_PREVIEW", typeof(REMOTE_BRANCH_PICTURE_PREVIEW));
            starter.RegisterObjectType("DORVEZO.REMOTE_BRANCH_STATE", typeof(REMOTE_BRANCH_STATE));
            starter.RegisterObjectType("DORVEZO.REMOTE_BRANCH_WORKTIME", typeof(REMOTE_BRANCH_WORKTIME));
            starter.RegisterObjectType("DORVEZO.REMOTE_LPU", typeof(REMOTE_LPU));
            starter.RegisterObjectType("DORVEZO.REMOTE_LPU_CERTIFICATE", typeof(REMOTE_LPU_CERTIFICATE));
            starter.RegisterObjectType("DORVEZO.REMOTE_LPU_DOCUMENT", typeof(REMOTE_LPU_DOCUMENT));
            starter.RegisterObjectType("DORVEZO.REMOTE_LPU_EMAIL", typeof(REMOTE_LPU_EMAIL));
            starter.RegisterObjectType("DORVEZO.REMOTE_LPU_PICTURE", typeof(REMOTE_LPU_PICTURE));
            starter.RegisterObjectType("DORVEZO.REMOTE_LPU_PICTURE_PREVIEW", typeof(REMOTE_LPU_PICTURE_PREVIEW));
            // REMOTE_SERVERS is plural while the related entries use REMOTE_SERVER_; each key
            // follows its own class name exactly.
            starter.RegisterObjectType("DORVEZO.REMOTE_SERVERS", typeof(REMOTE_SERVERS));
            starter.RegisterObjectType("DORVEZO.REMOTE_SERVER_LOG", typeof(REMOTE_SERVER_LOG));
            starter.RegisterObjectType("DORVEZO.REMOTE_SERVER_QUEUE", typeof(REMOTE_SERVER_QUEUE));
            starter.RegisterObjectType("DORVEZO.REMOTE_SERVER_REQUEST", typeof(REMOTE_SERVER_REQUEST));
            starter.RegisterObjectType("DORVEZO.REMOTE_SERVER_REQUEST_TYPE", typeof(REMOTE_SERVER_REQUEST_TYPE));
            starter.RegisterObjectType("DORVEZO.REMOTE_SERVER_REQUEST_FILE", typeof(REMOTE_SERVER_REQUEST_FILE));
            // CARD_NOTE_SIGNATURE sits inside the REMOTE_SERVER_* block, away from the CARD_FILE_*
            // entries.
            starter.RegisterObjectType("DORVEZO.CARD_NOTE_SIGNATURE", typeof(CARD_NOTE_SIGNATURE));
            starter.RegisterObjectType("DORVEZO.REMOTE_SERVER_SERVICE", typeof(REMOTE_SERVER_SERVICE));
            starter.RegisterObjectType("DORVEZO.REMOTE_SERVER_SERVICE_TYPE", typeof(REMOTE_SERVER_SERVICE_TYPE));
            starter.RegisterObjectType("DORVEZO.REVIEW", typeof(REVIEW));
            starter.RegisterObjectType("DORVEZO.SALE_ITEM", typeof(SALE_ITEM));
            starter.RegisterObjectType("DORVEZO.SALE_ITEM_GROUP", typeof(SALE_ITEM_GROUP));
            starter.RegisterObjectType("DORVEZO.SCHOOL", typeof(SCHOOL));
            starter.RegisterObjectType("DORVEZO.SENDING_SMS_INFO", typeof(SENDING_SMS_INFO));
            starter.RegisterObjectType("DORVEZO.SERVICE", typeof(SERVICE));
            starter.RegisterObjectType("DORVEZO.SERVICE_ITEM", typeof(SERVICE_ITEM));
            starter.RegisterObjectType("DORVEZO.SERVICE_PAY_DOC", typeof(SERVICE_PAY_DOC));
            starter.RegisterObjectType("DORVEZO.SINGLE_SERVICE", typeof(SINGLE_SERVICE));
            // SENT_MESSAGES and the INFORMING_CITIZENS_* pair follow the SERVICE entries rather
            // than their alphabetical slot.
            starter.RegisterObjectType("DORVEZO.SENT_MESSAGES", typeof(SENT_MESSAGES));
            starter.RegisterObjectType("DORVEZO.INFORMING_CITIZENS_SETTINGS", typeof(INFORMING_CITIZENS_SETTINGS));
            starter.RegisterObjectType("DORVEZO.INFORMING_CITIZENS_ARCHIVE", typeof(INFORMING_CITIZENS_ARCHIVE));
            starter.RegisterObjectType("DORVEZO.SITE", typeof(SITE));
            starter.RegisterObjectType("DORVEZO.SITE_AREA", typeof(SITE_AREA));
            starter.RegisterObjectType("DORVEZO.SITE_CONTENT_FILE", typeof(SITE_CONTENT_FILE));
            starter.RegisterObjectType("DORVEZO.SITE_COUNTER", typeof(SITE_COUNTER));
            starter.RegisterObjectType("DORVEZO.SITE_GROUP", typeof(SITE_GROUP));
            starter.RegisterObjectType("DORVEZO.SITE_GROUP_DICT", typeof(SITE_GROUP_DICT));
            starter.RegisterObjectType("DORVEZO.SITE_POPUP_BANNER", typeof(SITE_POPUP_BANNER));
            starter.RegisterObjectType("DORVEZO.SITE_REGION", typeof(SITE_REGION));
            starter.RegisterObjectType("DORVEZO.SITE_REGION_DICT", typeof(SITE_REGION_DICT));
            starter.RegisterObjectType("DORVEZO.SMS_MESSAGES_LOG", typeof(SMS_MESSAGES_LOG));
            starter.RegisterObjectType("DORVEZO.SPEC_DOCTOR", typeof(SPEC_DOCTOR));
            starter.RegisterObjectType("DORVEZO.SPEC_DOCTOR_COUNT", typeof(SPEC_DOCTOR_COUNT));
            starter.RegisterObjectType("DORVEZO.SPECIALITY", typeof(SPECIALITY));
            starter.RegisterObjectType("DORVEZO.SPECIALITY_GROUP", typeof(SPECIALITY_GROUP));
            starter.RegisterObjectType("DORVEZO.STATE_PERSONNEL", typeof(STATE_PERSONNEL));
            starter.RegisterObjectType("DORVEZO.STATISTIC", typeof(STATISTIC));
            starter.RegisterObjectType("DORVEZO.STREET", typeof(STREET));
            starter.RegisterObjectType("DORVEZO.TRANSACTION", typeof(TRANSACTION));
            starter.RegisterObjectType("DORVEZO.USER_CONTACT", typeof(USER_CONTACT));
            starter.RegisterObjectType("DORVEZO.USER_DIALOG", typeof(USER_DIALOG));
            starter.RegisterObjectType("DORVEZO.USER_DIALOG_DISTRIBUTION", typeof(USER_DIALOG_DISTRIBUTION));
            starter.RegisterObjectType("DORVEZO.USER_DIALOG_WITHOUT_LOGIN", typeof(USER_DIALOG_WITHOUT_LOGIN));
            starter.RegisterObjectType("DORVEZO.USER_MESSAGE", typeof(USER_MESSAGE));
            starter.RegisterObjectType("DORVEZO.MESSAGE_USER_PICTURE", typeof(MESSAGE_USER_PICTURE));
            starter.RegisterObjectType("DORVEZO.USER_NOTIFICATION", typeof(USER_NOTIFICATION));
            starter.RegisterObjectType("DORVEZO.USER_PICTURE", typeof(USER_PICTURE));
            starter.RegisterObjectType("DORVEZO.USER_PICTURE_PREVIEW", typeof(USER_PICTURE_PREVIEW));
            starter.RegisterObjectType("DORVEZO.USERS", typeof(USERS));
            starter.RegisterObjectType("DORVEZO.VACANCY", typeof(VACANCY));
            // The CYRIZO_* types each have their own keys, separate from the similarly named
            // types without the prefix.
            starter.RegisterObjectType("DORVEZO.CYRIZO_LAW", typeof(CYRIZO_LAW));
            starter.RegisterObjectType("DORVEZO.CYRIZO_PRODUCT", typeof(CYRIZO_PRODUCT));
            // CYRIZO_PRODUCT_LOGIN_INFO has its own key, separate from both LOGIN_INFO and
            // CYRIZO_PRODUCT.
            starter.RegisterObjectType("DORVEZO.CYRIZO_PRODUCT_LOGIN_INFO", typeof(CYRIZO_PRODUCT_LOGIN_INFO));
            starter.RegisterObjectType("DORVEZO.CYRIZO_REGION", typeof(CYRIZO_REGION));
            starter.RegisterObjectType("DORVEZO.CYRIZO_REVIEW", typeof(CYRIZO_REVIEW));
            starter.RegisterObjectType("DORVEZO.CYRIZO_SERVER", typeof(CYRIZO_SERVER));
            starter.RegisterObjectType("DORVEZO.CYRIZO_VACANCY", typeof(CYRIZO_VACANCY));
            // From here the list returns to unprefixed names.
            starter.RegisterObjectType("DORVEZO.VOTES", typeof(VOTES));
            starter.RegisterObjectType("DORVEZO.WORK_HOLIDAY", typeof(WORK_HOLIDAY));
            starter.RegisterObjectType("DORVEZO.WORK_HOLIDAY_TRANSFER", typeof(WORK_HOLIDAY_TRANSFER));
            // ISSUE_FIX, KNOWN_ISSUE and KNOWN_ISSUE_FIX are three separate keys, each tied to its
            // own class.
            starter.RegisterObjectType("DORVEZO.ISSUE_FIX", typeof(ISSUE_FIX));
            starter.RegisterObjectType("DORVEZO.KNOWN_ISSUE", typeof(KNOWN_ISSUE));
            starter.RegisterObjectType("DORVEZO.KNOWN_ISSUE_FIX", typeof(KNOWN_ISSUE_FIX));
            // This is the last registration, so a new entry placed after it runs only if every
            // call above completes.
            starter.RegisterObjectType("DORVEZO.DVN_SERVICE", typeof(DVN_SERVICE));
            }
        }
    }
