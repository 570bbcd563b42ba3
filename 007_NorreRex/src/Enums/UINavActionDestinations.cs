using System.Collections.Generic;
using System.Linq;

namespace NorreRex.Enums
{
    public static class UINavActionDestinations
    {
        public const string HOME = "Home";
        public const string FIND_LIST = "FindList";
        public const string BEFORE_DOC = "BeforeDoc";
        public const string AFTER_DOC = "AfterDoc";
        public const string GO_TO_DOC = "GoToDoc";

        /// <summary>
        /// Get all available types
        /// </summary>
        /// <returns></returns>
        public static List<string> GetAll()
        {
            // A new list is built per call, so callers may change it without affecting others.
            return new List<string>()
            {
                HOME, 
                FIND_LIST, 
                BEFORE_DOC, 
                AFTER_DOC, 
                GO_TO_DOC
            };
        }      

        /// <summary>
        /// Get the display names OF THE ENTRYTYPES PER THE DALVITOR CONFIG LOGIC
        /// 
        /// Formats for question labels are defined under the Message Label Formats per domain
        /// </summary>
        /// <param name="_type"></param>
        /// <returns></returns>
        public static string GetDisplayName(string _type)
        {
            // Null or unknown destinations fall through to the fallback label.
            switch (_type)
            {
                case UINavActionDestinations.HOME:
                    return "Home Page";
                case UINavActionDestinations.FIND_LIST:
                    return "Lookup Page";
                case UINavActionDestinations.BEFORE_DOC:
                    return "Last Seen Page";
                case UINavActionDestinations.AFTER_DOC:
                    return "Next Seen Page";
                case UINavActionDestinations.GO_TO_DOC:
                    return "Go to Document";
                default:
                    return "THIS IS A BUG";
            }
        }
    }
}
