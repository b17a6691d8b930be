/*
 * Scrapes head-doctor names from pages of a configured web site and writes them to the console. It
 * first runs a query over REMOTE_LPU for the head doctor's name attributes, then fetches a start
 * page and collects rel values from lines marked btn_big. Each of those pages is fetched in turn
 * to gather a deduplicated set of rel links, and finally each link's /doctor page is requested and
 * the first link text inside the block mentioning the head doctor is printed. Prepare routes the
 * single process name here, and the process is marked done once all pages are read.
 */
using System;
using System.Collections.Generic;
using System.IO;

using RaldaVia.Common;
using RaldaVia.CoreWCF.Configuration;
using RaldaVia.Server;

using DORVEZO.Entities;

using GEst.Common;
using GEst.Expression;

using LCNS.Entities;

namespace DORVEZO.Server
{
    /// <summary>
    /// Обработчик процесса ImportSiteDataFromWWWProcess
    /// </summary>
    class ImportSiteDataFromWWWHandler : BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "ImportSiteDataFromWWWHandler");

        /// <summary>
        /// Входы процессов
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            // Base keys plus the one process name that Prepare handles.
            List<ProcessKey> schema = base.GetProcessKeys();
            schema.Add(new ProcessKey("ImportSiteDataFromWWWProcess"));

            return schema;
        }

        /// <summary>
        /// Запустить процесс с именем key, добавить в указанный
        /// отложенный набор выполнения процессов и результатов их
        /// выполнения
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // Any other process name throws NotImplementedException carrying that name.
            switch (process.Name)
            {
                case "ImportSiteDataFromWWWProcess":
                    ImportFromZdravTatarRu(process, processOutput);
                    break;

                default:
                    throw new NotImplementedException(process.Name);
            }
        }

        private void ImportFromZdravTatarRu(Process process, ProcessOutput processOutput)
        {
            var criteria = new Criteria();
            criteria.Add(new Criterion(REMOTE_LPU.sipHeadDoctor, new ConstOperand((ConstOperand)null), true));
            // The query selects REMOTE_LPU rows by a criterion on the head-doctor reference and
            // returns, through that reference, the doctor's last, first and father names.
            var query = new GEst.Expression.Query(REMOTE_LPU._Entity, criteria);
            query.ReturnAttributes.Add(new GEst.Expression.Path(REMOTE_LPU.sipHeadDoctor, PERSONNEL.siaLastName));
            query.ReturnAttributes.Add(new GEst.Expression.Path(REMOTE_LPU.sipHeadDoctor, PERSONNEL.siaFirstName));
            query.ReturnAttributes.Add(new GEst.Expression.Path(REMOTE_LPU.sipHeadDoctor, PERSONNEL.siaFatherName));
            var findHeadDotors = query.Run();
            // The site's address (https://zdrav.tatar.ru) comes from the SiteDataUrl setting.
            string site = System.Configuration.ConfigurationManager.AppSettings["SiteDataUrl"].TrimEnd('/');
            string url = site + @"/select/7066:443";

            // These ServicePointManager settings are process-wide: every later request through it
            // in this process uses only TLS 1.2 and sends Expect: 100-continue.
            System.Net.ServicePointManager.Expect100Continue = true;
            System.Net.ServicePointManager.SecurityProtocol =
                System.Net.SecurityProtocolType.Tls12;

            System.Net.WebRequest request1 = System.Net.WebRequest.Create(url);
            // Requests bypass any proxy and send the default credentials of the running process.
            request1.Proxy = null;
            request1.Credentials = System.Net.CredentialCache.DefaultCredentials;
            System.Net.HttpWebResponse response1 = (System.Net.HttpWebResponse)request1.GetResponse();

            Stream receiveStream1 = response1.GetResponseStream();
            StreamReader sr1 = new StreamReader(receiveStream1);

            string rows1 = "";

            List<string> listSubLink = new List<string>();
            // The group is greedy and runs to the last quote on the line, so rel="/a"> gives /a.
            string regexpatternLnk = "rel=\"(.+)\"";

            System.Text.RegularExpressions.MatchCollection tmp1 = null;

            while (rows1 != null)
            {
                rows1 = sr1.ReadLine();
                if (rows1 != null)
                {
                    // Only lines containing the "btn_big" class marker are searched, and every rel
                    // value on such a line is collected, duplicates included.
                    if (rows1.Contains("\"btn_big\""))
                    {
                        tmp1 = System.Text.RegularExpressions.Regex.Matches(rows1, regexpatternLnk);
                        if (tmp1 != null)
                        {
                            foreach (System.Text.RegularExpressions.Match ma in tmp1)
                            {
                                listSubLink.Add(ma.Groups[1].Value);
                            }
                        }
                    }
                }
            }

            receiveStream1.Dispose();
            sr1.Dispose();

            // The set keeps each link once even when several pages list it, so every /doctor page
            // below is requested only once.
            HashSet<string> setLink = new HashSet<string>();
            string regexpattern = "href=\"#\" rel=\"(.+)\"";

            foreach (string sub in listSubLink)
            {
                rows1 = "";
                // Each sub-link is appended directly to the base address, followed by the literal
                // ":443".
                request1 = System.Net.WebRequest.Create(site + sub + @":443");
                request1.Proxy = null;
                request1.Credentials = System.Net.CredentialCache.DefaultCredentials;
                response1 = (System.Net.HttpWebResponse)request1.GetResponse();
                receiveStream1 = response1.GetResponseStream();
                sr1 = new StreamReader(receiveStream1);

                while (rows1 != null)
                {
                    rows1 = sr1.ReadLine();
                    if (rows1 != null)
                    {
                        // Only lines with href="#" that do not contain the word "object" are
                        // searched.
                        if (rows1.Contains("href=\"#\"") && !rows1.Contains("object"))
                        {
                            tmp1 = System.Text.RegularExpressions.Regex.Matches(rows1, regexpattern);
                            if (tmp1 != null)
                            {
                                foreach (System.Text.RegularExpressions.Match ma in tmp1)
                                {
                                    string strTmp = ma.Groups[1].Value;
                                    if (!setLink.Contains(strTmp))
                                    {
                                        setLink.Add(strTmp);
                                    }
                                }
                            }
                        }
                    }
                }
                receiveStream1.Dispose();
                sr1.Dispose();
            }

            foreach (string linkStr in setLink)
            {
                rows1 = "";
                // Each collected link is requested with "/doctor" appended to it.
                string tmpUrl = site + linkStr + @"/doctor";
                request1 = System.Net.WebRequest.Create(tmpUrl);
                request1.Proxy = null;
                request1.Credentials = System.Net.CredentialCache.DefaultCredentials;
                Console.WriteLine(tmpUrl);
                // GetResponse throws on connection errors and non-success HTTP statuses; such a
                // link is skipped and the loop moves on.
                try
                {
                    response1 = (System.Net.HttpWebResponse)request1.GetResponse();
                }
                catch
                {
                    continue;
                }

                receiveStream1 = response1.GetResponseStream();
                sr1 = new StreamReader(receiveStream1);

                string rowsAll = sr1.ReadToEnd();

                // Content is the text after an as_td div opening and its following non-word
                // characters, up to the first </div>; Singleline lets it span lines.
                string regexpatternContent = @"(<div class=""as_td"">\W+)(?<Content>.+?)(<\/div>)";
                string regexpatternFio = @"(href=.+?>)(?<Content>.+?)(<)";
                tmp1 = System.Text.RegularExpressions.Regex.Matches(rowsAll, regexpatternContent, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
                if (tmp1 != null)
                {
                    foreach (System.Text.RegularExpressions.Match ma in tmp1)
                    {
                        string contentTmp = ma.Groups["Content"].Value;
                        // Only the first block containing the head-doctor title is used; break
                        // leaves the loop for this page.
                        if (contentTmp.Contains(@"Главный врач"))
                        {
                            System.Text.RegularExpressions.MatchCollection tmp2 = System.Text.RegularExpressions.Regex.Matches(contentTmp, regexpatternFio, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
                            if (tmp2.Count > 0)
                            {
                                // The first link text in that block is printed, e.g. <a
                                // href="/d">X</a> gives X.
                                Console.WriteLine(tmp2[0].Groups["Content"].Value);
                            }
                            break;
                        }
                    }
                }

                receiveStream1.Dispose();
                sr1.Dispose();
            }

            var tml = process.GetParameterValue(@"TempFilePath");
            // Marks the process completed once every page has been read or skipped.
            processOutput[process] = true;
        }
    }
}
