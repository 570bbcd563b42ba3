using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Serializer;

namespace NorreRex.Constants
{
    /// <summary>
    /// The names a BON reference ("@Doc.Q[id].AV") is built from, for the builder's pick lists
    /// and the editor's completion: the roots that may follow "@" and the steps that may follow
    /// ".", with the names BONHandler resolves (Serializer.C).
    /// </summary>
    public static class BONConstants
    {
        /// <summary>
        /// One entry of a pick list. Name is the text inserted; a Heading only groups the entries
        /// under it. Higher Priority sorts first.
        /// </summary>
        public class BonInterfaceItem
        {
            public string Name { get; set; }
            public bool Heading { get; set; }
            public int Priority { get; set; }

            public override string ToString()
            {
                return Heading ? Name : "\t" + Name;
            }
        }

        /// <summary>
        /// A completion entry: just the last step of the item's name, the part typed after "." or "@".
        /// </summary>
        public class ShortBonInterfaceItem : BonInterfaceItem
        {
            public ShortBonInterfaceItem(BonInterfaceItem _item)
            {
                Name = _item.Name.Substring(_item.Name.LastIndexOf('.') + 1);
                Heading = _item.Heading;
                Priority = _item.Priority;
            }

            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>The completion entry that opens the document or question picker.</summary>
        public const string DOCUMENT_CONTEXT = "DocumentContext";

        // The roots BONHandler resolves with no previous object: the in-memory references, the
        // identifier forms and the current user, party and time.
        private static readonly string[] REFERENCE_ROOTS = { "Doc", "DocType", "Primer", "Destination" };
        private static readonly string[] IDENTIFIER_ROOTS = { "Q[]", "QT[]", "DT[]", "ID[]" };
        private static readonly string[] CURRENT_ROOTS =
        {
            C.CURRENT_LOGGED_IN_USER, C.CURRENT_LOGGED_IN_PARTY,
            C.CURRENT_DATE_TIME_UTC, C.CURRENT_DATE_TIME_LOCAL,
            C.CURRENT_DATE_TIME_BOD_UTC, C.CURRENT_DATE_TIME_BOD_LOCAL,
            C.CURRENT_DATE_TIME_EOD_UTC, C.CURRENT_DATE_TIME_EOD_LOCAL
        };

        // The steps after a document or type, after an answer, after a date and after a user.
        private static readonly string[] OBJECT_STEPS =
        {
            C.NAME, C.DESCRIPTION, C.GUID, C.BON_IDENTIFIER, C.OBJECT_TYPE, C.CreatedDateTime, C.LastModifiedDateTime,
            C.CREATED_BY_SYSTEM_USER, C.CREATED_BY_SYSTEM_USER_GUID, C.LAST_MODIFIED_BY_SYSTEM_USER,
            C.LAST_MODIFIED_BY_SYSTEM_USER_GUID, "ResultGuid", "TypeGuid", "Status", "Distance", C.SPATIAL_OBJECT,
            C.PARENT, C.DOCUMENT_TYPE, "Document", "PrimaryImage", "SecondaryImage", "Q[]", "QT[]"
        };
        private static readonly string[] ANSWER_STEPS =
        {
            C.SHORT_ANSWER_VALUE, C.SHORT_FRIENDLY_VALUE, C.SHORT_ANSWER_EXTENDED_VALUE, C.SHORT_ANSWER_EXTERNAL_IDENTIFIER,
            C.SHORT_ANSWER_REPORT_INFO, C.ANSWER, C.ANSWERS, C.ANSWERED, C.FIRST, C.LAST
        };
        private static readonly string[] DATE_STEPS =
        {
            C.DATE, C.DAY, C.DAY_OF_WEEK, C.DAY_OF_YEAR, C.MONTH, C.HOUR, C.MINUTE, C.SECOND, C.LOCAL,
            C.SPECIFYLOCAL, C.SPECIFYUTC, C.OFFSET_DATE_TIME_STRING
        };
        private static readonly string[] USER_STEPS =
        {
            C.FULL_NAME, C.FULL_NAMEFIRSTLAST, C.FULLNAME_REVERSE, C.GIVEN_NAME, C.FAMILY_NAME, C.MIDDLE_NAME,
            C.EMAIL_ADDRESS, C.JOB_TITLE, C.GUID, C.PARTY
        };

