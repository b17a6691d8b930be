/*
 * Turns BaseObjects into kernel insert or update processes and runs them, keeping per-entity
 * SaveResult counters that end up in an ImportCollector. AddObject chooses the process by IsNew
 * and files it under the object's entity index; subclasses decide when processes run. SaveControl
 * queues them and runs each one on Flush, counting successes and errors. TransactionSaveControl
 * adds every process to one transaction process, counts at enqueue time, groups counters per
 * collector on Flush and runs the whole transaction in Complete. At most one instance exists per
 * thread, exposed through Current.
 */
using System;
using System.Collections.Generic;
using VCLib.Common;
using GEst.Common;
using System.IO;

namespace DORVEZO.Common
{
    /// <summary>
    /// Контроль сохранения создает процессы, когда нужно внести изменения в итоговую БД. 
    /// Далее, по вызову Flush, он сохраняет эти процессы.
    /// </summary>
    public abstract class BaseSaveControl
    {
        /// <summary>
        /// Добавть на сохранение объект
        /// </summary>
        public void AddObject(BaseObject bo)
        {
            // The counter object is shared by all processes for the same entity index, so counts
            // accumulate until results is cleared or replaced.
            SaveResult res = CollectResult(bo.Description.Index);

            if (bo.IsNew)
                InsertProcess(new Process("KERNEL_INSERT", bo), res);
            else
                UpdateProcess(new Process("KERNEL_UPDATE", bo), res);
        }
        /// <summary>
        /// Создавть процесс вставки значения в БД
        /// </summary>
        protected abstract void InsertProcess(Process process, SaveResult result);
        /// <summary>
        /// Создать процесс .модификации значения в БД
        /// </summary>
        protected abstract void UpdateProcess(Process process, SaveResult result);
        /// <summary>
        /// Сохранить процессы
        /// </summary>
        public abstract void Flush(ImportCollector collector);

        protected SaveResult CollectResult(int entity)
        {
            SaveResult result;

            if (!results.TryGetValue(entity, out result))
            {
                result = new SaveResult();
                results.Add(entity, result);
            }

            return result;
        }

        /// <summary>
        /// Writes only when there is a writer and at least one entity has results.
        /// </summary>
        protected void LogBegin(TextWriter logWriter)
        {
            if (logWriter != null && results.Count > 0)
                logWriter.WriteLine("Начало сохранения.");
        }

        protected void LogComplete(TextWriter logWriter)
        {
            if (logWriter != null && results.Count > 0)
            {
                foreach (KeyValuePair<int, SaveResult> st in results)
                {
                    SaveResult r = st.Value;

                    string entity = BaseObject.GetObjectDescription(st.Key).Description;

                    // The total saved is Inserted plus Updated, e.g. 3 inserted and 2 updated are
                    // logged as 5 objects.
                    string resultString = string.Format("Сохранено {0} объектов: {1} новых, {2} изменено; Ошибок:{3}",
                        r.Inserted + r.Updated, r.Inserted, r.Updated, r.Exceptions.Count);

                    logWriter.WriteLine("[" + entity + "] " + resultString);
                }

                logWriter.WriteLine("Конец сохранения.");
                logWriter.WriteLine();
            }
        }

        protected SortedList<int, SaveResult> results = new SortedList<int, SaveResult>();
    }

    /// <summary>
    /// Контроль сохранения.
    /// </summary>
    public sealed class SaveControl: BaseSaveControl
    {
        /// <summary>
        /// Each entry is a pair: the process, and the SaveResult its outcome is counted in.
        /// </summary>
        private List<object[]> processes = new List<object[]>();

        protected override void InsertProcess(Process process, SaveResult result)
        {
            processes.Add(new object[] { process, result });
        }

        protected override void UpdateProcess(Process process, SaveResult result)
        {
            processes.Add(new object[] { process, result });
        }

        public override void Flush(ImportCollector collector)
        {
            try
            {
                LogBegin(collector.LogWriter);

                foreach (object[] pair in processes)
                {
                    Process process = (Process)pair[0];
                    SaveResult result = (SaveResult)pair[1];

                    try
                    {
                        // Processes run one at a time; a failure is recorded, and the loop goes on
                        // with the next process.
                        process.Run();

                        // The process name set in AddObject decides which counter grows.
                        if (process.Name == "KERNEL_INSERT")
                            result.Inserted++;
                        else
                            result.Updated++;
                    }
                    catch (Exception exc)
                    {
                        result.Exceptions.Add(exc);
                        // The limit applies per entity: with MaxErrors 100, the 101st failure for
                        // one entity aborts the rest of the queue.
                        if (result.Exceptions.Count > ImportConfiguration.MaxErrors)
                            throw new Exception("Количество ошибок при сохранении превысило значения указанного в конфигурации.");
                    }
                }

                LogComplete(collector.LogWriter);
            }
            finally
            {
                // Runs even after an abort, so the counts and errors gathered so far still reach
                // the collector, and the queue is emptied either way.
                foreach (KeyValuePair<int, SaveResult> result in results)
                {
                    ImportResult importResult = collector.GetResult(result.Key);

                    importResult.SaveResult.Merge(result.Value);
                }

                results.Clear();
                processes.Clear();
            }
        }

    }

