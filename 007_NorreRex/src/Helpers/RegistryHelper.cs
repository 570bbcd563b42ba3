/*
 * Stores named settings as strings in one private SharedPreferences file, under slash-joined keys
 * built from a root constant, the app name, an optional subkey and the value name. Machine and
 * user values differ only in that root constant. Initialize must run first: until then every write
 * is skipped and every load returns null.
 */
using Android.Content;
using System.IO;
using Android.App;

namespace NorreRex.Helpers
{
	public static class RegistryHelper
	{
		const string ROOT_PATH = @"ROOTPATH";
		const string ROOT_MACHINE_PATH = @"ROOTMACHINEPATH";
		public const string ME_SOFTWARE_USER_PATH = @"MESOFTWAREUSER";

		public static ISharedPreferences SharedPreferences { get; set; }

		/// <summary>
		/// Only the first call, while the preferences are still unset, opens the file; later calls
		/// keep the existing instance.
		/// </summary>
		public static void Initialize(Activity _activity)
		{
			if ( SharedPreferences == null )
			{
				SharedPreferences = _activity.GetSharedPreferences( "ME_REG" , FileCreationMode.Private );
			}
		}

		/// <summary>
		/// Example: Save("App", "Width", 5) writes "5" under "ROOTPATH/App/Width", because
		/// Path.Combine joins with '/' on Android. A null value is logged as a warning and not
		/// stored. The other Save and SaveToMachine overloads call ToString on it and throw
		/// NullReferenceException instead.
		/// </summary>
		public static void Save( string _strAppName , string _strValueName , object _objValue )
		{
			string keyName = Path.Combine(ROOT_PATH , _strAppName );
			if ( _objValue != null )
			{
				WritePreference(keyName , _strValueName , _objValue.ToString());
			}
			else
			{
				TraceFileHelper.Warning( "Value {0} was not saved to registry" , _strValueName );
			}
		}
		public static void SaveToMachine( string _strAppName , string _strValueName , object _objValue )
		{
			WritePreference( Path.Combine( ROOT_MACHINE_PATH , _strAppName ) , _strValueName , _objValue.ToString() );
		}
		public static void Save( string _strAppName , string _strSubKeyPath , string _strValueName , object _objValue )
		{
			WritePreference( Path.Combine( Path.Combine(ROOT_PATH , _strAppName ) , _strSubKeyPath ) , _strValueName , _objValue.ToString() );
		}
		public static void SaveToMachine( string _strAppName , string _strSubKeyPath , string _strValueName , object _objValue )
		{
			WritePreference( Path.Combine( Path.Combine( ROOT_MACHINE_PATH , _strAppName ) , _strSubKeyPath ) , _strValueName , _objValue.ToString() );
		}
		/// <summary>
		/// Returns the stored string, or null when the key is missing or Initialize has not run.
		/// </summary>
		public static object Load( string _strAppName , string _strValueName)
		{
			return GetPreference(Path.Combine(ROOT_PATH,_strAppName),_strValueName,null);
		}
		/// <summary>
		/// The stored string must pass bool.TryParse ("True" or "false" in any case). Anything
		/// else, or a missing value, returns _default.
		/// </summary>
		public static bool LoadBool( string _strAppName , string _strValueName , bool _default )
		{
			bool value;
			object stored = Load( _strAppName , _strValueName );
			return stored != null && bool.TryParse( stored.ToString() , out value ) ? value : _default;
		}
		public static object LoadFromMachine( string _strAppName , string _strValueName )
		{
			return GetPreference( Path.Combine( ROOT_MACHINE_PATH , _strAppName ) , _strValueName , null );
		}


		/// <summary>
		/// True when the machine registry (HKEY_LOCAL_MACHINE) holds the key, such as an installed
		/// product's key.
		/// </summary>
		public static bool IsSoftwareKeyPresent( string _strKeyPath )
		{
			using ( var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( _strKeyPath ) )
			{
				return key != null;
			}
		}

		/// <summary>
		/// Each call opens its own editor and commits synchronously, so every value is persisted on
		/// its own.
		/// </summary>
		static void WritePreference(string _keyName, string _location, string _value)
		{
			if ( SharedPreferences != null )
			{
				string key = Path.Combine( _keyName , _location );
				var prefEditor = SharedPreferences.Edit();
				prefEditor.PutString( key , _value );

				prefEditor.Commit();
			}
		}

		static string GetPreference( string _keyName , string _location, string _value )
		{
			if ( SharedPreferences != null )
			{
				string key = Path.Combine( _keyName , _location );
				string data = SharedPreferences.GetString( key , _value );

				return data;
			}
			return _value;
		}
	}
}
