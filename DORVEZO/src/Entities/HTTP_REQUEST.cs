// Missing from the first commit: registered in SchemaEntities and used by StatisticProcessHandler (DORVEZO.Server); written like its generated neighbours.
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
	/// HTTP-запрос
	/// </summary>
	[Serializable()]
	public class HTTP_REQUEST : DORVEZODataObject
	{
		#region Public constants
		/// <summary>
		/// Идентификатор записи
		/// </summary>
		public const string aHttpRequestID = "HttpRequestID";
		/// <summary>
		/// Тип запроса
		/// </summary>
		public const string chRequestType = "RequestType";
		/// <summary>
		/// Пользователь (LOGIN_INFO.HttpRequests)
		/// </summary>
		public const string pLoginInfo = "LoginInfo";
		/// <summary>
		/// object-description
		/// </summary>
		public const string ObjectDescription = "HTTP-запрос";
		/// <summary>
		/// Сущность
		/// </summary>
		public const string _Entity = "DORVEZO.HTTP_REQUEST";
		#endregion

		#region Lexems
		public static readonly StepString siaHttpRequestID = new StepString(aHttpRequestID);
		/// <summary>
		/// Choice field; StatisticProcessHandler reads its code/description pairs from the
		/// ChoiceAttributeDescription to name the request types in the statistics.
		/// </summary>
		public static readonly StepString sichRequestType = new StepString(chRequestType);
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="HTTP_REQUEST"/> class
		/// </summary>
		public HTTP_REQUEST() : base(_Entity)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HTTP_REQUEST"/> class
		/// </summary>
		/// <param name="DataName"></param>
		protected HTTP_REQUEST(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HTTP_REQUEST"/> class
		/// </summary>
		/// <param name="od">IObjectDescription in od</param>
		/// <param name="apartment">Apartment in apartment</param>
		/// <param name="pkValue">object in pkValue</param>
		protected HTTP_REQUEST(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HTTP_REQUEST"/> class
		/// </summary>
		/// <param name="info">SerializationInfo in info</param>
		/// <param name="context">StreamingContext in context</param>
		protected HTTP_REQUEST(SerializationInfo info, StreamingContext context) : base(info, context)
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
			return new HTTP_REQUEST(od, apartment, pkValue);
		}

		/// <summary>
		/// Внутренний метод наследования
		/// </summary>
		/// <returns>Объект</returns>
		protected override BaseObject KernelGetObject()
		{
			return new HTTP_REQUEST(DataName);
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Идентификатор записи
		/// </summary>
		public GuidField HttpRequestID
		{
			get
			{
				return (GuidField)Fields[aHttpRequestID];
			}
		}

		/// <summary>
		/// Тип запроса
		/// </summary>
		public ChoiceField RequestType
		{
			get
			{
				return (ChoiceField)Fields[chRequestType];
			}
		}

		/// <summary>
		/// Пользователь
		/// </summary>
		public LOGIN_INFO LoginInfo
		{
			get { return (LOGIN_INFO)Fields[pLoginInfo].Value; }
			set { Fields[pLoginInfo].Value = value; }
		}
		#endregion
	}
}
