namespace DalviTor
{
	/// <summary>
	/// Skin paths that several pages share.
	/// </summary>
	public static class Locator
	{
		/// <summary>
		/// The header images (the login logo, the home screen image).
		/// </summary>
		public const string COMMON_IMG_HEADER = @"Common\Headers\Images";

		/// <summary>
		/// The login pages' dialog texts: the wait, failure, caching and reset messages.
		/// </summary>
		public const string LOGIN_PAGE_DIALOG = @"PageBase\pLogin\Dialog";
	}
}
