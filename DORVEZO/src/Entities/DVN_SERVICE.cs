// Missing from the first commit: registered in SchemaEntities and used by no other file; written like its generated neighbours.
using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace DORVEZO.Entities
{
	/// <summary>
	/// Сервис DVN
	/// </summary>
	[Serializable()]
	public class DVN_SERVICE : DORVEZODataObject
	{
		#region Public constants
		/// <summary>
		/// Идентификатор записи
		/// </summary>
		public const string aDvnServiceID = "DvnServiceID";
		/// <summary>
		/// object-description
		/// </summary>
		public const string ObjectDescription = "Сервис DVN";
		/// <summary>
		/// Сущность
		/// </summary>
		public const string _Entity = "DORVEZO.DVN_SERVICE";
		#endregion

		#region Lexems
		public static readonly StepString siaDvnServiceID = new StepString(aDvnServiceID);
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="DVN_SERVICE"/> class
		/// </summary>
		public DVN_SERVICE() : base(_Entity)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DVN_SERVICE"/> class
		/// </summary>
		/// <param name="DataName"></param>
		protected DVN_SERVICE(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DVN_SERVICE"/> class
		/// </summary>
		/// <param name="od">IObjectDescription in od</param>
		/// <param name="apartment">Apartment in apartment</param>
		/// <param name="pkValue">object in pkValue</param>
		protected DVN_SERVICE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DVN_SERVICE"/> class
		/// </summary>
		/// <param name="info">SerializationInfo in info</param>
		/// <param name="context">StreamingContext in context</param>
		protected DVN_SERVICE(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		#endregion

		#region KernelGetObject
		/// <summary>
		/// Внутренний метод для наследования
		/// </summary>
		/// <param name="od">IObjectDescription in od</param>
		/// <param name="apartment">Apartment in apartment</param>
		/// <param name="pkValue">object in pkValue</param>
		/// <returns>Объект</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new DVN_SERVICE(od, apartment, pkValue);
		}

		/// <summary>
		/// Внутренний метод наследования
		/// </summary>
		/// <returns>Объект</returns>
		protected override BaseObject KernelGetObject()
		{
			return new DVN_SERVICE(DataName);
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Идентификатор записи
		/// </summary>
		public GuidField DvnServiceID
		{
			get
			{
				return (GuidField)Fields[aDvnServiceID];
			}
		}
		#endregion
	}
}
