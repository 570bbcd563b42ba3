/*
 * Formats the value a query result was ranked by, for display next to that result.
 */
using System.Linq;

using NorreRex.Controllers;
using NorreRex.Helpers;
using NorreRex.LocalStorage.Query;
using NorreRex.Objects;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.PresentationLayer
{
	public class plAnswers : PresentationLayerBase
	{
		public static string GetResultSortPositionString(AbstractQueryRunner _qrRunner, QueryResult _qrResult)
		{
			string strResult = "";

			// Proximity runners rank by distance, shown in statute miles with one decimal, such as
			// "2.4 Mi".
			if (_qrRunner is ProximityQueryRunner)
			{
				strResult = _qrResult.Distance.ToStatuteMiles().ToString("0.0 Mi");
			}
			else if (_qrRunner is FilterSortQueryRunner && _qrResult.PrimarySortValue != null
					 && ((FilterSortQueryRunner)_qrRunner).FirstQuery.SortCriteria.Count > 0)
			{
				// Only the first sort criterion of the first query is formatted. Results with no
				// primary sort value, or runners without criteria, yield an empty string.
				var questionType = ((FilterSortQueryRunner)_qrRunner).FirstQuery.SortCriteria.First().SortOn;
				strResult = QuestionAnswerHelper.GetAnswerString(questionType.BiomeDataType,
																 _qrResult.PrimarySortValue);
			}

			return strResult;
		}
	}
}
