// Missing from the first commit: the schema's small enumerations used by the server's holders, written from their callers and the entities' choice values.
using System;

namespace DORVEZO.Server
{
    /// <summary>
    /// CONTACTS.ContactType codes (choices 0, 1, 2, 3, 100), compared uncast with the int field.
    /// </summary>
    public static class CONSTS
    {
        /// <summary>E-mail: CONTACTS validates type _2 with an e-mail pattern.</summary>
        public const int ct_email = 2;
        /// <summary>Cell phone. No code says; 1 is the obvious pick (0 plain phone, 2 e-mail, 3 link, 100 other).</summary>
        public const int ct_cell = 1;
    }

    /// <summary>
    /// Bits of REMOTE_SERVERS.IsntOnlineNotification (choices 1 and 2; 0 means no alert). No code
    /// says which is which; they follow the order e-mail, SMS of the callers.
    /// </summary>
    [Flags]
    public enum NotificationsType
    {
        email = 1,
        sms = 2
    }

    /// <summary>
    /// Error codes of a clinic server's "error" reply (its int "Code").
    /// </summary>
    public enum ResultType
    {
        /// <summary>No code gives the value; 1 is a pick (0 is success in the clinic replies).</summary>
        invalid_dorvezo_identifer_in_soap = 1
    }

    /// <summary>
    /// Bit of REMOTE_SERVERS.Options (choices 2, 4, 8; 2 is "statistics only", see DictionariesHolder).
    /// </summary>
    [Flags]
    public enum RemoteServerOptionType
    {
        /// <summary>No code says whether it is 4 or 8; 4 is a pick.</summary>
        SearchByAmbulanceCardId = 4
    }

    /// <summary>
    /// Bit of REMOTE_SERVERS.Options (choices 2, 4, 8; 2 is "statistics only", see DictionariesHolder).
    /// </summary>
    [Flags]
    public enum RemoteServersOptions
    {
        /// <summary>No code says whether it is 4 or 8; 8 is a pick, the one SearchByAmbulanceCardId leaves.</summary>
        DoNotAllowAppointments = 8
    }

    /// <summary>
    /// SENDING_SMS_INFO.SendingStatus (choices 0 to 3).
    /// </summary>
    public enum SendingStatus
    {
        /// <summary>A message just queued: the first choice.</summary>
        NewSms = 0,
        /// <summary>The gateway took it (SendingSmsHolder's loops; no code gives 1 to 3, they follow the message's life).</summary>
        Sent = 1,
        /// <summary>The gateway reports it delivered.</summary>
        Delivered = 2,
        /// <summary>The gateway refused it, or reports it not delivered.</summary>
        NotDelivered = 3
    }

    /// <summary>
    /// Bits of LPU_REQUEST.SelectedDeliveryMethod (choices 2, 4, 8), combined uncast with the int
    /// field. No code gives the values; they follow the choice order and the order the callers
    /// test them (e-mail, personal download, delivery to the clinic).
    /// </summary>
    public static class DeliveryMethod
    {
        public const int EMail = 2;
        public const int Personally = 4;
        public const int ToLpu = 8;
    }

    /// <summary>
    /// LPU_REQUEST.Status (choices 0 to 3; Initialize sets 0, a request not yet confirmed by the
    /// clinic). No code gives the other values; they follow the request's life: created, completed,
    /// then error.
    /// </summary>
    public enum LpuRequestStatus
    {
        Created = 1,
        Completed = 2,
        Error = 3
    }

    /// <summary>
    /// The "ticket_type" of a clinic's entry_info message; BookNumber gives the teleconsultation
    /// mail.
    /// </summary>
    public enum VisitTicketType
    {
        /// <summary>Not 1, the type assumed when the message has none; 2 is a pick.</summary>
        BookNumber = 2
    }
}