    /// <summary>
    /// Класс сохранения внутри транзакции
    /// Потокобезопасен - может существовать только один экземпляр этого класса на поток 
    /// </summary>
    public sealed class TransactionSaveControl: BaseSaveControl, IDisposable
    {
        /// <summary>
        /// Хранит связку ImportCollector с SortedList<int, SaveResult>, которая хранит результаты импоирта 
        /// </summary>
        private SortedDictionary<ImportCollector, SortedList<int, SaveResult>> collectors = new SortedDictionary<ImportCollector, SortedList<int, SaveResult>>();
        /// <summary>
        /// The transaction process, created from the first process added and reset to null by
        /// Complete.
        /// </summary>
        private Process process;

        /// <summary>
        /// One slot per thread; the constructor refuses a second instance on a thread that already
        /// has one.
        /// </summary>
        [ThreadStatic()]
        private static TransactionSaveControl current;

        /// <summary>
        /// Counts are raised when a process is queued, before the transaction runs, and they reach
        /// collectors only when Complete succeeds.
        /// </summary>
        protected override void InsertProcess(Process process, SaveResult result)
        {
            this.AddProcess(process);
            result.Inserted++;
        }

        protected override void UpdateProcess(Process process, SaveResult result)
        {
            this.AddProcess(process);
            result.Updated++;
        }
        
        //сворачивает результаты работы сбора в Control
        public override void Flush(ImportCollector collector)
        {
            // With nothing queued, nothing is attached to the collector, and the current counters
            // stay in results.
            if (process != null)
            {
                SortedList<int, SaveResult> res;
                // Counters from several Flush calls for the same collector are merged per entity
                // index.
                if (collectors.TryGetValue(collector, out res))
                {
                    foreach (KeyValuePair<int, SaveResult> result in results)
                    {

                        SaveResult resCollector;
                        if (res.TryGetValue(result.Key, out resCollector))
                            resCollector.Merge(result.Value);
                        else
                            res.Add(result.Key, result.Value);
                    }
                }
                else
                    collectors.Add(collector, results);

                // A new list is needed because the previous one may now be held by collectors.
                results = new SortedList<int, SaveResult>();
            }
        }

        private void AddProcess(Process pr)
        {
            // The first process creates the transaction; later ones are added to it.
            if (process == null)
                process = pr.GetTransactionProcess(true);

            process.Add(pr);
        }

        public static TransactionSaveControl Current
        {
            get { return current; }
        }

        /// <summary>
        /// Завершить работу с транзакцией.
        /// </summary>
        public void Complete()
        {
            // Does nothing unless processes were queued and at least one Flush registered a
            // collector; counters that were never flushed are not reported.
            if (process != null && collectors.Count > 0)
            {
                //начало - пишем в логи
                foreach (KeyValuePair<ImportCollector, SortedList<int, SaveResult>> pair in collectors)
                {
                    // LogBegin and LogComplete read the results field, so it is pointed at each
                    // collector's counters in turn.
                    results = pair.Value;
                    LogBegin(pair.Key.LogWriter);
                }

                // A copy is taken because the finally block clears collectors, while the
                // completion log still needs them.
                List<KeyValuePair<ImportCollector, SortedList<int, SaveResult>>> completed =
                    new List<KeyValuePair<ImportCollector, SortedList<int, SaveResult>>>(collectors);

                //тело - выполняем
                try
                {
                    // All queued processes run as one transaction, and only after it succeeds are
                    // the counters merged into the collectors.
                    process.Run();

                    //Обработка результатов, теперь данные уже сохранены
                    foreach (KeyValuePair<ImportCollector, SortedList<int, SaveResult>> pairs in collectors)
                        foreach (KeyValuePair<int, SaveResult> pair in pairs.Value)
                            pairs.Key.GetResult(pair.Key).SaveResult.Merge(pair.Value);
                }
                catch (Exception exp)
                {
                    // On failure no counts are merged and the completion log is skipped, but the
                    // state is still reset, so a later AddProcess starts a new transaction.
                    throw new Exception("Ошибка при сохранении данных.", exp);
                }
                finally
                {
                    process = null;
                    collectors.Clear();
                }

                //конец - отчет в логи
                foreach (KeyValuePair<ImportCollector, SortedList<int, SaveResult>> pair in completed)
                {
                    results = pair.Value;
                    LogComplete(pair.Key.LogWriter);
                }
            }
        }

        public TransactionSaveControl()
        {
            if (current != null)
                throw new NotSupportedException("Недопустимая операция.");

            current = this;
        }

        ~TransactionSaveControl()
        {
            current = null;
        }

        /// <summary>
        /// Frees this thread's slot so that a new instance can be created on it.
        /// </summary>
        public void Dispose()
        {
            current = null;
            GC.SuppressFinalize(this);
        }
    }
}