        private static List<BonInterfaceItem> Items(string _prefix, IEnumerable<string> _names, int _priority)
        {
            return _names.Select(n => new BonInterfaceItem { Name = _prefix + n, Priority = _priority }).ToList();
        }

        /// <summary>
        /// The entries of the builder's context list: each group under its heading.
        /// </summary>
        public static List<BonInterfaceItem> GetProperties2()
        {
            var items = new List<BonInterfaceItem>();
            items.Add(new BonInterfaceItem { Name = "References", Heading = true });
            items.AddRange(Items("", REFERENCE_ROOTS, 0));
            items.Add(new BonInterfaceItem { Name = "Identifiers", Heading = true });
            items.AddRange(Items("", IDENTIFIER_ROOTS, 0));
            items.Add(new BonInterfaceItem { Name = "Current", Heading = true });
            items.AddRange(Items("", CURRENT_ROOTS, 0));
            return items;
        }

        /// <summary>
        /// The reference being typed at the end of the text: from its "@" to the end, or empty when
        /// the text does not end inside a reference (a space, operator or bracketing character
        /// came after the last "@"). Quoted text is not looked into. "x = @Doc.Q[a]" gives
        /// "@Doc.Q[a]"; "@Doc.AV + 1" gives "".
        /// </summary>
        public static string TrimSearchText(string _text)
        {
            if (string.IsNullOrEmpty(_text))
                return string.Empty;

            int at = _text.LastIndexOf('@');
            if (at < 0)
                return string.Empty;

            string reference = _text.Substring(at);
            int depth = 0;
            foreach (char c in reference)
            {
                if (c == '[' || c == '<') depth++;
                else if (c == ']' || c == '>') depth--;
                else if (depth == 0 && (char.IsWhiteSpace(c) || "+-*/=!(),\"&|".IndexOf(c) >= 0))
                    return string.Empty;
            }
            return reference;
        }

        /// <summary>
        /// What may be typed next at the end of the text: the roots right after "@", the steps of
        /// the last step's kind right after "."; null anywhere else.
        /// </summary>
        public static List<BonInterfaceItem> FindNextAvailableBonConstant(string _textBeforeCursor)
        {
            string reference = TrimSearchText(_textBeforeCursor);
            if (reference.Length == 0)
                return null;

            if (reference == "@")
            {
                var roots = new List<BonInterfaceItem> { new BonInterfaceItem { Name = DOCUMENT_CONTEXT, Priority = 2 } };
                roots.AddRange(Items("", REFERENCE_ROOTS, 1));
                roots.AddRange(Items("", IDENTIFIER_ROOTS, 0));
                roots.AddRange(Items("", CURRENT_ROOTS, 0));
                return roots;
            }

            if (!reference.EndsWith("."))
                return null;

            string path = reference.Substring(0, reference.Length - 1);
            string last = path.Substring(path.LastIndexOf('.') + 1).TrimStart('@');

            if (last.StartsWith("Q[") || last.StartsWith("QT[") || last.StartsWith("Q<") || last == C.ANSWER)
                return Items(path + ".", ANSWER_STEPS, 0);
            if (ANSWER_STEPS.Contains(last))
                return null;
            if (last.StartsWith("CurrentDateTime") || last.EndsWith("DateTime"))
                return Items(path + ".", DATE_STEPS, 0);
            if (last == C.CURRENT_LOGGED_IN_USER || last.EndsWith("SystemUser"))
                return Items(path + ".", USER_STEPS, 0);
            return Items(path + ".", OBJECT_STEPS, 0);
        }
    }
}
