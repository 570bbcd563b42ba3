using System;
namespace NorreRex.Local.Enums
{
    /// <summary>
	/// A result of cross validation against associated QuestionType
	/// </summary>
	[Serializable]
    public enum AnswerValidationResult
    {
        /// <summary>
        ///	Value is higher than acceptable range for associated QuestionType
        /// </summary>
        High,

        /// <summary>
        ///	Value is lower than acceptable range for associated QuestionType
        /// </summary>
        Low,

        /// <summary>
        ///	Value is text with more characters than allowed for associated QuestionType
        /// </summary>
        TooManyCharacters,

        /// <summary>
        ///	Value is text with fewer characters than required for associated QuestionType
        /// </summary>
        TooFewCharacters,

        /// <summary>
        ///	Value passed all acceptable ranges for associated QuestionType
        /// </summary>
        Valid,
    }
}
