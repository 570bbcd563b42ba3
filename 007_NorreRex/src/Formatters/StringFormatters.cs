/*
 * Provides custom date and time formatting, chosen by single-digit format codes. Each class
 * answers GetFormat with itself only when asked for ICustomFormatter. It can therefore be passed
 * as the provider to String.Format and receive the code from a placeholder such as {0:3}.
 */
namespace NorreRex.Formatters
{
	using System;
	
	[Serializable]
	public class BiomeDateFormatter : IFormatProvider, ICustomFormatter
	{
		public object GetFormat(Type formatType)
		{
			if(formatType == typeof(ICustomFormatter))
			{ return this;}
			return null;
		}

		/// <summary>
		/// The argument is unboxed to DateTime, so a value of any other type throws
		/// InvalidCastException and null throws NullReferenceException. Codes outside 0 to 7,
		/// including a null format, use the current culture's short date pattern.
		/// </summary>
		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			var defaultShortDateFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
			
			var dateValue = (DateTime)arg;
			
			// A trace warning is written on every call, before the format code is checked.
			Helpers.TraceFileHelper.Warning("Formatting Time!!");
			
			switch(format)
			{
				case "0":
					return dateValue.ToString("MM/dd/yy");
				case "1":
					return dateValue.ToString("MM/dd/yyyy");
				case "2":
					return dateValue.ToString("M/d/yy");
				case "3":
					return dateValue.ToString("M/d/yyyy");
				case "4":
					return dateValue.ToString("MMMM d, yyyy");
				case "5":
					return dateValue.ToString("dddd - MM/dd/yy");
				case "6":
					return dateValue.ToString("dddd - MM/dd/yyyy");
				case "7":
					return dateValue.ToString("dddd - MMMM dd, yyyy");
				default:
					return dateValue.ToString(defaultShortDateFormat);
			}
		}
	}
	
	[Serializable]
	public class BiomeDateTimeFormatter : IFormatProvider, ICustomFormatter
	{
		public object GetFormat(Type formatType)
		{
			if(formatType == typeof(ICustomFormatter))
			{ return this;}
			return null;
		}

		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			// Every call throws NotSupportedException, so formatting fails whenever this class is
			// the provider.
			throw new NotSupportedException();
		}
	}
	
	[Serializable]
	public class BiomeTimeFormatter : IFormatProvider, ICustomFormatter
	{
		public object GetFormat(Type formatType)
		{
			if(formatType == typeof(ICustomFormatter))
			{ return this;}
			return null;
		}

		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			var dateValue = (DateTime)arg;

			switch(format)
			{
				case "0":
					return dateValue.ToString("h:mm tt");
				case "1":
					return dateValue.ToString("h:mm:ss tt");
				case "2":
					return dateValue.ToString("h:mm:ss.ff tt");
				case "3":
					return dateValue.ToString("HH:mm");
				case "4":
					return dateValue.ToString("HH:mm:ss");
				case "5":
					return dateValue.ToString("HH:mm:ss.ff");
				// Unlisted codes fall back to ToShortTimeString, whose output follows the current
				// culture.
				default:
					return dateValue.ToShortTimeString();
			}
		}
	}
}
