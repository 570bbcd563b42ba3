/*
 * Counts required and non-required questions and how many of each were answered. Complete compares
 * only the required counts, so a document with no required questions is complete.
 */
namespace NorreRex.Local.Objects
{
    public class DocumentProcessResult
    {
        public int RequiredTotal = 0;
        public int NonRequiredTotal = 0;
        public int RequiredAnswered = 0;
        public int NonRequiredAnswered = 0;
        public bool Complete
        {
            get
            {
                return (RequiredTotal == RequiredAnswered);
            }
        }
        public bool SomethingChanged { get; set; }
        public bool Processed { get; set; }
    }
}
