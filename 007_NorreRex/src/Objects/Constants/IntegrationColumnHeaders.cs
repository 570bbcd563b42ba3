/*
 * Holds the caption text and a fixed Guid for an internal and an external identifier column;
 * captions are compile-time constants, Guids static readonly fields.
 */
using System;

namespace NorreRex.Objects.Constants
{
    public static class IntegrationColumnHeaders
    {

        public const string InternalIdentifierCaption = "Internal Identifier";
        public const string ExternalIdentifierCaption = "External Identifier";

        public static readonly Guid InternalIdentiferGuid = new Guid("{1529F527-C64C-4ce8-90EF-53E0C057BD78}");
        public static readonly Guid ExternalIdentifierGuid = new Guid("{0AFB932D-DB81-408c-A01E-F6671F526BA3}");

    }
}
