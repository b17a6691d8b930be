/*
 * Holds counters and collected exceptions for an import, per entity index. ImportResult counts
 * processed rows and carries a SaveResult. SaveResult counts inserted and updated objects and can
 * add another result into itself. ImportResultCollection hands out one ImportResult per entity,
 * creating it on first request, and exception lists are created lazily on first access.
 */
using System;
using System.Collections.Generic;


namespace DORVEZO.Common
{
    /// <summary>
    /// Результаты импорта.
    /// </summary>
    [Serializable]
    public class ImportResult
    {
        public int Total;
        public int UpdatedCount;
        public int NewCount;

        private List<Exception> exceptions;

        public List<Exception> Exceptions
        {
            get
            {
                if (exceptions == null)
                    exceptions = new List<Exception>();

                return exceptions;
            }
        }

        public SaveResult SaveResult = new SaveResult();
    }

    [Serializable]
    public class SaveResult
    {
        public int Updated;
        public int Inserted;

        private List<Exception> exceptions;

        public List<Exception> Exceptions
        {
            get
            {
                if (exceptions == null)
                    exceptions = new List<Exception>();

                return exceptions;
            }
        }
        public void Merge(SaveResult result)
        {
            this.Updated += result.Updated;
            this.Inserted += result.Inserted;
            // Reads the other result's field directly, so no empty list is created on it just to
            // be merged.
            if (result.exceptions != null)
                Exceptions.AddRange(result.exceptions);
        }
    }
    /// <summary>
    /// Контейнер для отчетов по импортируемым сущностям.
    /// </summary>
    [Serializable]
    public class ImportResultCollection : SortedDictionary<int, ImportResult>
    {
        public ImportResult GetResult(int entity)
        {
            ImportResult result;

            // Get-or-create: repeated calls with the same entity index return the same instance.
            if (!this.TryGetValue(entity, out result))
            {
                result = new ImportResult();
                this.Add(entity, result);
            }

            return result;
        }
    }
}
