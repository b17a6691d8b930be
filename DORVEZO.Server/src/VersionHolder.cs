/*
 * Keeps a version stamp for each named client cache and tells a caller which caches have changed
 * since the version it holds. Caches and the entity names they depend on are registered through
 * the static AddCache. OnStart then stamps each cache with the current UTC ticks and builds a
 * reverse index from entity to caches. GetNotifyKeys subscribes the holder to kernel insert,
 * update and delete of every registered entity. Notify restamps each cache whose entity changed,
 * and GetCacheUpdateList compares a caller's version with these stamps under the reader lock.
 * Registration has to happen before the holder starts, because OnStart and GetNotifyKeys read
 * cache_by_name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VCLib.Common;
using GEst.Common;
using GEst.Entities;
using VCLib.Common.Logging;
using VCLib.SD.Options;
using DORVEZO.Entities;
using GEst;
using GEst.Common.Interfaces;

namespace DORVEZO.Server
{
    public class VersionHolder : CachedDataHolder<string, string>
    {
        /// <summary>
        /// The component key under which this holder is identified.
        /// </summary>
        public readonly static ComponentKey Key = new ComponentKey("DORVEZO", "VersionHolder");

        /// <summary>
        /// Кэш._поимёнованно
        /// </summary>
        private static SortedList<String, List<String>> cache_by_name = new SortedList<String, List<String>>();

        /// <summary>
        /// Кэш._по_сущности
        /// </summary>
        private SortedList<String, List<String>> cache_by_entity = new SortedList<String, List<String>>();

        /// <summary>
        /// Текущий_хранитель
        /// </summary>
        public static VersionHolder CurrentHolder;

        /// <summary>
        /// Хранилище_версий
        /// </summary>
        public VersionHolder()
            : base()
        {
            base.Description = "";
            // The most recently constructed instance becomes the shared CurrentHolder.
            CurrentHolder = this;
        }

        /// <summary>
        /// Получить_кэш
        /// </summary>
        /// <param name="curVersion">тек. версия</param>
        /// <param name="newVersion">необходимая версия</param>
        /// <param name="list">список наименований кешей</param>
        /// <returns>false, - не нужно обновлять, </returns>
        public bool GetCacheUpdateList(string curVersion, out string newVersion, out List<string> list)
        {
            // The reader lock lets several callers compare versions at once, while Notify takes
            // the writer lock for its updates.
            AcquireReaderLock();

            try
            {
                list = new List<string>();
                // Versions are the current UTC ticks written in upper-case hex with at least 8
                // digits. For present-day ticks every stamp has the same number of digits, so
                // comparing the strings orders them the same way as comparing the times.
                newVersion = DateTime.UtcNow.Ticks.ToString("X8");

                // A caller version later than the current time cannot have come from this holder's
                // clock, so every registered cache is returned as needing an update.
                if (curVersion.CompareTo(newVersion) > 0)
                {
                    // add all
                    foreach (var key in innerHashtable.Keys)
                    {
                        list.Add((string)key);
                    }
                    return true;
                }

                foreach (var pair in innerHashtable)
                {
                    // A cache is listed when its stamp is later than the caller's version. For
                    // example, a cache stamped ...B is listed for a caller holding ...A, but not
                    // for a caller holding ...B.
                    if (((string)pair.Value).CompareTo(curVersion) > 0)
                    {
                        list.Add((string)pair.Key);
                    }
                }

                // true means at least one name is in list. The caller should then store newVersion
                // and pass it in on its next call.
                if (list.Count > 0)
                {
                    return true;
                }

                return false;
            }
            finally
            {
                ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Регистрирует_кэш
        /// </summary>
        /// <param name="cacheName">кэша_наименование</param>
        /// <param name="entities">сущности</param>
        public static void AddCache(string cacheName, List<string> entities)
        {
            cache_by_name.Add(cacheName, entities);
        }

        /// <summary>
        /// Уведомить
        /// </summary>
        /// <param name="stage">Стадия</param>
        /// <param name="process">Процесс</param>
        /// <param name="processOutput">Результаты выполнения</param>
        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            if (stage == NotifyStage.After)
            {
                // Only processes whose object is a BaseObject count. The entity is identified by
                // its DataName.
                var obj = process.Object as BaseObject;
                if (obj != null)
                {
                    string entityName = obj.DataName;

                    // проверяем является ли сущность искомой
                    EnterUpgradeableReadLock();
                    try
                    {
                        if (cache_by_entity.ContainsKey(entityName))
                        {
                            // обновляем список
                            var lc = UpgradeToWriterLock();
                            try
                            {
                                // Every cache that depends on the changed entity gets the same new
                                // stamp, so callers will see each of them as changed.
                                foreach (string cacheName in cache_by_entity[entityName])
                                {
                                    if (!innerHashtable.ContainsKey(cacheName))
                                    {
                                        innerHashtable.Add(cacheName, DateTime.UtcNow.Ticks.ToString("X8"));
                                    }
                                    else
                                    {
                                        innerHashtable[cacheName] =
                                            DateTime.UtcNow.Ticks.ToString("X8");
                                    }
                                }
                            }
                            finally
                            {
                                DowngradeFromWriterLock(ref lc);
                            }
                        }
                    }
                    finally
                    {
                        ExitUpgradeableReadLock();
                    }
                }
            }
        }

        public override List<ProcessKey> GetNotifyKeys()
        {
            List<ProcessKey> keys = base.GetNotifyKeys();

            // Three keys are added for every entity of every registered cache. An entity listed
            // under two caches is subscribed twice.
            foreach (var pair in cache_by_name)
            {
                foreach (string s in pair.Value)
                {
                    keys.Add(new ProcessKey(NK.KERNEL_INSERT, s));
                    keys.Add(new ProcessKey(NK.KERNEL_UPDATE, s));
                    keys.Add(new ProcessKey(NK.KERNEL_DELETE, s));
                }
            }

            return keys;
        }

        protected override void OnStart(Dictionary<string, object> data)
        {
            base.OnStart(data);

            // строим кеш полей
            foreach (KeyValuePair<string, List<string>> kvp in cache_by_name)
            {
                // Each registered cache starts with a stamp equal to the start time, so any caller
                // whose version is older sees it as changed.
                innerHashtable.Add((string)kvp.Key, DateTime.UtcNow.Ticks.ToString("X8"));

                foreach (string entityName in kvp.Value)
                {
                    List<string> cacheName_entityName;
                    // Builds the reverse index from entity to caches. An entity shared by several
                    // caches gets one list holding each cache name once.
                    if (!cache_by_entity.TryGetValue(entityName, out cacheName_entityName))
                    {
                        cacheName_entityName = new List<string>();
                        cacheName_entityName.Add(kvp.Key);
                        cache_by_entity.Add(entityName, cacheName_entityName);
                    }
                    else if (!cacheName_entityName.Contains(kvp.Key))
                    {
                        cacheName_entityName.Add(kvp.Key);
                    }
                }
            }
        }

        protected override void OnStop()
        {
            base.OnStop();

            // чистим кеш
            cache_by_entity.Clear();
        }
    }

}
