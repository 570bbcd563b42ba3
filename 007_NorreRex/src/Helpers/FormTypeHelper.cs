/*
 * Gets the question types from a container by passing it to QuestionHelper with null as the second
 * argument.
 */
using NorreRex.Interfaces;
using NorreRex.Objects;

namespace NorreRex.Helpers
{
	public static class FormTypeHelper
	{
		public static BiomeDictionary<QuestionType> GetAllQuestionTypes(IQuestionTypeContainer _questionContainer)
		{
			return QuestionHelper.GetAllQuestionTypes(_questionContainer, null);
		}
	}
}
