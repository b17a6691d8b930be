using System;
using GEst.Abstract;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Search;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Data.Item;
using GEst.Expression;
using System.Runtime.Serialization;
using VCLib.Entities;

namespace DORVEZO.Entities 
{
	[System.Serializable]
	public class HELPFUL : DORVEZODataObject
	{
		/// <summary>
		/// These names are the keys used in Fields[...] lookups, so each one must match the
		/// attribute name in the entity description exactly. A renamed constant would make the
		/// property getters fail at run time.
		/// </summary>
		public const System.String aPlus 						            = @"Plus";
		public const System.String aCount 						            = @"Count";
		public const System.String aHelpfulID 					            = @"HelpfulID";
		public const System.String aHelpfulValue 				            = @"HelpfulValue";
		public const System.String pReview 						            = @"Review";
		public const System.String pCommentator 				            = @"Commentator";
		public const System.String aHelpful 					            = @"Helpful";
		public const System.String ObjectDescription 			            = @"Полезность";
		/// <summary>
		/// These are the same attribute names wrapped as StepString for calls such as GetAttribute.
		/// They must stay equal to the string constants above.
		/// </summary>
		public static readonly StepString siaPlus 				            = new StepString(@"Plus");
		public static readonly StepString siaCount 				            = new StepString(@"Count");
		public static readonly StepString siaHelpfulID 			            = new StepString(@"HelpfulID");
		public static readonly StepString siaHelpfulValue 		            = new StepString(@"HelpfulValue");
		public static readonly StepString sipReview 			            = new StepString(@"Review");
		public static readonly StepString sipCommentator 		            = new StepString(@"Commentator");
		public static readonly StepString siaHelpful 			            = new StepString(@"Helpful");
		/// <summary>
		/// Entity name passed to the base class by the public constructor; it selects the
		/// description that the Fields collection is built from.
		/// </summary>
		public const System.String _Entity 						            = @"DORVEZO.HELPFUL";
		#region Конструкторы
		public HELPFUL() : base(_Entity){}
		protected HELPFUL(System.String DataName) : base(DataName){}
		/// <summary>
		/// Used by KernelGetObject to build a lazily loaded instance bound to a selection and a
		/// primary key, without reading the database.
		/// </summary>
		protected HELPFUL(IObjectDescription od, Apartment apartment, Object pkValue) : base (od, apartment, pkValue){}
		/// <summary>
		/// Deserialization constructor, needed because the class is marked Serializable and the
		/// base class restores its state from SerializationInfo.
		/// </summary>
		protected HELPFUL(SerializationInfo info, StreamingContext context) : base (info, context){}
		#endregion	

		#region Функции реализаци абстрактных функций класса BaseObject
		/// Функция, которую переопределяют производные классы.
		/// Позволяет создать объект-потомок BaseObject конкретного типа той же реализации, что и верущий объект.
		/// <param name="apartment">Тот объект Apartment(объект выборки), результатом которого должен являться создаваемый объект</param>	
		/// <param name="pkValue">Значение первичного ключа создаваемого объекта.
		/// Предназначен для использования при ленивом подчтении свойств, позволяет быстро"сцепить" необходимый объект с основным</param>
		/// <returns>Вновь созданный БЕЗ свойств (БЕЗ обращения к БД!) объект</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			// Each entity must return its own concrete type here. Otherwise objects created from a
			// selection or by lazy loading would come back as the base type, and the typed casts
			// in the properties would fail.
			return new HELPFUL(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new HELPFUL(DataName);
		}

		#endregion
						
		#region Поля
		/// <summary>
		/// Поле доступа к значению атрибута объекта  "Положительные".  	
		/// </summary>			
		public IntField Plus
		{
			get {return ((IntField) (Fields[aPlus]));}
		} 
		/// <summary>
		/// Поле доступа к значению атрибута объекта  "О количестве полезности".  	
		/// </summary>			
		public IntField Count
		{
			get {return ((IntField) (Fields[aCount]));}
		} 
		/// <summary>
		/// Поле доступа к значению атрибута "Идентификатор".   	
		/// </summary>	
		public GuidField HelpfulID
		{
			get {return ((GuidField) (Fields[aHelpfulID]));}
		}		
		/// <summary>
		/// Поле доступа к значению атрибута объекта.  	
		/// </summary>			
		public DecimalField HelpfulValue
		{
			get {return ((DecimalField) (Fields[aHelpfulValue]));}
		} 
		/// <summary>
		/// Получение объекта неопределенного типа по ссылке "Review".
		/// </summary>
		/// <returns>
		/// Объект "Review" ссылки "Review"
		/// </returns>
		public REVIEW Review
		{
			// The reference object is stored as the field's Value, so the getter casts it.
			// Assigning null clears the link.
			get {return  ((REVIEW) (Fields[pReview].Value));}
			set {Fields[pReview].Value = value;}
		} 
		/// <summary>
		/// Получение объекта неопределенного типа по ссылке "Commentator".
		/// </summary>
		/// <returns>
		/// Объект "Commentator" ссылки "Commentator"
		/// </returns>
		public COMMENTATOR Commentator
		{
			get {return  ((COMMENTATOR) (Fields[pCommentator].Value));}
			set {Fields[pCommentator].Value = value;}
		} 
		/// <summary>
		/// Поле доступа к вычислимому атрибуту  "Полезность".
		/// </summary>	
		public string StateHelpful
		{
			// The value comes from CalculateAttribute below through the computed attribute
			// "Helpful", not from a stored column.
			get {return (string)(GetAttribute(siaHelpful));}
		}	
		//Функция клиентского вычисления атрибута сущности
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			// Only the computed "Helpful" attribute is evaluated here. Every other attribute goes
			// to the base class, so a new computed attribute needs its own branch above the else.
			if (of.Description.Name == aHelpful)
			{
				// With no votes the score is fixed at zero, which also keeps the division below
				// from dividing by zero.
				if (Count.Value == 0)
				{
					of.Value = 0;
					return;
				}
				// The damping term grows with the number of votes. Example: Count=10 and Plus=7
				// give atan(17/260), about 0.065. It is never negative here and stays below pi/2
				// while Count and Plus are not negative.
				double X = Math.Atan((double)(Count.Value + Plus.Value) / (250 + Count.Value));
				// The cast on Count makes this a floating-point division; without it integer
				// division would truncate the vote share. Continuing the example, (14-10)/10 = 0.4
				// plus 0.065 gives about 0.465. When Plus is between 0 and Count, the first term
				// lies between -1 (no positive votes) and 1 (all votes positive).
				of.Value = (2 * Plus.Value - Count.Value) / (double)Count.Value + X;						
			}
			else
				base.CalculateAttribute(of, step);
		}

