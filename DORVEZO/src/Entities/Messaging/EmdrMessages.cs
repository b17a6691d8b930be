/*
 * Defines serializable data carriers for registry search exchanges with public fields and no
 * logic. They are a base request with a signature, a search message with query fields and slots
 * for matches and errors, and the match, paging and error records nested in it. Defaults come from
 * field initializers or the CLR.
 */
using System;
using System.Collections.Generic;

namespace DORVEZO.Entities.Messaging
{
    [Serializable()]
    public class EmdrBaseRequest
    {
        // xmlns="http://sys.minzdrav.gov.ru/EMDRRequest"
        public byte[] RequestSign;  //RequestSign	Вложенный отделённый сервис ЭП с зафиксированным местом для подписи	byte[]								0...1	1
    }



    [Serializable()]
    public class SearchRegistryMessage : EmdrBaseRequest
    {
        public SearchRegistryMessage()
        {
        }

        public string MoFrmoId;
        public string Kind;
        public DateTime CreationDate;
        public string PatientSnils;
        /// <summary>
        /// Starts at 1, so a message built without setting Page asks for the first page.
        /// </summary>
        public int Page = 1;
        public SearchMatches Matches;
        public List<Error> ErrorList;

        public string PatientFIO;
        public string MoName;
        public string DepartmentName;
        public string WorkerFIO;
        public string PostName;
        /// <summary>
        /// CreationDate, StartPeriod and EndPeriod are non-nullable, so when left unset they hold
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime StartPeriod;
        public DateTime EndPeriod;

        public string EmdrID;
        public bool IsSemd = false;
    }

[Serializable()]
    public class SearchMatches
    {
        public List<SearchMatch> SearchMatchesList;
        public MatchesPage MetchesPage;
    }


    [Serializable()]
    public class Error
    {
        // xmlns="http://sys.minzdrav.gov.ru/EMDRResponse"
        public string Code;
        public string Message;
    }



    [Serializable()]
    public class SearchMatch
    {
        // xmlns="http://sys.minzdrav.gov.ru/EMDRResponse"
        public string EmdrID;
        public int Version;
        public DateTime RegistrationDate;
        /// <summary>
        /// Nullable, unlike RegistrationDate, so a match can carry no store-till date at all.
        /// </summary>
        public DateTime? StoreTillDate;
    }
    [Serializable()]
    public class MatchesPage
    {
        // xmlns="http://sys.minzdrav.gov.ru/EMDRRequest"
        public int ItemsPerPage;
        public bool HasNext;
    }

}
