/*
 * Indexes business objects of one entity type by the value of a chosen key attribute, in sorted
 * key order, and keeps them in one apartment. Storages are filled from a list or from a query that
 * always returns the key attribute. TreeBaseObjectStorage stacks such storages by integer level
 * and links each new object to a parent on the level above. Lookups return null for missing keys
 * instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PriteTra.Common;
using PriteTra.Expression;

namespace DORVEZO.Common
{
	public class BaseObjectStorage<TKey,TEntity> : SortedList<TKey, TEntity>
		where TEntity : BaseObject
	{
		/// <summary>
		/// Looked up once per closed generic type and used to create instances and to name the
		/// entity in queries.
		/// </summary>
		private static GEst.Description.IObjectDescription objDesc = BaseObject.GetObjectDescription( typeof( TEntity ).Name );
		private Apartment apartment;
		private Step keyAttribute;

		public BaseObjectStorage( Step keyAttribute )
		{
			this.keyAttribute = keyAttribute;
		}

		public BaseObjectStorage( int capacity, Step keyAttribute )
			: base( capacity )
		{
			this.keyAttribute = keyAttribute;
		}

		public BaseObjectStorage( Apartment ap, Step keyAttribute )
		{
			this.apartment = ap;
			this.keyAttribute = keyAttribute;
		}

		public BaseObjectStorage( int capacity, Apartment ap, Step keyAttribute ) : base( capacity )
		{
			this.apartment = ap;
			this.keyAttribute = keyAttribute;
		}

		public Apartment Apartment
		{
			get
			{
				return apartment;
			}
		}

		/// <summary>
		/// Returns null rather than throwing when the key is absent, so callers can test for
		/// existence and create on a miss.
		/// </summary>
		public TEntity GetObject( TKey key )
		{
			TEntity obj;
			if ( TryGetValue(key, out obj ))
			{
				return obj;
			}
			return null;
		}

		/// <summary>
		/// Lazily creates an apartment when none was given, so all objects created here share one
		/// context. The inherited Add throws if the key already exists, so callers should check
		/// GetObject first.
		/// </summary>
		public TEntity CreateObject( TKey key )
		{
			if ( apartment == null )
			{
				apartment = new Apartment();
			}
			TEntity obj = (TEntity)apartment.GetInstance( objDesc.Index );
			obj.SetAttribute( keyAttribute, key );
			Add( key, obj );

			return obj;
		}

		/// <summary>
		/// Unlike the two-argument Add, a duplicate key is silently ignored and the first object
		/// stays.
		/// </summary>
		public void Add( TEntity bo )
		{
			TKey key = (TKey) bo.GetAttribute( keyAttribute );
			if ( ContainsKey( key ))
			{
				return;
			}

			// The first object added without a preset apartment fixes the storage's apartment. An
			// object from another apartment is added into this one, and the instance held by this
			// apartment is stored, not the caller's object.
			if ( apartment == null )
			{
				apartment = bo.Apartment;
			}
			else if ( apartment != bo.Apartment )
			{
				apartment.Add<TEntity>( bo );
				Add( key, (TEntity) apartment[ bo ] );
				return;
			}
			Add( key, bo );
		}

		public static BaseObjectStorage<TKey, TEntity> Create( System.Collections.IList list, Step keyAttr )
		{
			return Create( list, keyAttr, null );
		}

		public static BaseObjectStorage<TKey, TEntity> Create( System.Collections.IList list, Step keyAttr, Apartment ap )
		{
			// The list count only sizes the capacity; duplicates found through Add(TEntity) are
			// dropped, so Count can be smaller.
			BaseObjectStorage<TKey, TEntity> storage = new BaseObjectStorage<TKey, TEntity>( list.Count, ap, keyAttr );
			foreach ( TEntity bo in list )
			{
				storage.Add( bo );
			}
			return storage;
		}

		public static BaseObjectStorage<TKey, TEntity> Create( Step keyAttr, PathsCollection pc )
		{
			return Create( keyAttr, pc, null );
		}

		public static BaseObjectStorage<TKey, TEntity> Create( Step keyAttr, PathsCollection pc, Apartment ap )
		{
			Query query = new Query(objDesc.Name );
			// The key attribute is always requested, because Add reads it from every returned
			// object; a caller's collection is changed in place by the Add.
			if ( pc == null )
			{
				pc = new PathsCollection( keyAttr );
			}
			else
			{
				pc.Add( keyAttr );
			}
			query.ReturnAttributes = pc;
			return Create( query.Run(), keyAttr, ap );
		}

		public static BaseObjectStorage<TKey, TEntity> Create( Step keyAttr, PathsCollection pc, ILexem condition, Apartment ap, bool TempTableMode )
		{
			Query query = new Query( objDesc.Name, condition );
			// Passes the flag through to the query unchanged; the other overload always passes
			// false.
			query.TempTableMode = TempTableMode;
			if ( pc == null )
			{
				pc = new PathsCollection( keyAttr );
			}
			else
			{
				pc.Add( keyAttr );
			}
			query.ReturnAttributes = pc;
			return Create( query.Run(), keyAttr, ap );
		}

		public static BaseObjectStorage<TKey, TEntity> Create( Step keyAttr, PathsCollection pc, ILexem condition, Apartment ap )
		{
			return Create( keyAttr, pc, condition, ap, false );
		}

	}

	/// <summary>
	/// Groups storages by integer level, each level a separate key-to-object storage sharing this
	/// tree's apartment and key attribute. Keys only have to be unique within a level.
	/// </summary>
	public class TreeBaseObjectStorage<TKey, TEntity> : SortedList<int, BaseObjectStorage<TKey,TEntity>> where TEntity : BaseObject
	{
		private static GEst.Description.IObjectDescription objDesc = BaseObject.GetObjectDescription(typeof(TEntity).Name);
		private Apartment apartment;
		private Step keyAttribute;

		public TreeBaseObjectStorage( Step keyAttribute )
		{
			this.keyAttribute = keyAttribute;
		}

		public TreeBaseObjectStorage( int capacity, Step keyAttribute )
			: base( capacity )
		{
			this.keyAttribute = keyAttribute;
		}

		public TreeBaseObjectStorage( Apartment ap, Step keyAttribute )
		{
			this.apartment = ap;
			this.keyAttribute = keyAttribute;
		}

		public TreeBaseObjectStorage( int capacity, Apartment ap, Step keyAttribute )
			: base( capacity )
		{
			this.apartment = ap;
			this.keyAttribute = keyAttribute;
		}

		public Apartment Apartment
		{
			get
			{
				return apartment;
			}
		}

		/// <summary>
		/// за количество береться количество объектов уровней, так ка в хэштаблице одинаковых ключие не допускалосьбы
		/// </summary>
		public int ObjectCount
		{
			get
			{
				// Adds up the objects on every level, e.g. 3 objects on level 0 and 5 on level 1
				// give 8, while Count gives 2.
				int count = 0;
				foreach (BaseObjectStorage<TKey, TEntity> bos in this.Values)
				{
					count += bos.Count;
				}
				return count;
			}
		}
		
		public BaseObjectStorage<TKey, TEntity> GetStorge( int level, bool create )
		{
			BaseObjectStorage<TKey, TEntity> storage = null;
			// The non-short-circuit & still calls TryGetValue every time. A storage is made only
			// when the level is missing and create is true; otherwise a missing level gives null.
			if ( !this.TryGetValue( level, out storage ) & create )
			{
				storage = new BaseObjectStorage<TKey, TEntity>( apartment, keyAttribute );
				base.Add( level, storage );
			}

			return storage;
		}

		public TEntity GetObject( int level, TKey key )
		{
			BaseObjectStorage<TKey, TEntity> storage = GetStorge( level, false );
			TEntity obj;
			if ( storage != null && storage.TryGetValue( key, out obj ) )
			{
				return obj;
			}
			return null;
		}

		public TEntity CreateObject( int level, TKey key, TKey parentKey, Step parentAttr )
		{
			if ( apartment == null )
			{
				apartment = new Apartment();
			}
			TEntity obj = (TEntity)apartment.GetInstance( objDesc.Index );
			obj.SetAttribute( keyAttribute, key );

			// Level 0 objects have no parent. Any deeper object needs its parent already stored on
			// the level directly above under parentKey, so levels must be built top-down.
			if( level > 0 )
			{
				TEntity parent = GetObject( level - 1, parentKey );
				if ( parent == null )
				{
					throw new Exception( "Не найден парент." );
				}

				obj.SetAttribute( parentAttr, parent );
			}
			
			GetStorge( level, true ).Add( key, obj );

			return obj;
		}

		/// <summary>
		/// Hides the inherited Add so callers holding this type cannot insert whole levels;
		/// GetStorge uses base.Add, and a reference typed as the SortedList base still reaches the
		/// original.
		/// </summary>
		public new void Add( int level,BaseObjectStorage<TKey, TEntity> storage )
		{
			throw new NotSupportedException();
		}


		public static TreeBaseObjectStorage<TKey, TEntity> Create( System.Collections.IList list, Step levelAttr, Step keyAttr )
		{
			return Create( list, levelAttr, keyAttr, null );
		}

		public static TreeBaseObjectStorage<TKey, TEntity> Create( System.Collections.IList list, Step levelAttr, Step keyAttr, Apartment ap )
		{
			TreeBaseObjectStorage<TKey, TEntity> storage = new TreeBaseObjectStorage<TKey, TEntity>( ap, keyAttr );
			foreach ( TEntity bo in list )
			{
				// The level attribute is cast straight to int. The two-argument Add on the level
				// storage throws on a key repeated within a level, unlike
				// BaseObjectStorage.Add(TEntity).
				storage.GetStorge( (int)bo.GetAttribute( levelAttr ), true ).Add((TKey)bo.GetAttribute(keyAttr), bo );
			}
			return storage;
		}

		public static TreeBaseObjectStorage<TKey, TEntity> Create( Step levelAttr, Step keyAttr, PathsCollection pc )
		{
			return Create( levelAttr, keyAttr, pc, null );
		}

		public static TreeBaseObjectStorage<TKey, TEntity> Create( Step levelAttr, Step keyAttr, Apartment ap )
		{
			return Create( levelAttr, keyAttr, null, ap );
		}


		public static TreeBaseObjectStorage<TKey, TEntity> Create( Step levelAttr, Step keyAttr, PathsCollection pc, Apartment ap )
		{
			Query query = new Query( objDesc.Name );
			// Unlike BaseObjectStorage.Create, a caller's collection is used as given, without
			// adding the key attribute to it.
			query.ReturnAttributes = ( pc ?? new PathsCollection( keyAttr ) );
			return Create( query.Run(), levelAttr, keyAttr, ap);
		}

	}
}
