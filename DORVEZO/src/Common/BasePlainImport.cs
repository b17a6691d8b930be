using System;
using System.Collections.Generic;
using System.Data;
using GEst.Common;
using VCLib.SDProcessing;

namespace DORVEZO.Common
{
    /// <summary>
    /// Базовый класс для реализации переноса данных из списка таблиц базы данных прошлого поколения в BaseObject.
    /// </summary>
    public abstract class BasePlainImport<TEntity> : BaseImport<TEntity> where TEntity: BaseObject
    {
        /// <summary>
        /// Реализует алгоритм переноса данных из таблицы данных прошлого поколения в BaseObject.
        /// </summary>
        /// <param name="row">Строка таблицы.</param>
        protected abstract void Import(DataRow row);
        /// <summary>
        /// Таблица со структурой и данными переносимого объекта.
        /// </summary>
        protected DataTable data;
        /// <summary>
        /// Инициализирует экзепляр переноса данных.
        /// </summary>
        /// <param name="data">Таблица со структурой и данными переносимого объекта.</param>
        public BasePlainImport(DataTable data)
        {
            this.data = data;
        }
        /// <summary>
        /// Ссылки таблицы со структурой переносимого объекта BaseObject.
        /// </summary>
        protected List<LinkItem> _links = new List<LinkItem>();
        /// <summary>
        /// Collects every attribute path used by the links so the storage can read all of them in
        /// one query.
        /// </summary>
        protected GEst.Expression.PathsCollection _steps = new GEst.Expression.PathsCollection();
        #region Выполнение задачи

        /// <summary>
        /// Вычитывает данные из таблицы и переносит данные из таблицы в BaseObject.
        /// </summary>
        protected override void Import()
        {
            // Each row is counted and imported separately; a failing row goes to HandleError and
            // the loop continues with the next row.
            foreach (DataRow row in data.Rows)
                try
                {
                    // Total is incremented before Import, so rows that throw are still counted.
                    this.result.Total++;
                    Import(row);
                }
                catch (Exception exp)
                {
                    this.HandleError(exp);
                }
        }
        #endregion

        /// <summary>
        /// Добавляет ссылку.
        /// </summary>
        /// <param name="item">Ссылка</param>
        public void Add(LinkItem item)
        {
            // Must run before the link is stored: it replaces Column with an int index that
            // GetValue relies on.
            PrepareLinkItem(item);

            _steps.Add(item.Step);
            _links.Add(item);
        }

        #region Вспомогательные методы по разбору ссылок.

        /// <summary>
        /// Resolves the link's CLR type from the attribute description and normalizes Column to a
        /// column index in data. Throws when the step names no attribute or the column is absent.
        /// </summary>
        protected void PrepareLinkItem(LinkItem item)
        {
            DataType dt = objDesc.Attributes[item.Step.Name].Type;

            // Reference attributes are read from the table as key values, not as objects.
            if (dt == DataType.Reference)
                dt = DataType.Key; //устанавливаем истинный тип данных атрибута ссылочного типа

            item.Type = U.GetType(dt);

            // Column may arrive as a name, a DataColumn or already an index; after this it is
            // always an int.
            if (item.Column is string)
                item.Column = data.Columns.IndexOf((string)item.Column);
            else if (item.Column is DataColumn)
                item.Column = data.Columns.IndexOf((DataColumn)item.Column);

            // IndexOf returns -1 for an unknown name or a column from another table.
            if ((int)item.Column == -1)
                throw new ArgumentException("Column does not exist.");
        }
        #endregion
    }
}
