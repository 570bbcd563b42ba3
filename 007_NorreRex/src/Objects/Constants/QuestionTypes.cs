namespace NorreRex.Objects.Constants
{
    /// <summary>
    /// Constants for the various question types supported by inspections.
    /// </summary>
    public static class QuestionTypes
    {
        /// <summary>
        /// Question allows for a single possible answer.
        /// </summary>
        public const string SINGLE_PICK = "SINGLE_PICK";
        /// <summary>
        /// Question allows for multiple possible answers.
        /// </summary>
        public const string MULTI_PICK = "MULTI_PICK";
        /// <summary>
        /// Question allows for a single possible photograph.
        /// </summary>
        public const string SINGLE_PHOTO = "SINGLE_PHOTO";
        /// <summary>
        /// Question allows for multiple possible photographs.
        /// </summary>
        public const string MULTI_PHOTO = "MULTI_PHOTO";
        /// <summary>
        /// Question allows for free text to be entered.
        /// </summary>
        public const string FREE_TEXT = "FREE_TEXT";
        /// <summary>
        /// Question allows for only a yes or no answer.
        /// </summary>
        public const string YES_NO = "YES_NO";
    }
}
