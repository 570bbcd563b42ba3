#region Includes

using System.Collections.Generic;

#endregion

namespace NorreRex.Indexing.Objects
{
	#region Class - Shards
	public class Shards
	{
		#region Properties
		public int total { get; set; }
		public int successful { get; set; }
		public int failed { get; set; }
		#endregion
	}
	#endregion

	#region Class - Hits<T>
	public class Hits<T> where T : class
	{
		#region Properties
		public int total { get; set; }
		public double? max_score { get; set; }

		public List<T> hits { get; set; }
		#endregion
	}
	#endregion

	#region Class - Hit<T>
	public class Hit<T> where T : class
	{
		#region Properties
		/// <summary>
		/// Index the document was found in
		/// </summary>
		public string _index { get; set; }

		/// <summary>
		/// Document type
		/// </summary>
		public string _type { get; set; }

		/// <summary>
		/// Document's unique ID in Index
		/// </summary>
		public string _id { get; set; }

		/// <summary>
		/// The Score.
		/// </summary>
		public string _score { get; set; }

		/// <summary>
		/// Actual Document
		/// </summary>
		public T _source { get; set; }
		#endregion
	}
	#endregion

	#region Class - ElasticResults<T>
	public class ElasticResults<T> where T : class
	{
		#region Properties
		public string took { get; set; }
		public bool timed_out { get; set; }
		public Shards _shards { get; set; }
		public Hits<Hit<T>> hits { get; set; }
		#endregion
	}
	#endregion
}
