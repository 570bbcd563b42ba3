/*
 * Declares, through NEST attribute mapping, the Elasticsearch document shapes for accounts, the
 * enterprises nested in them, document instances and verticals. Each type uses its guid string as
 * the document id. Per field, its attribute sets whether the value is kept as one exact term or
 * analyzed as text. Each type also has a Delete flag that the mapping ignores, so it stays on the
 * object without being indexed.
 */
using System;
using System.Collections.Generic;
using Nest;

namespace NorreRex.Objects
{
	[ElasticsearchType(IdProperty = "guid", Name = "account")]
	public class ElasticAccount
	{
		[ElasticsearchType(IdProperty = "guid", Name = "enterprise")]
		public class ElasticAccountEnterprise
		{
			/// <summary>
			/// Not analyzed, so ids and vertical keys match only as whole exact strings in term
			/// queries.
			/// </summary>
			[String(Index = FieldIndexOption.NotAnalyzed)]
			public string guid { get; set; }
			[String(Index = FieldIndexOption.NotAnalyzed)]
			public string keysetguid { get; set; }
			[String(Index = FieldIndexOption.NotAnalyzed)]
			public string vertical { get; set; }
		}
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string guid { get; set; }
		/// <summary>
		/// A bare String attribute leaves the name and owner fields analyzed, so they can be
		/// matched by individual words rather than only by their exact value.
		/// </summary>
		[String]
		public string name { get; set; }
		[String]
		public string owner_email { get; set; }
		[String]
		public string owner_firstname { get; set; }
		[String]
		public string owner_lastname { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string status { get; set; }
		/// <summary>
		/// Nullable, so an unknown trial state stays null rather than reading as false.
		/// </summary>
		[Boolean]
		public bool? ontrial { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
        public string suspend_reason { get; set; }
		[Date]
        public DateTime? suspend_datetime { get; set; }
        [Date]
		public DateTime? trial_expiration { get; set; }
		[Number]
		public double discount { get; set; }
		[Date]
        public DateTime? created_datetime { get; set; }
		/// <summary>
		/// Mapped as nested so each enterprise's guid, keyset and vertical stay paired within one
		/// query match; IncludeInAll also copies their values into the catch-all field.
		/// </summary>
		[NestedAttribute(IncludeInAll=true)]
		public IList<ElasticAccountEnterprise> Enterprises { get; set; }
		/// <summary>
		/// Ignore keeps this flag out of the mapping and the indexed document, so it exists only on
		/// the object.
		/// </summary>
		[String(Ignore=true)]
		public bool Delete { get; set; }
	}

	[ElasticsearchType(IdProperty = "guid", Name = "docinstance")]
	public class ElasticAccountDocInstance
	{
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string accountguid { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string keysetguid { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string vertguid { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string doctypeguid { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string guid { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string created_userguid { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string modified_userguid { get; set; }
		[Date]
		public DateTime? created_datetime { get; set; }
		[Date]
		public DateTime? modified_datetime { get; set; }
		[String]
		public string created_deviceid { get; set; }
		[String]
		public string modified_deviceid { get; set; }
		[Boolean]
		public bool? active { get; set; }
		/// <summary>
		/// Kept as one exact string, so a row version compares as a whole value.
		/// </summary>
		[String(Index = FieldIndexOption.NotAnalyzed)]
        public string rowversion { get; set; }
		[String(Ignore = true)]
		public bool Delete { get; set; }
	}

	[ElasticsearchType(IdProperty = "guid", Name = "vertical")]
	public class ElasticVertical
	{
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string guid { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string name { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string description { get; set; }
		/// <summary>
		/// Setupfee is mapped as an exact string rather than a number, so it is matched as text,
		/// not compared numerically.
		/// </summary>
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string setupfee { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string imageurl { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string informationurl { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string hardwareurl { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string paymenturl { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string iosappurl { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string androidappurl { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string appurlscheme { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string pricingimageurl { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string verticaldisplayname { get; set; }
		[String(Index = FieldIndexOption.NotAnalyzed)]
		public string contactemail { get; set; }
		[String(Ignore = true)]
		public bool Delete { get; set; }
	}
}
