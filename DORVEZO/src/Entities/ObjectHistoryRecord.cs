/*
 * Extends the framework's object history record so that history entries in this schema are created
 * as this subclass and offer two context commands. The KernelGetObject overrides make the
 * framework's factory paths return this type. DefineCommands adds a default command that views a
 * change set and a second one that opens the object's form.
 */
using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Description;

namespace DORVEZO.Entities
    {
    /// <summary>
    /// Запись истории изменений объекта
    /// </summary>
    [Serializable()]
    public class ObjectHistoryRecord : GEst.Entities.ObjectHistoryRecord
        {
        #region Constants
        public const string ViewChangesProcess = "ViewChanges";
        public const string OpenActualFormForHistoryRecordProcess = "OpenActualFormForHistoryRecord";
        #endregion

        #region Public constructors
        public ObjectHistoryRecord()
            {
            }
        #endregion

        #region Protected constructors
        protected ObjectHistoryRecord(string DataName) : base(DataName)
            {
            }


        protected ObjectHistoryRecord(IObjectDescription od, Apartment apartment, object pkValue)
          : base(od, apartment, pkValue)
            {
            }

        protected ObjectHistoryRecord(SerializationInfo info, StreamingContext context)
          : base(info, context)
            {
            }
        #endregion

        #region KernelGetObject methods
        /// <summary>
        /// Inside this class the short name ObjectHistoryRecord means this type, which is why the
        /// base is named in full; both factory overrides therefore build this subclass, not the
        /// base record.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
            {
            return new ObjectHistoryRecord(od, apartment, pkValue);
            }


        protected override BaseObject KernelGetObject()
            {
            return new ObjectHistoryRecord(DataName);
            }
        #endregion
        #region Методы

        /// <summary>
        /// Adds the same two commands whatever bo, context or requestType hold; the process names
        /// the commands start are the local strings below.
        /// </summary>
        public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
            {
            const string ViewChanges = "ShowChangesetDetails";
            const string ShowHistoryRecordForm = "ShowHistoryForm";

            //Определение команды "Просмотр изменений"
            ProcessCommand command = new ProcessCommand("Просмотр изменений", ViewChanges);
            command.RequiresExternalObject = true;
            // Only the first command is marked default; the second leaves Default as constructed.
            command.Default = true;
            collection.AddToAll(command, "DORVEZO.Client", "DORVEZO.Client.Resources.ViewChanges.ico");

            //Определение команды "Открыть форму объекта"

            command = new ProcessCommand("Открыть форму объекта", ShowHistoryRecordForm);
            command.RequiresExternalObject = true;
            collection.AddToAll(command, "GEst.UI", "GEst.UI.DbControls.Icons.Properties.ico");
            }
        #endregion
        }
    }
