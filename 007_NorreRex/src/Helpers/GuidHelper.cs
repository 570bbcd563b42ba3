using System;
using System.Text;
using System.Linq;

using NorreRex.Objects;
using System.Security.Cryptography;

namespace NorreRex.Helpers;

public static class GuidHelper
{
    private const string GUID_CHECK = "[A-Z0-9]{32}|[A-Z0-9]{8}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{12}|\\([A-Z0-9]{8}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{12}\\)|\\{[A-Z0-9]{8}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{12}\\}";

    public static bool IsValidGuidString(this string _guidString)
    {
        Guid guid;

        return Guid.TryParse(_guidString, out guid);
    }

    /// <summary>
    /// Guid.Empty counts as empty, the same as null.
    /// </summary>
    public static bool IsNullOrEmpty(this Guid? _guid)
    {
        if (_guid != null && _guid != Guid.Empty)
            return false;

        return true;
    }

    public static string GetGuidOrNull(this Guid _guid)
    {
        return GetGuidOrNull((Guid?)_guid);
    }

    public static string GetGuidOrNull(this Guid? _guid)
    {
        // Returns null for Guid.Empty as well as for null.
        if (_guid.IsNullOrEmpty())
            return null;

        return _guid.ToString();
    }

    public static Guid? Parse(string _text)
    {
        if (GuidHelper.IsValidGuidString(_text))
            return new Guid(_text);

        return null;
    }

    /// <summary>
    /// Compares two nullable Guids to see if they are equal.
    /// </summary>
    /// <param name="_value1"></param>
    /// <param name="_value2"></param>
    /// <returns></returns>
    public static bool NullableGuidEqual(Guid? _value1, Guid? _value2)
    {
        //If neither has a value, they match as null
        if (!_value1.HasValue && !_value2.HasValue)
            return true;

        //If one is null and the other has a value, they aren't equal
        if (_value1.HasValue && !_value2.HasValue)
            return false;

        // At this point _value1 is null and _value2 has a value.
        if (!_value1.HasValue)
            return false;

        return _value1.Equals(_value2);
    }

    #region Short GUID converters

    /// <summary>
    /// Gets a shortened version of the string representation of a Guid that does not contain dashes.
    /// </summary>
    /// <param name="_guid">Guid.</param>
    public static string ToShortGuid(this Guid _guid)
    {
        // Sixteen bytes encode to 24 Base64 characters ending in "==". Dropping the padding leaves
        // 22. The byte order is that of ToByteArray, which round-trips through new Guid(byte[]).
        string encoded = Convert.ToBase64String(_guid.ToByteArray());

        // Look-alike characters are swapped for symbols that never occur in Base64, so the swap
        // can be reversed. '/' is kept.
        return encoded.Replace("1", "!")
                      .Replace("l", "@")
                      .Replace("o", "#")
                      .Replace("O", "$")
                      .Replace("0", "%")
                      .Replace("+", "&")
                      .Replace("=", "");
    }

    /// <summary>
    /// Converts a shortened version of the GUID encoding back to a full GUID.
    /// </summary>
    /// <param name="_shortGuid">Short GUID.</param>
    public static Guid ToGuidFromShortGuid(string _shortGuid)
    {
        string encoded = _shortGuid
                    .Replace("!", "1")
                    .Replace("@", "l")
                    .Replace("#", "o")
                    .Replace("$", "O")
                    .Replace("%", "0")
                    .Replace("&", "+");

        // The padding removed by ToShortGuid is restored, and it is always exactly "==" for 16
        // bytes.
        encoded = encoded + "==";

        return new Guid(Convert.FromBase64String(encoded));
    }


    /// <summary>
    /// There are 32 symbols, so each one carries 5 bits. The lookup by index depends on this exact
    /// order.
    /// </summary>
    private static string ValidChars = "QAZ2WSX3EDC4RFV5TGB6YHN7UJM8K9LP";

