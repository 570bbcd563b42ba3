namespace NorreRex.LocalStorage.DAOs
{
	/// <summary>
	/// The get type.
	/// </summary>
	public enum DataObjectGetType
	{
		/// <summary>The none.</summary>
		None = 0,

		/// <summary>The normal.</summary>
		Normal = 1,

		/// <summary>The lite.</summary>
		Lite = 2,

		/// <summary>The ultra lite.</summary>
		UltraLite = 3,

		/// <summary>The normal agg.</summary>
		NormalAgg = 4,

		/// <summary>The lite agg.</summary>
		LiteAgg = 5,

		/// <summary>The ultra lite agg.</summary>
		UltraLiteAgg = 6,

		// Other names the callers use for the column sets above.
		Full = Normal,
		Standard = Normal,
		Data = Normal,
		All = Normal,
		ActiveOnly = Normal,
		CurrentVersion = Normal,
		Immutable = Normal,
		PreferCache = Normal,
		SystemData = Normal,
		Light = Lite,
		SkeletonWithData = Lite,
		UltraLight = UltraLite,
		Abstract = Normal,
		ImageIds = UltraLite,
		Aggregate = NormalAgg,
		LiteAggregateAndData = LiteAgg,
		SkeletonWithDataAndAggregate = LiteAgg,
	}
}
