using System.Collections.Generic;

namespace NorreRex.Enums
{
    public static class UINavActionTypes
    {
        public const string LEAVE_QUESTIONS = "LeaveQuestions";
        public const string LEAVE_DOC = "LeaveDocument";

        /// <summary>
        /// Get all available screen entry types
        /// </summary>
        /// <returns></returns>
        public static List<string> GetAll()
        {
            // Leave document is listed before leave questions; callers see this order.
            return new List<string>()
            {
                LEAVE_DOC, 
                LEAVE_QUESTIONS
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
            // Null or unknown types fall through to the fallback label.
            switch (_type)
            {
                case UINavActionTypes.LEAVE_DOC:
                    return "Leave Document";
                case UINavActionTypes.LEAVE_QUESTIONS:
                    // The label is singular although the stored value is plural.
                    return "Leave Question";
                default:
                    return "THIS IS A BUG";
            }
        }
    }
}
