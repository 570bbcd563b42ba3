/*
 * Checks user-entered fields against regular expressions and returns a Result holding Failure,
 * Warning or Success plus a message. For email and plain names an empty value is Success and a
 * mismatch is only a Warning. For user names and first or last names, a value that is blank after
 * trimming is a Failure with USERNAME_EMPTY; otherwise the pattern decides between Success and
 * Warning. A Success result carries an empty message.
 */
using System.Text.RegularExpressions;
using NorreRex.Objects;

namespace NorreRex.Helpers
{
    public static class SystemUserValidationHelper
    {
        public enum ResultType { Failure, Warning, Success }

        /// <summary>
        /// The messages contain \n so they show as several lines when displayed.
        /// </summary>
        public const string EMAIL_WARNING = "Email contains non standard characters.\nRecommend the use of standard characters:\nA-Z, a-z, 0-9, @,_,-,.";
        public const string NAME_WARNING = "Name contains non standard characters.\nRecommend the use of standard characters:\nA-Z, a-z, 0-9, ()-.,";
        public const string USERNAME_WARNING = "User name contains non standard characters.\nRecommend use of standard characters:\nA-Z, a-z, 0-9, ()-.,";

        public const string USERNAME_EMPTY = "User name must contain at least one character.";
        public const string EMPTY = "Must contain at least one character.";
        public const string USERNAME_ERROR = "User name contains non standard characters.\nUse standard characters:\nA-Z, a-z, 0-9, ()-.,";
        /// <summary>
        /// The local part is one or more runs of word characters and the listed symbols, joined by
        /// single dots. The domain is either dotted labels ending in a 2 to 4 letter top-level
        /// part, or four dot-separated groups of 1 to 3 digits.
        /// </summary>
        private const string EMAIL_VALIDATION_REGIX = @"^[\w!#$%&'*+\-/=?\^_`{|}~]+(\.[\w!#$%&'*+\-/=?\^_`{|}~]+)*@((([\-\w]+\.)+[a-zA-Z]{2,4})|(([0-9]{1,3}\.){3}[0-9]{1,3}))$";
        private const string NAME_VALIDATION_REGIX = @"^[A-Za-z0-9,()-.\']+$";
        /// <summary>
        /// Same set as the name patterns, plus '@' and ':'.
        /// </summary>
        private const string USER_NAME_VALIDATION_REGIX = @"^[A-Za-z0-9,()-.\'@:]+$";
        private const string FIRST_LAST_NAME_VALIDATION_REGIX = @"^[A-Za-z0-9,()-.\']+$";

        public static Result IsEmailValid(string _email)
        {
            // An empty string is accepted as Success. The regex runs first, so a null argument
            // reaches Regex.IsMatch, which throws ArgumentNullException.
            if (Regex.IsMatch(_email, EMAIL_VALIDATION_REGIX) || string.IsNullOrEmpty(_email))
                return GetResultObject(ResultType.Success);
            return GetResultObject(ResultType.Warning, EMAIL_WARNING);
        }

        public static Result IsFirstLastNameValid(string _name)
        {
            // Trim makes "   " a Failure. The regex then runs on the untrimmed value, so " Ann"
            // does not match (the space is not allowed) and gives a Warning. A null argument
            // throws from Trim.
            if (string.IsNullOrEmpty(_name.Trim()))
                return GetResultObject(ResultType.Failure, USERNAME_EMPTY);
            if (Regex.IsMatch(_name, FIRST_LAST_NAME_VALIDATION_REGIX))
                return GetResultObject(ResultType.Success);
            return GetResultObject(ResultType.Warning, NAME_WARNING);
        }

        public static Result IsUserNameValid(string _userName)
        {
            if (string.IsNullOrEmpty(_userName.Trim()))
                return GetResultObject(ResultType.Failure, USERNAME_EMPTY);
            if (Regex.IsMatch(_userName, USER_NAME_VALIDATION_REGIX))
                return GetResultObject(ResultType.Success);
            return GetResultObject(ResultType.Warning, USERNAME_WARNING);
        }

        public static Result IsNameValid(string _name)
        {
            if (Regex.IsMatch(_name, NAME_VALIDATION_REGIX) || string.IsNullOrEmpty(_name))
                return GetResultObject(ResultType.Success);
            return GetResultObject(ResultType.Warning, NAME_WARNING);
        }

        /// <summary>
        /// Success results get "" rather than a null message.
        /// </summary>
        private static Result GetResultObject(ResultType _type)
        {
            return GetResultObject(_type, "");
        }

        private static Result GetResultObject(ResultType _type, string _message)
        {
            var _value = new Result();
            _value.ResultType = _type;
            _value.Message = _message;
            return _value;
        }
    }
}