		#endregion					
	}

	[System.Serializable]
	public class REVIEW : DORVEZODataObject
	{
		public const System.String aCreationDT 					            = @"CreationDT";
		public const System.String aText 						            = @"Text";
		public const System.String aAnonym 						            = @"Anonym";
		public const System.String aCountComment 				            = @"CountComment";
		public const System.String aReviewID 					            = @"ReviewID";
		public const System.String aRating 						            = @"Rating";
		public const System.String aRatingComplex 				            = @"RatingComplex";
		public const System.String aVisible 					            = @"Visible";
		public const System.String aIsModerated 				            = @"IsModerated";
		public const System.String chTopic 						            = @"Topic";
		public const System.String pLoginInfo 					            = @"LoginInfo";
		public const System.String pRemoteLpu 					            = @"RemoteLpu";
		public const System.String pRemoteBranch 				            = @"RemoteBranch";
		public const System.String pPersonnelLpu 				            = @"PersonnelLpu";
		public const System.String lHelpful 					            = @"Helpful";
		public const System.String cCommentators 				            = @"Commentators";
		public const System.String aLocalCreationDT 			            = @"LocalCreationDT";
		public const System.String ObjectDescription 			            = @"Отзыв";
		public static readonly StepString siaCreationDT 		            = new StepString(@"CreationDT");
		public static readonly StepString siaText 				            = new StepString(@"Text");
		public static readonly StepString siaAnonym 			            = new StepString(@"Anonym");
		public static readonly StepString siaCountComment 		            = new StepString(@"CountComment");
		public static readonly StepString siaReviewID 			            = new StepString(@"ReviewID");
		public static readonly StepString siaRating 			            = new StepString(@"Rating");
		public static readonly StepString siaRatingComplex 		            = new StepString(@"RatingComplex");
		public static readonly StepString siaVisible 			            = new StepString(@"Visible");
		public static readonly StepString siaIsModerated 		            = new StepString(@"IsModerated");
		public static readonly StepString sichTopic 			            = new StepString(@"Topic");
		public static readonly StepString sipLoginInfo 			            = new StepString(@"LoginInfo");
		public static readonly StepString sipRemoteLpu 			            = new StepString(@"RemoteLpu");
		public static readonly StepString sipRemoteBranch 		            = new StepString(@"RemoteBranch");
		public static readonly StepString sipPersonnelLpu 		            = new StepString(@"PersonnelLpu");
		public static readonly StepString silHelpful 			            = new StepString(@"Helpful");
		public static readonly StepString sicCommentators 		            = new StepString(@"Commentators");
		public static readonly StepString siaLocalCreationDT 	            = new StepString(@"LocalCreationDT");
		public const System.String _Entity 						            = @"DORVEZO.REVIEW";
		#region Конструкторы
		public REVIEW() : base(_Entity){}
		protected REVIEW(System.String DataName) : base(DataName){}
		protected REVIEW(IObjectDescription od, Apartment apartment, Object pkValue) : base (od, apartment, pkValue){}
		protected REVIEW(SerializationInfo info, StreamingContext context) : base (info, context){}
		#endregion	

		#region Функции реализаци абстрактных функций класса BaseObject
		/// Функция, которую переопределяют производные классы.
		/// Позволяет создать объект-потомок BaseObject конкретного типа той же реализации, что и верущий объект.
		/// <param name="apartment">Тот объект Apartment(объект выборки), результатом которого должен являться создаваемый объект</param>	
		/// <param name="pkValue">Значение первичного ключа создаваемого объекта.
		/// Предназначен для использования при ленивом подчтении свойств, позволяет быстро"сцепить" необходимый объект с основным</param>
		/// <returns>Вновь созданный БЕЗ свойств (БЕЗ обращения к БД!) объект</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new REVIEW(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new REVIEW(DataName);
		}

		#endregion
		
		#region Коды значений перечисления Topic
		/// <summary>
		/// The topic codes are distinct powers of two, so each topic occupies its own bit. Any new
		/// code should keep to that pattern.
		/// </summary>
		public static class _Topic
		{
            //Регистратура
            public const int _1 = 1;
            //Радиология
            public const int _2 = 2;
            //Стоматология
            public const int _4 = 4;
            //Лаборатория
            public const int _8 = 8;
            //Касса
            public const int _16 = 16;
            //Администратор
            public const int _32 = 32;
            //Чистота
            public const int _64 = 64;
            //Хирург
            public const int _128 = 128;
		}
		#endregion
	
		#region Поля
		/// <summary>
		/// Поле доступа к значению атрибута объекта  "Дата создания".  	
		/// </summary>			
		public DateTimeField CreationDT
		{
			get {return ((DateTimeField) (Fields[aCreationDT]));}
		} 
		/// <summary>
		/// Поле доступа к значению атрибута объекта.   	
		/// </summary>	
		public StringField Text
		{
			get {return ((StringField) (Fields[aText]));}
		}	
		/// <summary>
		/// Поле доступа к значению атрибута объекта  "Аноним".  	
		/// </summary>			
		public BoolField Anonym
		{
			get {return ((BoolField) (Fields[aAnonym]));}
		} 
		/// <summary>
		/// Поле доступа к значению атрибута объекта.   	
		/// </summary>	
		public IntField CountComment
		{
			get {return ((IntField) (Fields[aCountComment]));}
		}	
		/// <summary>
		/// Поле доступа к значению атрибута "Идентификатор".   	
		/// </summary>	
		public GuidField ReviewID
		{
			get {return ((GuidField) (Fields[aReviewID]));}
		}		
		/// <summary>
		/// Поле доступа к значению атрибута объекта  "Рейтинг".  	
		/// </summary>			
		public DecimalField Rating
		{
			get {return ((DecimalField) (Fields[aRating]));}
		} 
		/// <summary>
		/// Поле доступа к значению атрибута объекта.   	
		/// </summary>	
		public StringField RatingComplex
		{
			get {return ((StringField) (Fields[aRatingComplex]));}
		}	
		/// <summary>
		/// Поле доступа к значению атрибута объекта  "Видимый".  	
		/// </summary>			
		public BoolField Visible
		{
			get {return ((BoolField) (Fields[aVisible]));}
		} 
		/// <summary>
		/// Поле доступа к значению атрибута объекта  "Отмодерированный".  	
		/// </summary>			
		public BoolField IsModerated
		{
			get {return ((BoolField) (Fields[aIsModerated]));}
		} 
		/// <summary>
		/// Поле доступа к значению перечислимого атрибута.
		/// </summary>					
		public ChoiceField Topic 
		{ 
			get {return ((ChoiceField) (Fields[chTopic])); } 
		}	
		/// <summary>
		/// Получение объекта неопределенного типа по ссылке "LoginInfo".
		/// </summary>
		/// <returns>
		/// Объект "LoginInfo" ссылки "LoginInfo"
		/// </returns>
		public LOGIN_INFO LoginInfo
		{
			get {return  ((LOGIN_INFO) (Fields[pLoginInfo].Value));}
			set {Fields[pLoginInfo].Value = value;}
		} 
		/// <summary>
		/// Получение объекта неопределенного типа по ссылке "RemoteLpu".
		/// </summary>
		/// <returns>
		/// Объект "RemoteLpu" ссылки "RemoteLpu"
		/// </returns>
		public REMOTE_LPU RemoteLpu
		{
			get {return  ((REMOTE_LPU) (Fields[pRemoteLpu].Value));}
			set {Fields[pRemoteLpu].Value = value;}
		} 
		/// <summary>
		/// Получение объекта неопределенного типа по ссылке "RemoteBranch".
		/// </summary>
		/// <returns>
		/// Объект "RemoteBranch" ссылки "RemoteBranch"
		/// </returns>
		public REMOTE_BRANCH RemoteBranch
		{
			get {return  ((REMOTE_BRANCH) (Fields[pRemoteBranch].Value));}
			set {Fields[pRemoteBranch].Value = value;}
		} 
		/// <summary>
		/// Получение объекта неопределенного типа по ссылке "PersonnelLpu".
		/// </summary>
		/// <returns>
		/// Объект "PersonnelLpu" ссылки "PersonnelLpu"
		/// </returns>
		public PERSONNEL_LPU PersonnelLpu
		{
			get {return  ((PERSONNEL_LPU) (Fields[pPersonnelLpu].Value));}
			set {Fields[pPersonnelLpu].Value = value;}
		} 
		/// <summary>
		/// Получение объекта неопределенного типа по ссылке "Helpful".
		/// </summary>
		/// <returns>
		/// Объект "Helpful" ссылки "Helpful"
		/// </returns>
		public HELPFUL Helpful
		{
			// Unlike the other references this one is declared with the "l" prefix. Its field
			// value is still a single HELPFUL object and is read and written the same way.
			get {return  ((HELPFUL) (Fields[lHelpful].Value));}
			set {Fields[lHelpful].Value = value;}
		} 
		/// <summary>
		/// Получение коллекции детейлов "Commentators".
		/// </summary>	
		/// <returns>
		/// Коллекция детейлов "Commentators".
		/// </returns>
		public  ChildList Commentators
		{
			// A collection of child records, returned as the field itself rather than its Value.
			get {return ((ChildList) (Fields[cCommentators]));}
		}			
		
		/// <summary>
		/// Начальное значение и установка свойств для новых объектов
		/// </summary>
		protected override void Initialize()
		{
			// Creation time is stored in UTC. The local time is derived on demand from the
			// computed LocalCreationDT attribute.
			CreationDT.Value                  = DateTime.UtcNow;
			// A new review starts unmoderated but visible. Whether it is shown depends on Visible
			// alone, not on IsModerated.
			IsModerated.Value				  = false;
			Visible.Value					  = true;
			// The defaults are set before the base initialization runs, so base logic sees these
			// values already in place.
			base.Initialize();
		}
		/// <summary>
		/// Вычисление атрибута объекта  "Дата создания местное".  	
		/// </summary>			
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			// LocalCreationDT is never stored. It is converted from the UTC CreationDT using the
			// time zone of the machine running this code, so two servers in different zones give
			// different results.
			if (of.Description.Name == aLocalCreationDT)
				of.Value = TimeZone.CurrentTimeZone.ToLocalTime(CreationDT.Value);
			else
				base.CalculateAttribute(of, step);
		}	
		#endregion	
		
	}

	[System.Serializable]
	public class SENT_MESSAGES : DORVEZODataObject
	{
		public const System.String aSentMessagesID 				            = @"SentMessagesID";
		public const System.String aFactID 						            = @"FactID";
		public const System.String aTreated 					            = @"Treated";
		public const System.String pRemoteLpu 					            = @"RemoteLpu";
		public const System.String ObjectDescription 			            = @"Отправленные сообщения";
		public static readonly StepString siaSentMessagesID 	            = new StepString(@"SentMessagesID");
		public static readonly StepString siaFactID 			            = new StepString(@"FactID");
		public static readonly StepString siaTreated 			            = new StepString(@"Treated");
		public static readonly StepString sipRemoteLpu 			            = new StepString(@"RemoteLpu");
		public const System.String _Entity 						            = @"DORVEZO.SENT_MESSAGES";
		#region Конструкторы
		public SENT_MESSAGES() : base(_Entity){}
		protected SENT_MESSAGES(System.String DataName) : base(DataName){}
		protected SENT_MESSAGES(IObjectDescription od, Apartment apartment, Object pkValue) : base (od, apartment, pkValue){}
		protected SENT_MESSAGES(SerializationInfo info, StreamingContext context) : base (info, context){}
		#endregion	

		#region Функции реализаци абстрактных функций класса BaseObject
		/// Функция, которую переопределяют производные классы.
		/// Позволяет создать объект-потомок BaseObject конкретного типа той же реализации, что и верущий объект.
		/// <param name="apartment">Тот объект Apartment(объект выборки), результатом которого должен являться создаваемый объект</param>	
		/// <param name="pkValue">Значение первичного ключа создаваемого объекта.
		/// Предназначен для использования при ленивом подчтении свойств, позволяет быстро"сцепить" необходимый объект с основным</param>
		/// <returns>Вновь созданный БЕЗ свойств (БЕЗ обращения к БД!) объект</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new SENT_MESSAGES(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new SENT_MESSAGES(DataName);
		}

		#endregion
						
		#region Поля
		/// <summary>
		/// Поле доступа к значению атрибута "Идентификатор SentMessages".   	
		/// </summary>	
		public GuidField SentMessagesID
		{
			get {return ((GuidField) (Fields[aSentMessagesID]));}
		}		
		/// <summary>
		/// Поле доступа к значению атрибута "ID выставленного счета".   	
		/// </summary>	
		public GuidField FactID
		{
			// The value is a Guid that refers to another record. This entity holds no typed
			// reference to that record.
			get {return ((GuidField) (Fields[aFactID]));}
		}		
		/// <summary>
		/// Поле доступа к значению атрибута объекта  "Обработан".  	
		/// </summary>			
		public BoolField Treated
		{
			get {return ((BoolField) (Fields[aTreated]));}
		} 
		/// <summary>
		/// Получение объекта неопределенного типа по ссылке "RemoteLpu".
		/// </summary>
		/// <returns>
		/// Объект "RemoteLpu" ссылки "RemoteLpu"
		/// </returns>
		public REMOTE_LPU RemoteLpu
		{
			get {return  ((REMOTE_LPU) (Fields[pRemoteLpu].Value));}
			set {Fields[pRemoteLpu].Value = value;}
		} 
		
		#endregion					
	}

	[System.Serializable]
	public class SITE_REVIEW : REVIEW
	{
		/// <summary>
		/// The constants declared with new hide those of REVIEW. Code that holds this object as a
		/// REVIEW and reads REVIEW._Entity gets the parent entity name.
		/// </summary>
		public new const System.String ObjectDescription 			        = @"Отзыв с сайта";
		public new const System.String _Entity 					            = @"DORVEZO.SITE_REVIEW";
		#region Конструкторы
		/// <summary>
		/// Passing this class's own _Entity through the protected REVIEW constructor makes a site
		/// review use its own description. The parent's public constructor would bind it to
		/// DORVEZO.REVIEW.
		/// </summary>
		public SITE_REVIEW() : base(_Entity){}
		protected SITE_REVIEW(System.String DataName) : base(DataName){}
		protected SITE_REVIEW(IObjectDescription od, Apartment apartment, Object pkValue) : base (od, apartment, pkValue){}
		protected SITE_REVIEW(SerializationInfo info, StreamingContext context) : base (info, context){}
		#endregion	

		#region Функции реализаци абстрактных функций класса BaseObject
		/// Функция, которую переопределяют производные классы.
		/// Позволяет создать объект-потомок BaseObject конкретного типа той же реализации, что и верущий объект.
		/// <param name="apartment">Тот объект Apartment(объект выборки), результатом которого должен являться создаваемый объект</param>	
		/// <param name="pkValue">Значение первичного ключа создаваемого объекта.
		/// Предназначен для использования при ленивом подчтении свойств, позволяет быстро"сцепить" необходимый объект с основным</param>
		/// <returns>Вновь созданный БЕЗ свойств (БЕЗ обращения к БД!) объект</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			// Overridden again so that lazily created site reviews stay SITE_REVIEW instead of
			// falling back to REVIEW.
			return new SITE_REVIEW(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new SITE_REVIEW(DataName);
		}

		#endregion
		
	}

	[System.Serializable]
	public class CLIENT : DORVEZODataObject
	{
		public const System.String aClientID 					            = @"ClientID";
		public const System.String aOGRN 						            = @"OGRN";
		public const System.String aINN 						            = @"INN";
		public const System.String aKPP 						            = @"KPP";
		public const System.String aName 						            = @"Name";
		public const System.String pAddress 					            = @"Address";
		public const System.String ObjectDescription 			            = @"Клиент";
		public static readonly StepString siaClientID 			            = new StepString(@"ClientID");
		public static readonly StepString siaOGRN 				            = new StepString(@"OGRN");
		public static readonly StepString siaINN 				            = new StepString(@"INN");
		public static readonly StepString siaKPP 				            = new StepString(@"KPP");
		public static readonly StepString siaName 				            = new StepString(@"Name");
		public static readonly StepString sipAddress 			            = new StepString(@"Address");
		public const System.String _Entity 						            = @"DORVEZO.CLIENT";
		#region Конструкторы
		public CLIENT() : base(_Entity){}
		protected CLIENT(System.String DataName) : base(DataName){}
		protected CLIENT(IObjectDescription od, Apartment apartment, Object pkValue) : base (od, apartment, pkValue){}
		protected CLIENT(SerializationInfo info, StreamingContext context) : base (info, context){}
		#endregion	

		#region Функции реализаци абстрактных функций класса BaseObject
		/// Функция, которую переопределяют производные классы.
		/// Позволяет создать объект-потомок BaseObject конкретного типа той же реализации, что и верущий объект.
		/// <param name="apartment">Тот объект Apartment(объект выборки), результатом которого должен являться создаваемый объект</param>	
		/// <param name="pkValue">Значение первичного ключа создаваемого объекта.
		/// Предназначен для использования при ленивом подчтении свойств, позволяет быстро"сцепить" необходимый объект с основным</param>
		/// <returns>Вновь созданный БЕЗ свойств (БЕЗ обращения к БД!) объект</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new CLIENT(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new CLIENT(DataName);
		}

		#endregion
						
		#region Поля
		/// <summary>
		/// Поле доступа к значению атрибута "Идентификатор Клиент".   	
		/// </summary>	
		public GuidField ClientID
		{
			get {return ((GuidField) (Fields[aClientID]));}
		}		
		/// <summary>
		/// Поле доступа к значению атрибута "ОГРН".   	
		/// </summary>	
		public StringField OGRN
		{
			get {return ((StringField) (Fields[aOGRN]));}
		}	
		/// <summary>
		/// Поле доступа к значению атрибута "ИНН".   	
		/// </summary>	
		public StringField INN
		{
			get {return ((StringField) (Fields[aINN]));}
		}	
		/// <summary>
		/// Поле доступа к значению атрибута "КПП".   	
		/// </summary>	
		public StringField KPP
		{
			get {return ((StringField) (Fields[aKPP]));}
		}	
		/// <summary>
		/// Поле доступа к значению атрибута "Наименование".   	
		/// </summary>	
		public StringField Name
		{
			get {return ((StringField) (Fields[aName]));}
		}	
		/// <summary>
		/// Получение объекта неопределенного типа по ссылке "Address".
		/// </summary>
		/// <returns>
		/// Объект "Address" ссылки "Address"
		/// </returns>
		public ADDRESS Address
		{
			get {return  ((ADDRESS) (Fields[pAddress].Value));}
			set {Fields[pAddress].Value = value;}
		} 
		
		#endregion					
	}

	[System.Serializable]
	public class PRODUCT : DORVEZODataObject
	{
		public const System.String aProductID 					            = @"ProductID";
		public const System.String aName 						            = @"Name";
		public const System.String aIsActive 					            = @"IsActive";
		public const System.String aOrderNum 					            = @"OrderNum";
		public const System.String aAbout 						            = @"About";
		public const System.String pProduct 					            = @"Product";
		public const System.String ObjectDescription 			            = @"Продукт";
		public static readonly StepString siaProductID 			            = new StepString(@"ProductID");
		public static readonly StepString siaName 				            = new StepString(@"Name");
		public static readonly StepString siaIsActive 			            = new StepString(@"IsActive");
		public static readonly StepString siaOrderNum 			            = new StepString(@"OrderNum");
		public static readonly StepString siaAbout 				            = new StepString(@"About");
		public static readonly StepString sipProduct 			            = new StepString(@"Product");
		public const System.String _Entity 						            = @"DORVEZO.PRODUCT";
		#region Конструкторы
		public PRODUCT() : base(_Entity){}
		protected PRODUCT(System.String DataName) : base(DataName){}
		protected PRODUCT(IObjectDescription od, Apartment apartment, Object pkValue) : base (od, apartment, pkValue){}
		protected PRODUCT(SerializationInfo info, StreamingContext context) : base (info, context){}
		#endregion	

		#region Функции реализаци абстрактных функций класса BaseObject
		/// Функция, которую переопределяют производные классы.
		/// Позволяет создать объект-потомок BaseObject конкретного типа той же реализации, что и верущий объект.
		/// <param name="apartment">Тот объект Apartment(объект выборки), результатом которого должен являться создаваемый объект</param>	
		/// <param name="pkValue">Значение первичного ключа создаваемого объекта.
		/// Предназначен для использования при ленивом подчтении свойств, позволяет быстро"сцепить" необходимый объект с основным</param>
		/// <returns>Вновь созданный БЕЗ свойств (БЕЗ обращения к БД!) объект</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new PRODUCT(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new PRODUCT(DataName);
		}

		#endregion
						
		#region Поля
		/// <summary>
		/// Поле доступа к значению атрибута "Идентификатор Продукты ".   	
		/// </summary>	
		public GuidField ProductID
		{
			get {return ((GuidField) (Fields[aProductID]));}
		}		
		/// <summary>
		/// Поле доступа к значению атрибута "Наименование".   	
		/// </summary>	
		public StringField Name
		{
			get {return ((StringField) (Fields[aName]));}
		}	
		/// <summary>
		/// Поле доступа к значению атрибута объекта  "Активный".  	
		/// </summary>			
		public BoolField IsActive
		{
			get {return ((BoolField) (Fields[aIsActive]));}
		} 
		/// <summary>
		/// Поле доступа к значению атрибута объекта  "Сортировка".  	
		/// </summary>			
		public IntField OrderNum
		{
			get {return ((IntField) (Fields[aOrderNum]));}
		} 
		/// <summary>
		/// Поле доступа к значению атрибута объекта.   	
		/// </summary>	
		public StringField About
		{
			get {return ((StringField) (Fields[aAbout]));}
		}	
		/// <summary>
		/// Получение объекта неопределенного типа по ссылке "Product".
		/// </summary>
		/// <returns>
		/// Объект "Product" ссылки "Product"
		/// </returns>
		public PRODUCT Product
		{
			// A product can reference another PRODUCT of the same type, so chains of products are
			// possible. Code that walks this reference should allow for a cycle.
			get {return  ((PRODUCT) (Fields[pProduct].Value));}
			set {Fields[pProduct].Value = value;}
		} 
		
		#endregion					
	}

	[System.Serializable]
	public class PRODUCT_FILE : VCLib.Entities.FILE
	{
		public const System.String aCreationDT 					            = @"CreationDT";
		public const System.String aIsActive 					            = @"IsActive";
		public const System.String aOrderNum 					            = @"OrderNum";
		public const System.String aFileSize 					            = @"FileSize";
		public const System.String chFileType 					            = @"FileType";
		public const System.String pProduct 					            = @"Product";
		public const System.String ObjectDescription 			            = @"Файл, связанный с продуктом";
		public static readonly StepString siaCreationDT 		            = new StepString(@"CreationDT");
		public static readonly StepString siaIsActive 			            = new StepString(@"IsActive");
		public static readonly StepString siaOrderNum 			            = new StepString(@"OrderNum");
		public static readonly StepString siaFileSize 			            = new StepString(@"FileSize");
		public static readonly StepString sichFileType 			            = new StepString(@"FileType");
		public static readonly StepString sipProduct 			            = new StepString(@"Product");
		public const System.String _Entity 						            = @"DORVEZO.PRODUCT_FILE";
		#region Конструкторы
		public PRODUCT_FILE() : base(_Entity){}
		protected PRODUCT_FILE(System.String DataName) : base(DataName){}
		protected PRODUCT_FILE(IObjectDescription od, Apartment apartment, Object pkValue) : base (od, apartment, pkValue){}
		protected PRODUCT_FILE(SerializationInfo info, StreamingContext context) : base (info, context){}
		#endregion	

		#region Функции реализаци абстрактных функций класса BaseObject
		/// Функция, которую переопределяют производные классы.
		/// Позволяет создать объект-потомок BaseObject конкретного типа той же реализации, что и верущий объект.
		/// <param name="apartment">Тот объект Apartment(объект выборки), результатом которого должен являться создаваемый объект</param>	
		/// <param name="pkValue">Значение первичного ключа создаваемого объекта.
		/// Предназначен для использования при ленивом подчтении свойств, позволяет быстро"сцепить" необходимый объект с основным</param>
		/// <returns>Вновь созданный БЕЗ свойств (БЕЗ обращения к БД!) объект</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new PRODUCT_FILE(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new PRODUCT_FILE(DataName);
		}

		#endregion
		
		#region Коды значений перечисления FileType
		/// <summary>
		/// The file type codes run in sequence from 0 to 4. The value stored in FileType is one of
		/// these codes.
		/// </summary>
		public static class _FileType
		{
            //Логотип
            public const int _0 = 0;
            //Маленькая картинка
            public const int _1 = 1;
            //Большая картинка
            public const int _2 = 2;
            //Документ
            public const int _3 = 3;
            //Кнопка
            public const int _4 = 4;
		}
		#endregion
	
		#region Поля
		/// <summary>
		/// Поле доступа к значению атрибута объекта  "Дата создания".  	
		/// </summary>			
		public DateTimeField CreationDT
		{
			get {return ((DateTimeField) (Fields[aCreationDT]));}
		} 
		/// <summary>
		/// Поле доступа к значению атрибута объекта  "Активный".  	
		/// </summary>			
		public BoolField IsActive
		{
			get {return ((BoolField) (Fields[aIsActive]));}
		} 
		/// <summary>
		/// Поле доступа к значению атрибута объекта  "Сортировка".  	
		/// </summary>			
		public IntField OrderNum
		{
			get {return ((IntField) (Fields[aOrderNum]));}
		} 
		/// <summary>
		/// Поле доступа к значению атрибута объекта  "Размер файла".  	
		/// </summary>			
		public DecimalField FileSize
		{
			get {return ((DecimalField) (Fields[aFileSize]));}
		} 
		/// <summary>
		/// Поле доступа к значению перечислимого атрибута.
		/// </summary>					
		public ChoiceField FileType 
		{ 
			get {return ((ChoiceField) (Fields[chFileType])); } 
		}	
		/// <summary>
		/// Получение объекта неопределенного типа по ссылке "Product".
		/// </summary>
		/// <returns>
		/// Объект "Product" ссылки "Product"
		/// </returns>
		public PRODUCT Product
		{
			get {return  ((PRODUCT) (Fields[pProduct].Value));}
			set {Fields[pProduct].Value = value;}
		} 
		
		#endregion					
	}

	[System.Serializable]
	public class PRODUCT_SERVICE_TYPE : DORVEZODataObject
	{
		public const System.String aProductServiceTypeID 		            = @"ProductServiceTypeID";
		public const System.String pProduct 					            = @"Product";
		public const System.String pRemoteServerServiceType 	            = @"RemoteServerServiceType";
		/// <summary>
		/// A link entity: each record pairs one product with one remote server service type.
		/// </summary>
		public const System.String ObjectDescription 			            = @"Связка продукта с сервисом на удаленном сервере";
		public static readonly StepString siaProductServiceTypeID 	        = new StepString(@"ProductServiceTypeID");
		public static readonly StepString sipProduct 			            = new StepString(@"Product");
		public static readonly StepString sipRemoteServerServiceType 	    = new StepString(@"RemoteServerServiceType");
		public const System.String _Entity 						            = @"DORVEZO.PRODUCT_SERVICE_TYPE";
		#region Конструкторы
		public PRODUCT_SERVICE_TYPE() : base(_Entity){}
		protected PRODUCT_SERVICE_TYPE(System.String DataName) : base(DataName){}
		protected PRODUCT_SERVICE_TYPE(IObjectDescription od, Apartment apartment, Object pkValue) : base (od, apartment, pkValue){}
		protected PRODUCT_SERVICE_TYPE(SerializationInfo info, StreamingContext context) : base (info, context){}
		#endregion	

		#region Функции реализаци абстрактных функций класса BaseObject
		/// Функция, которую переопределяют производные классы.
		/// Позволяет создать объект-потомок BaseObject конкретного типа той же реализации, что и верущий объект.
		/// <param name="apartment">Тот объект Apartment(объект выборки), результатом которого должен являться создаваемый объект</param>	
		/// <param name="pkValue">Значение первичного ключа создаваемого объекта.
		/// Предназначен для использования при ленивом подчтении свойств, позволяет быстро"сцепить" необходимый объект с основным</param>
		/// <returns>Вновь созданный БЕЗ свойств (БЕЗ обращения к БД!) объект</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new PRODUCT_SERVICE_TYPE(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new PRODUCT_SERVICE_TYPE(DataName);
		}

		#endregion
						
		#region Поля
		/// <summary>
		/// Поле доступа к значению атрибута "Идентификатор ProductServiceType".   	
		/// </summary>	
		public GuidField ProductServiceTypeID
		{
			get {return ((GuidField) (Fields[aProductServiceTypeID]));}
		}		
		/// <summary>
		/// Получение объекта неопределенного типа по ссылке "Product".
		/// </summary>
		/// <returns>
		/// Объект "Product" ссылки "Product"
		/// </returns>
		public PRODUCT Product
		{
			get {return  ((PRODUCT) (Fields[pProduct].Value));}
			set {Fields[pProduct].Value = value;}
		} 
		/// <summary>
		/// Получение объекта неопределенного типа по ссылке "RemoteServerServiceType".
		/// </summary>
		/// <returns>
		/// Объект "RemoteServerServiceType" ссылки "RemoteServerServiceType"
		/// </returns>
		public REMOTE_SERVER_SERVICE_TYPE RemoteServerServiceType
		{
			get {return  ((REMOTE_SERVER_SERVICE_TYPE) (Fields[pRemoteServerServiceType].Value));}
			set {Fields[pRemoteServerServiceType].Value = value;}
		} 
		
		#endregion					
	}

	[System.Serializable]
	public class REGION_OBJECT : DORVEZODataObject
	{
		public const System.String aRegionObjectID 				            = @"RegionObjectID";
		public const System.String aName 						            = @"Name";
		public const System.String aNumber 						            = @"Number";
		public const System.String chType 						            = @"Type";
		public const System.String pCyrizoRegion 				            = @"CyrizoRegion";
		public const System.String ObjectDescription 			            = @"Обьект внедрения ";
		public static readonly StepString siaRegionObjectID 	            = new StepString(@"RegionObjectID");
		public static readonly StepString siaName 				            = new StepString(@"Name");
		public static readonly StepString siaNumber 			            = new StepString(@"Number");
		public static readonly StepString sichType 				            = new StepString(@"Type");
		public static readonly StepString sipCyrizoRegion 	            = new StepString(@"CyrizoRegion");
		public const System.String _Entity 						            = @"DORVEZO.REGION_OBJECT";
		#region Конструкторы
		public REGION_OBJECT() : base(_Entity){}
		protected REGION_OBJECT(System.String DataName) : base(DataName){}
		protected REGION_OBJECT(IObjectDescription od, Apartment apartment, Object pkValue) : base (od, apartment, pkValue){}
		protected REGION_OBJECT(SerializationInfo info, StreamingContext context) : base (info, context){}
		#endregion	

		#region Функции реализаци абстрактных функций класса BaseObject
		/// Функция, которую переопределяют производные классы.
		/// Позволяет создать объект-потомок BaseObject конкретного типа той же реализации, что и верущий объект.
		/// <param name="apartment">Тот объект Apartment(объект выборки), результатом которого должен являться создаваемый объект</param>	
		/// <param name="pkValue">Значение первичного ключа создаваемого объекта.
		/// Предназначен для использования при ленивом подчтении свойств, позволяет быстро"сцепить" необходимый объект с основным</param>
		/// <returns>Вновь созданный БЕЗ свойств (БЕЗ обращения к БД!) объект</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new REGION_OBJECT(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new REGION_OBJECT(DataName);
		}

		#endregion
		
		#region Коды значений перечисления Type
		/// <summary>
		/// The region object type codes run in sequence from 0 to 4.
		/// </summary>
		public static class _Type
		{
            //Обь
            public const int _0 = 0;
            //Региональный центр
            public const int _1 = 1;
            //Районный центр
            public const int _2 = 2;
            //Филиал МЦ
            public const int _3 = 3;
            //Поликлиника
            public const int _4 = 4;
		}
		#endregion
	
		#region Поля
		/// <summary>
		/// Поле доступа к значению атрибута "Идентификатор Регион ".   	
		/// </summary>	
		public GuidField RegionObjectID
		{
			get {return ((GuidField) (Fields[aRegionObjectID]));}
		}		
		/// <summary>
		/// Поле доступа к значению атрибута "Наименование".   	
		/// </summary>	
		public StringField Name
		{
			get {return ((StringField) (Fields[aName]));}
		}	
		/// <summary>
		/// Поле доступа к значению атрибута объекта  "Номер".  	
		/// </summary>			
		public IntField Number
		{
			get {return ((IntField) (Fields[aNumber]));}
		} 
		/// <summary>
		/// Поле доступа к значению перечислимого атрибута.
		/// </summary>					
		public ChoiceField Type 
		{ 
			get {return ((ChoiceField) (Fields[chType])); } 
		}	
		/// <summary>
		/// Получение объекта неопределенного типа по ссылке "CyrizoRegion".
		/// </summary>
		/// <returns>
		/// Объект "CyrizoRegion" ссылки "CyrizoRegion"
		/// </returns>
		public CYRIZO_REGION CyrizoRegion
		{
			get {return  ((CYRIZO_REGION) (Fields[pCyrizoRegion].Value));}
			set {Fields[pCyrizoRegion].Value = value;}
		} 
		
		#endregion					
	}

	[System.Serializable]
	public class REMOTE_SERVER_SERVICE : DORVEZODataObject
	{
		public const System.String aRemoteServerServiceID 		            = @"RemoteServerServiceID";
		public const System.String pRemoteServers 				            = @"RemoteServers";
		public const System.String pRemoteServerServiceType 	            = @"RemoteServerServiceType";
		/// <summary>
		/// A link entity: each record pairs one remote server with one service type.
		/// </summary>
		public const System.String ObjectDescription 			            = @"Связка удаленного сервера с сервисами";
		public static readonly StepString siaRemoteServerServiceID 	        = new StepString(@"RemoteServerServiceID");
		public static readonly StepString sipRemoteServers 		            = new StepString(@"RemoteServers");
		public static readonly StepString sipRemoteServerServiceType 	    = new StepString(@"RemoteServerServiceType");
		public const System.String _Entity 						            = @"DORVEZO.REMOTE_SERVER_SERVICE";
		#region Конструкторы
		public REMOTE_SERVER_SERVICE() : base(_Entity){}
		protected REMOTE_SERVER_SERVICE(System.String DataName) : base(DataName){}
		protected REMOTE_SERVER_SERVICE(IObjectDescription od, Apartment apartment, Object pkValue) : base (od, apartment, pkValue){}
		protected REMOTE_SERVER_SERVICE(SerializationInfo info, StreamingContext context) : base (info, context){}
		#endregion	

		#region Функции реализаци абстрактных функций класса BaseObject
		/// Функция, которую переопределяют производные классы.
		/// Позволяет создать объект-потомок BaseObject конкретного типа той же реализации, что и верущий объект.
		/// <param name="apartment">Тот объект Apartment(объект выборки), результатом которого должен являться создаваемый объект</param>	
		/// <param name="pkValue">Значение первичного ключа создаваемого объекта.
		/// Предназначен для использования при ленивом подчтении свойств, позволяет быстро"сцепить" необходимый объект с основным</param>
		/// <returns>Вновь созданный БЕЗ свойств (БЕЗ обращения к БД!) объект</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new REMOTE_SERVER_SERVICE(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new REMOTE_SERVER_SERVICE(DataName);
		}

		#endregion
						
		#region Поля
		/// <summary>
		/// Поле доступа к значению атрибута "Идентификатор RemoteServerService".   	
		/// </summary>	
		public GuidField RemoteServerServiceID
		{
			get {return ((GuidField) (Fields[aRemoteServerServiceID]));}
		}		
		/// <summary>
		/// Получение объекта неопределенного типа по ссылке "RemoteServers".
		/// </summary>
		/// <returns>
		/// Объект "RemoteServers" ссылки "RemoteServers"
		/// </returns>
		public REMOTE_SERVERS RemoteServers
		{
			get {return  ((REMOTE_SERVERS) (Fields[pRemoteServers].Value));}
			set {Fields[pRemoteServers].Value = value;}
		} 
		/// <summary>
		/// Получение объекта неопределенного типа по ссылке "RemoteServerServiceType".
		/// </summary>
		/// <returns>
		/// Объект "RemoteServerServiceType" ссылки "RemoteServerServiceType"
		/// </returns>
		public REMOTE_SERVER_SERVICE_TYPE RemoteServerServiceType
		{
			get {return  ((REMOTE_SERVER_SERVICE_TYPE) (Fields[pRemoteServerServiceType].Value));}
			set {Fields[pRemoteServerServiceType].Value = value;}
		} 
		
		#endregion					
	}

}
