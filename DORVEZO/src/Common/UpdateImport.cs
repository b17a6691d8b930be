/*
 * Imports rows into existing objects found by a key column, with subclasses that also create
 * missing objects. UpdateImport reads the key through a separate key link and looks the object up
 * in a BaseObjectStorage. It then applies every other link through UpdateAttribute, and rows whose
 * key is unknown fail. RefreshImport updates or creates, CustomRefreshImport only creates missing
 * objects and CustomInsertImport only updates existing ones; these three load their storage in
 * QueryObjects. CreateUpdateImport chains further tables that share the key and storage and are
 * imported after this table's rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GEst.Common;
using GEst.Expression;

namespace DORVEZO.Common
{
    /// <summary>
    /// Обновление объектов. В ссылках должна быть задана ссылка на первичный ключ объекта.
    /// </summary>
    public class UpdateImport<TKey, TEntity>: InsertImport<TEntity>
        where TEntity: BaseObject
    {
        protected LinkItem _key;
        protected BaseObjectStorage<TKey, TEntity> _storage;
        protected List<UpdateImport<TKey, TEntity>> _updates;

        /// <summary>
        /// Инициализирует экземпляр класса.
        /// </summary>
        /// <param name="data">Таблица со структурой и данными переносимого объекта.</param>
        /// <param name="key">Ссылка на первичный ключ объекта.</param>
        protected UpdateImport(DataTable data, LinkItem key): base(data)
        {            
            // The key link is prepared like the other links but kept out of _links, so it is only
            // read, never written. Its step is still added to _steps, which are the steps passed
            // when storage is loaded in QueryObjects.
            PrepareLinkItem(key);
            _steps.Add(key.Step);
            _key = key;
        }
        private UpdateImport(DataTable data, LinkItem key, BaseObjectStorage<TKey, TEntity> storage): this(data, key)
        {
            _storage = storage;
        }
        protected override void Import()
        {
            // Nested imports run after all of this table's rows, against the same storage.
            base.Import();

            if (_updates != null)
                foreach (UpdateImport<TKey, TEntity> ui in _updates)
                    ui.Import();
        }
        /// <summary>
        /// Осуществляет импорт данных из таблицы в существующий объект.
        /// </summary>
        /// <param name="row">Строка таблицы.</param>
        protected override void Import(DataRow row)
        {
            //Получить основной объект
            object key = _key.GetValue(row);
            TEntity bo = GetObject(key);
            //Обновить объект
            if (bo != null)
            {
                // Read before updating, because SaveObject is called only when the object had no
                // pending changes before this row; an object already modified, for example by an
                // earlier row, is not passed again.
                bool _modified = bo.IsModified();

                UpdateObject(row, bo);

                if (!_modified)
                    SaveObject(bo);
            }
            else
                throw new Exception("Объект с кодом <" + key.ToString() + "> не найден.");
        }

        public UpdateImport<TKey, TEntity> CreateUpdateImport(DataTable data)
        {
            // Uses the private constructor, so the new import shares this one's key link and
            // storage; it is prepared with this import's collector.
            UpdateImport<TKey, TEntity> ui = new UpdateImport<TKey, TEntity>(data, _key, _storage);
            ui.Pepare(this.collector);

            if (_updates == null)
                _updates = new List<UpdateImport<TKey, TEntity>>();

            _updates.Add(ui);

            return ui;
        }

        #region Internal Methods

        protected void UpdateObject(DataRow row, TEntity bo)
        {
            foreach (LinkItem link in this._links)
                link.UpdateAttribute(bo, row);
        }

        protected TEntity GetObject(object keyVal)
        {
            // A row with a blank or DBNull key gets null from the key link and fails here instead
            // of reaching the storage.
            if (keyVal == null)
                throw new Exception("Пустое значение ключевого поля.");

            // The key object is cast straight to TKey, so the key link's Type must produce exactly
            // TKey.
            return _storage.GetObject((TKey)keyVal);
        }
        #endregion
    }
    public sealed class RefreshImport<TKey, TEntity> : UpdateImport<TKey, TEntity>
        where TEntity : BaseObject
    {
        private Apartment _ap;

        public RefreshImport(DataTable data, LinkItem key, Apartment ap) : base(data, key)
        {
            this._ap = ap;
        }
        protected override void QueryObjects()
        {
            try
            {
                // Loads objects with the key step and all link steps, using the stored Apartment;
                // any failure is rethrown as a read error wrapping the cause.
                _storage = BaseObjectStorage<TKey, TEntity>.Create(_key.Step, _steps,
                    new Criterion(_key.Step, new ConstOperand((ConstOperand)null), true), this._ap);

                // Reports how many objects were loaded when a log writer is set.
                if (logWriter != null)
                    logWriter.WriteLine("Вычитано объектов: " + _storage.Count.ToString());
            }
            catch (Exception exc)
            {
                throw new Exception("Ошибка чтения данных из БД.", exc);
            }
        }

        /// <summary>
        /// Осуществляет импорт данных из таблицы в существующий или новый объект.
        /// </summary>
        /// <param name="row">Строка таблицы.</param>
        protected override void Import(DataRow row)
        {
            //Получить основной объект
            object key = _key.GetValue(row);
            // Ищем объект по первичный ключу
            TEntity bo = GetObject(key);
            // если не найден объект, то создаем новый
            if (bo != null)
            {
                //Обновить объект
                UpdateObject(row, bo);
            }
            else
            {
                //Создать новый объект
                bo = _storage.CreateObject((TKey)key);
                // For an unknown key, a new object is created in storage with that key and filled
                // through SetAttribute.
                FillObject(bo, row);
            }

            // Both existing and new objects are passed to SaveObject, whether or not any attribute
            // changed.
            SaveObject(bo);
        }

        /// <summary>
        /// The storage loaded by QueryObjects; it is null before QueryObjects runs.
        /// </summary>
        public BaseObjectStorage<TKey, TEntity> Objects { get { return _storage; } }
    }
    public sealed class CustomRefreshImport<TKey, TEntity> : UpdateImport<TKey, TEntity>
        where TEntity : BaseObject
    {
        private Apartment _ap;

        public CustomRefreshImport(DataTable data, LinkItem key, Apartment ap)
            : base(data, key)
        {
            this._ap = ap;
        }
        protected override void QueryObjects()
        {
            try
            {
                // Same loading and error wrapping as in RefreshImport.
                _storage = BaseObjectStorage<TKey, TEntity>.Create(_key.Step, _steps,
                    new Criterion(_key.Step, new ConstOperand((ConstOperand)null), true), this._ap);

                if (logWriter != null)
                    logWriter.WriteLine("Вычитано объектов: " + _storage.Count.ToString());
            }
            catch (Exception exc)
            {
                throw new Exception("Ошибка чтения данных из БД.", exc);
            }
        }
        /// <summary>
        /// Осуществляет импорт данных из таблицы в существующий или новый объект.
        /// </summary>
        /// <param name="row">Строка таблицы.</param>
        protected override void Import(DataRow row)
        {
            object key = _key.GetValue(row);

            TEntity bo = GetObject(key);

            // Existing objects are left untouched; only objects for unknown keys are created,
            // filled and saved.
            if (bo == null)
            {
                bo = _storage.CreateObject((TKey)key);
                FillObject(bo, row);

                SaveObject(bo);
            }
        }

        public BaseObjectStorage<TKey, TEntity> Objects { get { return _storage; } }
    }
    /// <summary>
    /// Updates objects whose key exists; rows with unknown keys are skipped.
    /// </summary>
    public sealed class CustomInsertImport<TKey, TEntity> : UpdateImport<TKey, TEntity>
        where TEntity : BaseObject
    {
        private Apartment _ap;

        public CustomInsertImport(DataTable data, LinkItem key, Apartment ap) : base(data, key)
        {
            this._ap = ap;
        }
        protected override void QueryObjects()
        {
            try
            {
                // Same loading and error wrapping as in RefreshImport.
                _storage = BaseObjectStorage<TKey, TEntity>.Create(_key.Step, _steps,
                    new Criterion(_key.Step, new ConstOperand((ConstOperand)null), true), this._ap);

                if (logWriter != null)
                    logWriter.WriteLine("Вычитано объектов: " + _storage.Count.ToString());
            }
            catch (Exception exc)
            {
                throw new Exception("Ошибка чтения данных из БД.", exc);
            }
        }
        /// <summary>
        /// Осуществляет импорт данных из таблицы в существующий или новый объект.
        /// </summary>
        /// <param name="row">Строка таблицы.</param>
        protected override void Import(DataRow row)
        {
            object key = _key.GetValue(row);

            TEntity bo = GetObject(key);

            // Rows with unknown keys are skipped; found objects are updated and passed to
            // SaveObject even when nothing changed.
            if (bo != null)
            {
                UpdateObject(row, bo);

                SaveObject(bo);
            }
        }

        public BaseObjectStorage<TKey, TEntity> Objects { get { return _storage; } }
    }
}
