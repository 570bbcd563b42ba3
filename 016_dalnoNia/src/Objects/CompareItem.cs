/*
 * Holds a pair of skin part strings, labelled A and B.
 */
namespace dalnoNia.Objects {
    public class CompareItem {
        public string SkinPartA { get; set; }

        public string SkinPartB { get; set; }
    }
}
