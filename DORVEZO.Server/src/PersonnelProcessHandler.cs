/*
 * Deactivates PERSONNEL records: the handler registers the deactivation process key alongside its
 * base keys, and when that process is prepared it sets the record's active flag to false and adds
 * a save process for it.
 */
using GEst.Common;
using GEst.Processes;
using System;
using System.Collections.Generic;
using VCLib.Common;
using DORVEZO.Entities;

namespace DORVEZO.Server
{
    internal class PersonnelProcessHandler : BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "PersonnelProcessHandler");

        public override List<ProcessKey> GetProcessKeys()
        {
            var keys = base.GetProcessKeys();
            // Appended to the base list so inherited process keys stay registered.
            keys.Add(new ProcessKey("DeactivatePersonnelProcess", null));
            return keys;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            if (process.Name == "DeactivatePersonnelProcess")
            {
                // A null Object passes this cast and is caught below; an Object of any other type
                // throws InvalidCastException here.
                var personnel = (PERSONNEL)process.Object;

                if (personnel == null)
                {
                    process.Abort("Не задан объект PERSONNEL");
                    return;
                }

                // The flag is set before the save is added, so the queued save carries the
                // inactive value.
                personnel.SetAttribute(PERSONNEL.siaIsActive, false);
                process.Add(SaveProcess.Create(personnel));
            }
        }
    }
}