    /// <summary>
    /// Gets a shortened version of a Guid using 26 characters (only letters and numbers).
    /// </summary>
    /// <param name="_guid">Guid.</param>
    public static string ToShortGuid26(this Guid _guid)
    {
        // 128 bits at 5 bits per symbol gives 26 characters, with the last 2 bits unused. Bits are
        // taken from the low end of each byte first.
        StringBuilder result = new StringBuilder();

        byte b;
        int bitsRemaining = 5;
        int index = 0;

        byte[] guidBytes = _guid.ToByteArray();
        while (index < guidBytes.Length)
        {
            // bitsRemaining counts how many bits of the current byte are still unused, plus 8 when
            // the next byte has been reached.
            if (bitsRemaining > 8) //We have room for all the bits
            {
                b = (byte)(guidBytes[index++] >> (bitsRemaining - 5));
                if (index != guidBytes.Length)
                {
                    b = (byte)((byte)(guidBytes[index] << (16 - bitsRemaining)) >> 3 | b);
                }
                bitsRemaining -= 3;
            }
            else if (bitsRemaining == 8) // we have *just* enough remaining for all the bits...
            {
                b = (byte)(guidBytes[index++] >> 3);
                bitsRemaining -= 3;
            }
            else  // we have less than enough bits for the full 5
            {
                b = (byte)((byte)(guidBytes[index] << (8 - bitsRemaining)) >> 3);
                bitsRemaining += 5;
            }
            result.Append(ValidChars[b]);
        }
        return result.ToString();
    }

    /// <summary>
    /// Converts a shortened Guid using 26 characters back to a Guid.
    /// </summary>
    /// <returns>The guid from short guid26.</returns>
    /// <param name="shortGuid">Short guid.</param>
    public static Guid ToGuidFromShortGuid26(string shortGuid)
    {
        // 26 characters times 5 bits, divided by 8, gives 16 bytes. A shorter string gives a
        // shorter array.
        byte[] returnValue = new byte[(shortGuid.Length * 5) / 8];
        // Upper-casing is needed because the alphabet has only upper-case letters, and IndexOf is
        // case-sensitive.
        shortGuid = shortGuid.ToUpper();
        if (shortGuid.Length < 3)
        {
            returnValue[0] = (byte)((ValidChars.IndexOf(shortGuid[0]) | (ValidChars.IndexOf(shortGuid[1]) << 5)));
            return new Guid(returnValue);
        }

        //Initial 2 byte grab - Write it 1 byte at a time
        int pattern = ValidChars.IndexOf(shortGuid[0]) | (ValidChars.IndexOf(shortGuid[1]) << 5);
        // The first two symbols give 10 bits. Each byte written consumes 8, and symbols are added
        // until at least 8 bits are buffered again.
        int bitsRemaining = 10;
        int shortIndex = 2;

        //For each of the 16 bytes for a Guid
        for (int i = 0; i < returnValue.Length; i++)
        {
            returnValue[i] = (byte)pattern;
            pattern >>= 8;
            bitsRemaining -= 8;

            //Build the rest of the pattern
            for (; bitsRemaining < 8 && shortIndex < shortGuid.Length; bitsRemaining += 5)
            {
                pattern |= (ValidChars.IndexOf(shortGuid[shortIndex++]) << bitsRemaining);
            }
        }
        return new Guid(returnValue);
    }

    /// <summary>
    /// Inserts dashes into a string every x,  number of characters based on _partLength.
    /// </summary>
    /// <returns>The dashes.</returns>
    /// <param name="s">S.</param>
    /// <param name="partLength">Part length.</param>
    public static string InsertDashes(this string s, int partLength)
    {
        if (s == null)
            throw new ArgumentNullException("s");
        if (partLength <= 0)
            throw new ArgumentException("Part length has to be positive.", "partLength");

        var newString = "";
        // For example, "abcdefg" with a part length of 3 gives "abc-def-g", and an empty string
        // stays empty.
        for (var i = 0; i < s.Length; i += partLength)
            newString += s.Substring(i, Math.Min(partLength, s.Length - i)) + "-";

        // The final dash added by the loop is removed.
        if (newString.Length > 0)
            newString = newString.Remove(newString.Length - 1, 1);

        return newString;
    }

    /// <summary>
    /// Try's to parse a Guid, if it fails, returns the default Guid.
    /// </summary>
    /// <param name="_guid">Guid.</param>
    /// <param name="_result">Result.</param>
    /// <param name="_default">Default.</param>
    public static void TryParse(string _guid, out Guid _result, Guid _default)
    {
        // Any parse failure, including null input, gives _default instead of throwing.
        try
        {
            _result = new Guid(_guid);
        }
        catch (Exception)
        {
            _result = _default;
        }
    }
    #endregion
}
