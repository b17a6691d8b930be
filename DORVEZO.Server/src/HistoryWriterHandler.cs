/*
 * Writes history rows for objects saved by the KERNEL_INSERT, KERNEL_UPDATE and KERNEL_DELETE
 * processes, unless the head process carries a "DisableHistoryWriting" data value. Before a run,
 * PrepareHistoryCommands picks a change type and builds an INSERT ... SELECT command that copies
 * the object's stored columns into its history entity's tables. Both are kept in the process data.
 * After the run, delete and unlink rows are written, along with a TrackingStarted row when no
 * history exists yet for the key; insert and update rows are written after commit. All rows of one
 * head process share one changeset, created on first use and cached on the head process.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using GEst.Common;
using VCLib.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Entities;
using GEst.Parsing;
using VCLib.Entities;

namespace DORVEZO.Server
{
    public class HistoryWriterHandler : BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "HistoryWriterHandler");
        /// <summary>
        /// Data key on the head process that caches the changeset id, so every history row written
        /// under that head process reuses one CHANGESET.
        /// </summary>
        private const string dataChangesetId = "ChangesetId";
        /// <summary>
        /// Data key on each kernel process holding the ENUMS change type chosen before the run; the
        /// later stages read it to decide when to write.
        /// </summary>
        private const string dataChangeType = "ExecuteCommand";
        /// <summary>
        /// Data key on each kernel process holding the prepared history command; it stays unset
        /// when nothing is to be written.
        /// </summary>
        private const string dataHistoryCommand = "PreExecuteCommand";
        /// <summary>
        /// Head-process parameter whose string value is copied into the new changeset's Context.
        /// </summary>
        public const string paramHistoryContext = "HistoryContext";

        /// <summary>
        /// Resolved once in Initialize; history entity lookups and tracked-attribute checks all go
        /// through it, so Initialize must run before any Notify.
        /// </summary>
        private VCLib.Common.ComponentInfo _objectsHistoryManager;

        public override void Initialize(VCLib.Common.ComponentInfo info)
        {
            base.Initialize(info);
            _objectsHistoryManager = info.Provider.GetComponentInfo(GEst.Server.ObjectsHistoryManagerHolder.Key);
        }

        public override List<ProcessKey> GetNotifyKeys()
        {
            // The three kernel processes are added to whatever keys the base handler already
            // listens for.
            List<ProcessKey> list = base.GetNotifyKeys();
            list.Add(new ProcessKey("KERNEL_INSERT", null));
            list.Add(new ProcessKey("KERNEL_UPDATE", null));
            list.Add(new ProcessKey("KERNEL_DELETE", null));
            return list;
        }

        /// <summary>
        /// Fills the four fixed parameters and runs the command on the current server transaction.
        /// The first call under a head process saves a new CHANGESET on that same transaction and
        /// caches its id; later calls reuse it. For example, three deletes under one head process
        /// give three history rows with one changeset id.
        /// </summary>
        private void ExecuteSqlCommand(IDbCommand command, Process process, ENUMS changeType)
        {
            BaseObject ownerObject = (BaseObject)process.Object;
            Process headProcess = process.GetHeadProcess();

            System.Threading.CancellationToken token;
            IDbTransaction transaction = GEst.Server.Processing.ServerProcessor.GetTransaction(out token);
            object changesetId = process.GetHeadProcess().GetDataValue(dataChangesetId);
            int changesetIdValue;
            if (changesetId == null) {
                CHANGESET changeset = (CHANGESET)BaseObject.GetInstance(62);
                // The timestamp is local server time, taken when the first history row of the head
                // process is written.
                changeset.Timestamp.Value = DateTime.Now;
                changeset.User = (BASE_USERS)GEst.Common.Holders.ParametersHolder.CurrentHolder.GetCurrentUser();
                changeset.Context.Value = (string)headProcess.GetParameterValue(paramHistoryContext);

                Process saveChangeset = new Process("Save", changeset, true);
                // The changeset save is given the current transaction, so it runs on the same
                // transaction as the history inserts that refer to it.
                saveChangeset.SetDataValue("sqlTransaction", transaction);
                saveChangeset.Run();

                changesetIdValue = changeset.ID.Value;
                // Cached on the head process, not on this kernel process, so sibling kernel
                // processes find it.
                headProcess.SetDataValue(dataChangesetId, changesetIdValue);
            }
            else
                changesetIdValue = (int)changesetId;

            // The parameters were created by name in PrepareHistoryWritingCommand; they are looked
            // up here by the provider prefix plus that name.
            string prefix = Parser.Current.GetParameterPrefix();
            ((IDbDataParameter)command.Parameters[prefix + "ChangeType"]).Value = changeType.EnumID.Value;
            ((IDbDataParameter)command.Parameters[prefix + "Changeset"]).Value = changesetIdValue;
            ((IDbDataParameter)command.Parameters[prefix + "ID"]).Value = ownerObject.PrimaryKey;
            
            // Each call draws a fresh identifier for the history primary key, so running the same
            // command twice (TrackingStarted, then the change) gives two distinct history ids.
            IObjectDescription historyEntity = _objectsHistoryManager.Get<GEst.Server.ObjectsHistoryManagerHolder>()
                                               .GetHistoryEntity(ownerObject.Description.Index);
            ((IDbDataParameter)command.Parameters[prefix + "HistoryID"]).Value = GEst.Common.IdentifierManager
                                                                            .GetId(historyEntity.Name, "PrimaryKey");
            // The command was built without a connection, so it is bound to the transaction's
            // connection on every execution.
            command.Connection = transaction.Connection;
            command.Transaction = transaction;
            if (GEst.Server.Configuration.TraceSqlCommands)
                Parser.TraceCommand(command);
            // The cancellation token obtained with the transaction is passed on.
            GEst.LogFile.SqlLogFile.ExecuteAndLog(command, SqlCommandType.SaveChanges, token);
        }


        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            // Any non-null value under that key on the head process turns off all three stages.
            if (process.GetHeadProcess().GetDataValue("DisableHistoryWriting") == null)
            {
                switch (stage)
                {
                    case NotifyStage.BeforeRun:
                        {
                            PrepareHistoryCommands(process);
                            break;
                        }
                    case NotifyStage.AfterRun:
                        {
                            // Null when no history entity exists, or when an update edited no
                            // tracked field; nothing is written then.
                            IDbCommand histCommand = (IDbCommand)process.GetDataValue(dataHistoryCommand);
                            if (histCommand != null)
                            {
                                // For updates and deletes, a Top 1 query on the history entity
                                // checks whether any history row exists for this primary key.
                                if (process.Name == "KERNEL_UPDATE" || process.Name == "KERNEL_DELETE")
                                {
                                    BaseObject ownerObject = (BaseObject)process.Object;
                                    IObjectDescription historyEntity = _objectsHistoryManager
                                                    .Get<GEst.Server.ObjectsHistoryManagerHolder>()
                                                    .GetHistoryEntity(ownerObject.Description.Index);

                                    QueryValue q = new QueryValue
                                    {
                                        Value = new StepString(ownerObject.Description.PrimaryKey.Name),
                                        Top = 1,
                                        EntityName = historyEntity.Name,
                                        Condition = new Criterion(
                                            new StepString(ownerObject.Description.PrimaryKey.Name)
                                            , new ConstOperand(ownerObject.PrimaryKey)
                                        )
                                    };
                                    object result = q.Run();
                                    
                                    // With no earlier history row, a TrackingStarted row is
                                    // written first, using the same command.
                                    if (((List<object[]>)result).Count == 0)
                                        ExecuteSqlCommand(histCommand, process, BaseEnumHolder.ChangeType.TrackingStarted);
                                }
                                ENUMS ownerObjectChangeType = (ENUMS)process.GetDataValue(dataChangeType);
                                // Deleted and Unlinked rows are written here, inside the run, not
                                // after commit.
                                if (ownerObjectChangeType.EqualsTo(BaseEnumHolder.ChangeType.Unlinked) || ownerObjectChangeType.EqualsTo(BaseEnumHolder.ChangeType.Deleted))
                                {
                                    ExecuteSqlCommand(histCommand, process, ownerObjectChangeType);
                                    // Once the change type is Updated, the AfterCommit branch
                                    // matches it and runs the command again for this process.
                                    if (ownerObjectChangeType.EqualsTo(BaseEnumHolder.ChangeType.Unlinked)) //change type to updated to prevent storing another history record
                                        process.SetDataValue(dataChangeType, BaseEnumHolder.ChangeType.Updated);
                                }
                            }
                            break;
                        }
                    case NotifyStage.AfterCommit:
                        {
                            var command = (IDbCommand)process.GetDataValue(dataHistoryCommand);
                            if (command != null)
                            {
                                var ownerObjectChangeType = (ENUMS)process.GetDataValue(dataChangeType);
                                // Only Inserted and Updated rows are written after commit; Deleted
                                // rows were already written in AfterRun.
                                if (ownerObjectChangeType.EqualsTo(BaseEnumHolder.ChangeType.Inserted)
                                 || ownerObjectChangeType.EqualsTo(BaseEnumHolder.ChangeType.Updated))
                                {
                                    ExecuteSqlCommand(command, process, ownerObjectChangeType);
                                }
                            }
                            break;
                        }
                }
            }
        }
        
        /// <summary>
        /// Sets the change type for the process and builds the history command when one is needed.
        /// Delete and insert always get a command if the entity has a history entity. An update
        /// defaults to Updated but gets a command only when some edited field is mapped to the
        /// database, stored and tracked.
        /// </summary>
        private void PrepareHistoryCommands(Process process)
        {
            BaseObject ownerObject = (BaseObject)process.Object;
            IObjectDescription historyEntity = _objectsHistoryManager
                    .Get<GEst.Server.ObjectsHistoryManagerHolder>().GetHistoryEntity(ownerObject.Description.Index);
            if (historyEntity != null)
            {
                IDbCommand command = null;
                switch (process.Name)
                {
                    case "KERNEL_DELETE":
                        command = PrepareHistoryWritingCommand(ownerObject.Description, historyEntity);
                        process.SetDataValue(dataChangeType, BaseEnumHolder.ChangeType.Deleted);
                        break;
                    case "KERNEL_INSERT":
                        command = PrepareHistoryWritingCommand(ownerObject.Description, historyEntity);
                        process.SetDataValue(dataChangeType, BaseEnumHolder.ChangeType.Inserted);
                        break;
                    case "KERNEL_UPDATE":
                        process.SetDataValue(dataChangeType, BaseEnumHolder.ChangeType.Updated);
                        foreach (IObjectField field in ownerObject.Fields)
                        {
                            var attributeDescription = field.Description;
                            // All four conditions must hold; an edited field that is not tracked
                            // leaves the command unbuilt.
                            if (attributeDescription.IsMappedToDB && attributeDescription.MappingInfo.IsStored
                                && field.WasEdited && _objectsHistoryManager
                                    .Get<GEst.Server.ObjectsHistoryManagerHolder>()
                                    .IsAttributeTracked(ownerObject.Description.Index, attributeDescription.Name))
                            {
                                // The command is built once, on the first qualifying field; later
                                // fields reuse it.
                                if (command == null)
                                    command = PrepareHistoryWritingCommand(ownerObject.Description, historyEntity);
                                // Only reference attributes have a related description; for other
                                // attributes this is null.
                                var referenceDescription = attributeDescription as IReferenceAttributeDescription;
                                // An edited parent attribute on an existing object turns the
                                // change into Unlinked when the related entity also keeps history.
                                if (attributeDescription.IsParent && !ownerObject.IsNew && _objectsHistoryManager
                                                    .Get<GEst.Server.ObjectsHistoryManagerHolder>()
                                                    .GetHistoryEntity(referenceDescription.RelatedObjectDescription.Index) != null)
                                {
                                    process.SetDataValue(dataChangeType, BaseEnumHolder.ChangeType.Unlinked);
                                    // This break leaves the foreach, so later fields are not
                                    // examined; the break after the loop then leaves the switch.
                                    break;
                                }
                            }
                        }
                        break;
                }
                // The change type is set even when no command is stored; the later stages check
                // for the command first.
                if (command != null)
                    process.SetDataValue(dataHistoryCommand, command);
            }
        }

        private IDbCommand PrepareHistoryWritingCommand(IObjectDescription entity, IObjectDescription historyEntity)
        {
            IDbCommand result = Parser.Current.GetCommand();
            var changesetParameter = Parser.Current.CreateParameter("Changeset", null);
            changesetParameter.DbType = DbType.Int32;
            result.Parameters.Add(changesetParameter);
            var changeTypeParameter = Parser.Current.CreateParameter("ChangeType", null);
            changeTypeParameter.DbType = DbType.Int32;
            result.Parameters.Add(changeTypeParameter);
            var historyIdParameter = Parser.Current.CreateParameter("HistoryID", null);
            historyIdParameter.DbType = DbType.Int32;
            result.Parameters.Add(historyIdParameter);

            var idParameter = Parser.Current.CreateParameter("ID", null);
            // The ID parameter takes the entity's primary key type, while the three history
            // parameters are Int32.
            idParameter.DbType = entity.PrimaryKey.MappingInfo.Type;
            result.Parameters.Add(idParameter);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < historyEntity.MappingInfo.Tables.Length; i++)
            {
                sb.Append("INSERT INTO ");
                sb.Append(historyEntity.MappingInfo.Tables[i].Name).Append(" (");
                sb.Append(historyEntity.PrimaryKey.MappingInfo.WrappedName).Append(", ");
                sb.Append(historyEntity.Attributes["Changeset"].MappingInfo.WrappedName).Append(", ");
                sb.Append(historyEntity.Attributes["ChangeType"].MappingInfo.WrappedName).Append(", ");

                StringBuilder values = new StringBuilder(" SELECT ");
                values.Append(historyIdParameter.ParameterName).Append(", ");
                values.Append(changesetParameter.ParameterName).Append(", ");
                values.Append(changeTypeParameter.ParameterName).Append(", ");
                // Only attributes that exist on the source entity, are not calculated, and are
                // mapped and stored get copied; the name lookup is unchecked and yields null when
                // the entity lacks the attribute.
                foreach (var attributeDescription in historyEntity.Attributes.Values)
                {
                    var description = entity.Attributes.UncheckedGetValue(attributeDescription.Name);
                    if (description != null && !description.IsCalculating
                        && description.IsMappedToDB && description.MappingInfo.IsStored)
                    {
                        sb.Append(attributeDescription.MappingInfo.WrappedName).Append(", ");
                        values.Append(description.MappingInfo.WrappedName).Append(", ");
                    }
                }
                // The type_ column and its parameter are added only for the first table, and only
                // for a hierarchical or derived history entity; its value is the history entity's
                // Index.
                if (i == 0)
                {
                    if (historyEntity.IsHierarchical || historyEntity.BaseDescription != null)
                    {
                        var typeParameter = Parser.Current.CreateParameter("type", historyEntity.Index);
                        sb.Append("type_, ");
                        values.Append(typeParameter.ParameterName).Append(", ");
                        result.Parameters.Add(typeParameter);
                    }
                }
                // Drops the trailing ", " left by the column loop. The three fixed columns always
                // come first, so there is always one to drop: "(pk, cs, ct, " becomes "(pk, cs,
                // ct)".
                sb.Remove(sb.Length - 2, 2).Append(")");
                sb.Append(values);
                // Trims the same trailing ", " from the SELECT list before the FROM clause is
                // added.
                sb.Remove(sb.Length - 2, 2).Append(" FROM ").Append(entity.MappingInfo.Tables[i].Name);
                sb.Append(" WHERE ").Append(entity.PrimaryKey.MappingInfo.WrappedName).Append(" = ")
                  .Append(idParameter.ParameterName);
                sb.Append(Environment.NewLine);
            }
            result.CommandText = sb.ToString();
            return result;
        }

    }
}
