/*
 * Builds document and input-method objects from type metadata. The CreateDocument overloads test
 * the runtime type of the IDocumentType to pick Item, Inspection or Form. CreateInputMethod maps a
 * pair of answer type and subtype strings to a concrete AbstractInputMethod.
 */
namespace NorreRex.Factories
{
	using System;
	using System.Collections.Generic;
	using NorreRex.Helpers;
	using NorreRex.Interfaces;
	using NorreRex.Objects;
	using NorreRex.Objects.InputMethods;
	
	public static class DocumentFactory
	{
		/// <summary>
		/// Returns null for any document type that is not an ItemType, InspectionType or FormType.
		/// A null argument also returns null, because every is test fails on it.
		/// </summary>
		public static IDocument CreateDocument(IDocumentType _documentType)
		{
			if(_documentType is ItemType)
			{
				return new Item((ItemType)_documentType);
			}
			else if(_documentType is InspectionType)
			{
				return new Inspection((InspectionType)_documentType);
			}
			else if(_documentType is FormType)
			{
				return new Form((FormType)_documentType);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Unlike the one-argument overload, this one casts anything that is not an ItemType or
		/// InspectionType straight to FormType. Any other non-null type therefore throws
		/// InvalidCastException instead of returning null.
		/// </summary>
		public static IDocument CreateDocument(Guid _parentGuid, IDocumentType _documentType)
		{
			IDocument doc = null;
			if(_documentType is ItemType)
			{
				doc = new Item((ItemType)_documentType);
			}
			else if(_documentType is InspectionType)
			{
				doc = new Inspection((InspectionType)_documentType);
			}
			else
			{
				doc = new Form((FormType)_documentType);
			}
			
			// The parent guid is copied only when GuidHelper reports it as neither null nor empty;
			// otherwise ParentObjectGuid keeps the value the constructor gave it.
			if(GuidHelper.IsNullOrEmpty(_parentGuid) == false)
			{
				doc.ParentObjectGuid = _parentGuid;
			}

			return doc;
		}
		
		/// <summary>
		/// Matching is exact and case-sensitive on both strings, and an unrecognised answer type
		/// returns null. Most cases treat one subtype specially and fall back to a default for
		/// anything else; for example, ("Numerical Value Entry", "Float") yields a
		/// DecimalInputMethod.
		/// </summary>
		public static AbstractInputMethod CreateInputMethod(string _answerType, string _answerSubType)
		{
			switch(_answerType)
			{
				case "Text Entry":
					return new TextInputMethod();
				case "Numerical Value Entry":
					if(_answerSubType == "Integer")
					{
						return new IntegerInputMethod();
					}
					else
					{
						return new DecimalInputMethod();
					}
				case "Boolean":
					if(_answerSubType == "Yes/No")
					{
						return new YesNoInputMethod();
					}
					else
					{
						return new TrueFalseInputMethod();
					}
				case "Boolean_NA":
					if(_answerSubType == "Yes/No/NA")
					{
						return new YesNoNAInputMethod();
					}
					else
					{
						return new TrueFalseNAInputMethod();
					}
				case "Single Pick List":
					if(_answerSubType == "Hierarchical List")
					{
						return new HeirarchicalSinglePickListInputMethod();
					}
					else
					{
						return new SinglePickListInputMethod();
					}
				case "Multi-Pick List":
					if(_answerSubType == "Hierarchical List")
					{
						return new HeirarchicalMultiPickListInputMethod();
					}
					else
					{
						return new MultiPickListInputMethod();
					}
				// The escaped literal matches the text Date\Time with a single backslash.
				case "Date\\Time":
					switch(_answerSubType)
					{
						case "Date only":
							return new DateInputMethod();
						case "Time only":
							return new TimeInputMethod();
						default:
							return new DateTimeInputMethod();
					}
				// Photograph, Video and Audio all share the same SinglePhotoInputMethod.
				case "Photograph":
				case "Video":
				case "Audio":
					return new SinglePhotoInputMethod();
				case "Signature":
					if(_answerSubType == "Single")
					{
						return new SingleSignatureInputMethod();
					}
					else
					{
						return new MultiSignatureInputMethod();
					}
				case "Informational":
					if(_answerSubType == "Photo")
					{
						return new ViewedSinglePhotoInputMethod();
					}
					else
					{
						return new ViewedInformationalInputMethod();
					}
				case "GPS Location":
					return new GPSInputMethod();
				case "Summary":
					return new SummaryInputMethod();
				case "File":
					return new FileBucketInputMethod();
				// Math is the only case with no fallback subtype. An unlisted subtype breaks out
				// of the switch, and the method returns null.
				case "Math":
					switch(_answerSubType)
					{
						case "Integer":
							return new IntegerMathInputMethod();
						case "Decimal":
							return new DecimalMathInputMethod();
						case "Date only":
							return new DateMathInputMethod();
						case "Time only":
							return new TimeMathInputMethod();
						case "Date and Time":
							return new DateTimeMathInputMethod();
						case "Text":
							return new TextMathInputMethod();
					}
					break;
			}
			return null;
		}
	}
}
