namespace NorreRex.LocalStorage.LocalStorage
{
	/// <summary>The storage medium.</summary>
	public enum StorageMedium
	{
		/// <summary>The biome archive.</summary>
		BiomeArchive,

		/// <summary>The d b.</summary>
		DB,

		/// <summary>The file system.</summary>
		FileSystem,

		/// <summary>The file system in file.</summary>
		FileSystemInFile,

		/// <summary>The zip.</summary>
		Zip
	}
}
