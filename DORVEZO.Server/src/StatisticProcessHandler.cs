/*
 * Builds one STATISTIC snapshot when the "Statistic" process is prepared, stamped with the current
 * UTC time. It runs a series of count queries over card files and logins. It then builds two XML
 * blocks: per-region link counts split into duplicate and single links, and request counters per
 * site domain grouped by request type name. The filled entity goes into the process output, and a
 * save process for it is queued on the same process.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

using VCLib.Common;
using DORVEZO.Entities;
using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using GEst.Description.Realization;
using VCLib.SDProcessing;


namespace DORVEZO.Server
{
    class StatisticProcessHandler: BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "StatisticProcessHandler");


        /// <summary>
        /// Keeps every key the base handler reports and adds "Statistic", so Prepare can be reached
        /// with that name.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> result = base.GetProcessKeys();

            result.Add(new ProcessKey("Statistic"));

            return result;
        }



        /// <summary>
        /// Any other process name falls through with no effect and no output.
        /// </summary>
        public override void Prepare(VCLib.Common.Process process, VCLib.Common.ProcessOutput processOutput)
        {
            if (process.Name == "Statistic")
                GetStatistic(process, processOutput);
        }

        private void GetStatistic(VCLib.Common.Process process, VCLib.Common.ProcessOutput processOutput)
        {
            STATISTIC stat = (STATISTIC)BaseObject.GetInstance("DORVEZO.STATISTIC", true);

            stat.DT.Value = DateTime.UtcNow;

            #region Подсчет общего количества карт

            QueryValue query = new QueryValue();

            Criteria criteria = new Criteria();

            // Counts CARD_FILE rows whose linked LOGIN_INFO has status 1.
            criteria.Add(new Criterion(new Path(CARD_FILE.sipLoginInfo, LOGIN_INFO.sichStatus), new ConstOperand(1)));

            query.Condition = criteria;
            query.EntityName = "DORVEZO.CARD_FILE";

            query.Value = new Count();

            QueryValueResult cardFilesCount = query.Run();

            // The count arrives boxed as Int32 in row 0, column 0, so it is unboxed as Int32
            // before being turned into text.
            Int32 card_files_count = (Int32)cardFilesCount[0, 0];

            stat.CardFiles.Value = card_files_count.ToString();

            #endregion

            #region Общее количество доступных логинов

            query = new QueryValue();

            criteria = new Criteria();

            criteria.Add(new Criterion(new Path(LOGIN_INFO.sichStatus), new ConstOperand(1)));

            query.Condition = criteria;
            query.EntityName = "DORVEZO.LOGIN_INFO";

            query.Value = new Count();

            QueryValueResult loginInfoCount = query.Run();
            // The boxed count must be unboxed as Int32 first and then widened, because unboxing a
            // boxed Int32 straight to Int64 throws InvalidCastException.
            stat.ActiveLogins.Value = (Int64)(Int32)loginInfoCount[0, 0];

            #endregion

            #region Общее количество удаленных логинов

            query = new QueryValue();

            criteria = new Criteria();

            // Same count as above, but for status 2.
            criteria.Add(new Criterion(new Path(LOGIN_INFO.sichStatus), new ConstOperand(2)));

            query.Condition = criteria;
            query.EntityName = "DORVEZO.LOGIN_INFO";

            query.Value = new Count();

            QueryValueResult deletedLoginInfoCount = query.Run();
            stat.DeletedLogins.Value = (Int64)(Int32)deletedLoginInfoCount[0, 0];

            #endregion

            #region Подсчет: сколько сайтовых и островных прикреплений есть

            // Correlated subquery evaluated once per outer SITE_REGION row; OwnerQueryLevel = 1 in
            // its criteria points at that outer row.
            QueryValue qv = new QueryValue();
            qv.Value = new Count();
            qv.EntityName = "DORVEZO.CARD_FILE_REMOTE_SERVER";

            // Inside this EXISTS, OwnerQueryLevel = 1 points at the qv row, so it matches another
            // link that has the same non-null patient.
            CriterionExists crExists = new CriterionExists();
            crExists.EntityName = "DORVEZO.CARD_FILE_REMOTE_SERVER";

            criteria = new Criteria();
            criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.siaPatientId), new Path(CARD_FILE_REMOTE_SERVER.siaPatientId) { OwnerQueryLevel = 1 }));
            criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.siaPatientId), new ConstOperand(null), true));
            // NOTEQ excludes the outer row itself, so EXISTS keeps links whose patient has another
            // link.
            criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.siaCardFileRemoteServerID), new Path(CARD_FILE_REMOTE_SERVER.siaCardFileRemoteServerID) { OwnerQueryLevel = 1 }, CriterionOperator.NOTEQ)); // не та же связь

            crExists.Condition = criteria;

            criteria = new Criteria();
            // Keeps only links whose remote server's city lies in the region whose KLADR reference
            // matches the outer SITE_REGION row.
            criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.sipRemoteServers, REMOTE_SERVERS.sipCity, CITY.sipRegion), new Path(SITE_REGION.sipRegionKLADR) { OwnerQueryLevel = 1 }));
            // Links with no patient are left out of both counts, so they never reach the totals
            // below.
            criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.siaPatientId), new ConstOperand(null), true));
            criteria.Add(crExists);

            qv.Condition = criteria;

            // сколько прикреплений с сайтами

            QueryValue q = new QueryValue();
            q.Value = new Count();
            q.EntityName = "DORVEZO.CARD_FILE_REMOTE_SERVER";

            // Same shape as qv, but the EXISTS is negated, so q counts links whose patient has no
            // other link; qv and q together cover every link in the region that has a patient.
            crExists = new CriterionExists();
            crExists.Not = true;
            crExists.EntityName = "DORVEZO.CARD_FILE_REMOTE_SERVER";

            criteria = new Criteria();
            criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.siaPatientId), new Path(CARD_FILE_REMOTE_SERVER.siaPatientId) { OwnerQueryLevel = 1 }));
            criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.siaPatientId), new ConstOperand(null), true));
            criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.siaCardFileRemoteServerID), new Path(CARD_FILE_REMOTE_SERVER.siaCardFileRemoteServerID) { OwnerQueryLevel = 1 }, CriterionOperator.NOTEQ)); // не та же связь

            crExists.Condition = criteria;

            criteria = new Criteria();
            criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.sipRemoteServers, REMOTE_SERVERS.sipCity, CITY.sipRegion), new Path(SITE_REGION.sipRegionKLADR) { OwnerQueryLevel = 1 }));
            criteria.Add(new Criterion(new Path(CARD_FILE_REMOTE_SERVER.siaPatientId), new ConstOperand(null), true));
            criteria.Add(crExists);

            q.Condition = criteria;

            // просуммируем 

            query = new QueryValue();
            query.EntityName = "DORVEZO.SITE_REGION";

            // Result columns are 0 name, 1 id, 2 the qv duplicate count, and 3 the q single-link
            // count; rows are ordered by region name.
            query.Value = new LexemList(SITE_REGION.siaName, SITE_REGION.siaSiteRegionID, qv, q);

            query.AddLexemToOrderBy(SITE_REGION.siaName);

            QueryValueResult port = query.Run();

            DataObject po = DataObject.GetNewInstance("prikrs");

            DataObjectList l = po.SetList("regions");

            for (int i = 0; i < port.Count; i++)
            {
                int c2 = (Int32)port[i, 2];
                int c3 = (Int32)port[i, 3];

                // Regions with no links are left out; for example, c2 = 3 and c3 = 5 give prikrs =
                // 8 and dubls = 3.
                if ((c2 + c3) != 0)
                {
                    DataObject o1 = l.Add("region");
                    o1.SetString("name", (string)port[i, 0]);
                    o1.SetInt("prikrs", (c3 + c2)); // количество прикреплений в регионе    
                    o1.SetInt("dubls", c2); // количество дублей в регионе
                }
            }

            stat.Privyazki.Value = po.Xml;

            #endregion

            #region Информация по запросам

            // Reads the RequestType choice list and inverts it into display name → numeric key; if
            // two keys share a display name, the later one overwrites the earlier.
            ChoiceAttributeDescription atd = (ChoiceAttributeDescription)BaseObject.GetObjectDescription("DORVEZO.HTTP_REQUEST").Attributes["RequestType"];

            Dictionary<string, int> reqNames = new Dictionary<string, int>();

            var pd = atd.Pairs;

            while (pd.MoveNext())
                reqNames[pd.Current.Value] = pd.Current.Key;


            // отсортируем по описанию
            List<KeyValuePair<string, int>> sorted = reqNames.ToList().OrderBy(m => m.Key).ToList();

            var s = atd.Count;

            // item, key, value
            DataObject dope = DataObject.GetNewInstance("all_requests");
            DataObjectList dl = dope.SetList("request_types");


            // The type list is written in name order, the same order as the semicolon-separated
            // columns built further down.
            foreach (var item in sorted)
            {
                DataObject iope = dl.Add("type");
                iope.SetString("name", item.Key);
                iope.SetInt("num", item.Value);
            }

            // дополнительно - не все сайты могут идти в запросе - восстановим
            DataObjectList dl2 = dope.SetList("requests");

            Query mQuery = new Query("DORVEZO.SITE_REGION");
            mQuery.ReturnAttributes.Add(SITE_REGION.siaName);
            QueryResult q1 = mQuery.Run();

            QueryValue qv1 = new QueryValue();

            qv1.EntityName = "DORVEZO.CURRENT_HTTP_REQUEST_STAT";
            // Columns are 0 request type id, 1 H1, 2 H12, 3 Total, and 4 the domain name of the
            // site's group.
            qv1.Value = new LexemList(
                new Path((Step)CURRENT_HTTP_REQUEST_STAT.siaRequestType),
                new Path((Step)CURRENT_HTTP_REQUEST_STAT.siaH1),
                new Path((Step)CURRENT_HTTP_REQUEST_STAT.siaH12),
                new Path((Step)CURRENT_HTTP_REQUEST_STAT.siaTotal),
                new Path(CURRENT_HTTP_REQUEST_STAT.sipSite, SITE.sipSiteGroup, SITE_GROUP.siaDomainName));
            qv1.OrderBy = new LexemList(new Path((Step)CURRENT_HTTP_REQUEST_STAT.sipSite), new Path((Step)CURRENT_HTTP_REQUEST_STAT.siaRequestType));

            QueryValueResult reqs = qv1.Run();

            // агрегация
            SortedList<string, SortedList<string, int[]>> pairGroups = new SortedList<string, SortedList<string, int[]>>();

            for (int i = 0; i < reqs.Count; i++)
            {
                // Rows whose site has no group domain are dropped, and rows are grouped by domain
                // string, so sites sharing a domain are merged.
                if (reqs[i, 4] != null)
                {
                    if (!pairGroups.ContainsKey((string)reqs[i, 4]))
                    {
                        pairGroups.Add((string)reqs[i, 4], new SortedList<string, int[]>());
                    }

                    SortedList<string, int[]> reqGroup = pairGroups[(string)reqs[i, 4]];

                    Int32 typeId = (Int32)reqs[i, 0];

                    // A type id missing from the choice list yields no match, and its row is
                    // skipped.
                    IEnumerable<KeyValuePair<string, int>> rs = sorted.Where(v => v.Value == typeId); // название запроса

                    if (rs.Count() > 0)
                    {
                        string reqName = rs.First().Key;

                        if (!reqGroup.ContainsKey(reqName))
                        {
                            // The first row for a name creates its three counters; later rows for
                            // that name add to them.
                            reqGroup[reqName] = new int[3];
                            reqGroup[reqName][0] = (Int32)reqs[i, 1];
                            reqGroup[reqName][1] = (Int32)reqs[i, 2];
                            reqGroup[reqName][2] = (Int32)reqs[i, 3];
                        }
                        else
                        { // такой ключ м.б. со статусом 1 и статусом 2
                            reqGroup[reqName][0] += (Int32)reqs[i, 1];
                            reqGroup[reqName][1] += (Int32)reqs[i, 2];
                            reqGroup[reqName][2] += (Int32)reqs[i, 3];
                        }
                    }
                }
            }

            // запишем пустые записи там, где их нет
            int[] zero = new int[3] { 0, 0, 0 };

            // Pads every domain with every type name so the strings built below have the same
            // length and order; both the SortedList and OrderBy use the default string comparer,
            // so column positions line up with the type list.
            foreach (var item in sorted)
            {
                foreach (var group in pairGroups)
                {
                    if (!group.Value.ContainsKey(item.Key))
                        group.Value.Add(item.Key, zero);
                }
            }

            foreach (string s1 in pairGroups.Keys)
            {
                // Each element is named by the domain string itself.
                DataObject uope = dl2.Add(s1);

                var v = pairGroups[s1];

                StringBuilder dhour = new StringBuilder(); // текущий час
                StringBuilder dhour12 = new StringBuilder(); // час 12 часов назад
                StringBuilder dall = new StringBuilder(); // все время

                // Each value gets a trailing semicolon; for example, types "A" (hour 4) and "B"
                // (missing, padded to zero) give last_hour "4;0;".
                foreach (var item in v)
                {
                    dhour.Append(item.Value[0]);
                    dhour.Append(";");
                    dhour12.Append(item.Value[1]);
                    dhour12.Append(";");
                    dall.Append(item.Value[2]);
                    dall.Append(";");
                }

                uope.SetString("last_hour", dhour.ToString());
                uope.SetString("last_12hour", dhour12.ToString());
                uope.SetString("all_time", dall.ToString());
            }


            stat.Requests.Value = dope.Xml;

            #endregion

            // Exposes the entity under "Statistic"; saving is not done here but added as a
            // separate process.
            processOutput["Statistic"] = stat;

            process.Add(SaveProcess.Create(stat));
        }
    }

    public class Stat
    {
        public int Prikrepleniy; // прикреплен ли пациент
        public int HaveDuplicates; // есть ли дубли


        public Stat()
        {

        }
    }
}
