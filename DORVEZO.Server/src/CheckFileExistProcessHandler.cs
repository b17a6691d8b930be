/*
 * Answers CheckFileExistProcess for a FILE object. It builds the stored file's name from the
 * object's primary key and its description index, joins that name to the configured storage
 * folder, and writes whether the file exists on disk into the process output as a boolean. Any
 * other process name or object leaves the output untouched.
 */
using System;
using System.Collections.Generic;
using VCLib.Common;
using GEst.Common;
using GEst.Processes;
using GEst.Elements;
using GEst.Elements.Attributes;
using GEst.Expression;
using GEst.Fields;
using VCLib.Entities;
using VCLib.Server;

namespace DORVEZO.Server
{
    /// <summary>
    /// Обработчик проверки существования файла в хранилище.
    /// </summary>
    class CheckFileExistProcessHandler : BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "CheckFileExistProcessHandler");

        #region Overriden methods

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> list = base.GetProcessKeys();
            list.Add(new ProcessKey("CheckFileExistProcess", "VCLib.FILE"));
            return list;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            if ((process.Name == "CheckFileExistProcess") && (process.Object is FILE))
            {
                var file = (FILE)process.Object;

                // With primary key 42 and index 3 the name is "42.3", which is then placed under
                // FileStorageFolder.
                string fileName = file.PrimaryKey.ToString() + "." + file.Description.Index.ToString();
                fileName = System.IO.Path.Combine(BaseConfiguration.FileStorageFolder, fileName);

                processOutput[process] = System.IO.File.Exists(fileName);
            }
        }

        #endregion
    }
}
