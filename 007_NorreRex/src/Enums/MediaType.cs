/*
 * Media kind codes 0 to 8; the two Obsolete members give warnings wherever they are used but keep
 * their numbers.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum MediaType
    {
        Pushpin = 0,
        [Obsolete]
        DocumentTypeImage = 1,
        QuestionPhoto = 2,
        FileBucket = 3,
        ListValueImage = 4,
        [Obsolete]
        QuestionTypeImage = 5,
        Image = 6,
        Video = 7,
        Blob = 8
    }
}
