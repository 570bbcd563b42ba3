/*
 * Holds the header strings for the columns of a query-creation grid: spaced title-case captions
 * plus the upper-case names TAG, VALUE_OBJECT and INHERITED. The constant PropertyName holds the
 * caption Question Name.
 */
using System;

namespace NorreRex.UI.Constants
{
    internal class QueryCreationColumns
    {
        public const string PropertyName  = "Question Name";
        public const string Operator      = "Operator";
        public const string Value         = "Value";
        public const string Order         = "Order";
        public const string Sequence      = "Sequence";
        public const string AnswerType    = "Answer Type";
        public const string SubType       = "Sub Type";
        public const string TAG           = "TAG";
        public const string VALUE_OBJECT  = "VALUE_OBJECT";
        public const string INHERITED     = "INHERITED";
        public const string DOC_STATUS    = "Document Status";
        public const string CALC_STATUS   = "Calculated Child Status";
    }
}
