/*
 * Handles the "UpdateAttachmentsProcess" process, which is registered for CARD_FILE objects. It
 * passes the card file's id to the stored procedure sp_UpdateCardFileRemoteServer and then asks
 * the current UpdateCardFileRemoteServerLinksHolder to start its server link updates, in that
 * order.
 */
using System;
using System.Collections;
using System.Web;
using System.Collections.Generic;

using VCLib.Common;
using DORVEZO.Entities;
using VCLib.SDProcessing;
using VCLib.Crypto;
using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using GEst.Description.Realization;
using ICSharpCode.SharpZipLib.Zip;

namespace DORVEZO.Server
{
    internal class UpdateAttachmentsProcessHandler : BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "UpdateAttachmentsProcessHandler");

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> result = base.GetProcessKeys();

            // The second argument ties the key to DORVEZO.CARD_FILE objects, and Prepare casts
            // process.Object to that type.
            result.Add(new ProcessKey("UpdateAttachmentsProcess", "DORVEZO.CARD_FILE"));

            return result;
        }



        public override void Prepare(VCLib.Common.Process process, VCLib.Common.ProcessOutput processOutput)
        {
            if (process.Name != "UpdateAttachmentsProcess")
                return;
            // The process key binds this process to DORVEZO.CARD_FILE, but a null object is still
            // rejected with an abort message.
            CARD_FILE cardFile = (CARD_FILE)process.Object;

            if (cardFile == null)
            {
                process.Abort("Не задан объект CARD_FILE");
                return;
            }

            Hashtable parameters = new Hashtable();
            // The parameter name must match what the stored procedure declares.
            parameters["@cardfileid"] = cardFile.CardFileID.Value;

            ExecStoredProcedureProcess.Run("sp_UpdateCardFileRemoteServer", parameters);

            // Runs only after the procedure returns; if the procedure throws, the updates are not
            // started.
            UpdateCardFileRemoteServerLinksHolder.CurrentHolder.StartServerLinkUpdates();
        }
    }
}
