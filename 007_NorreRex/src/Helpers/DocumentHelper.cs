/*
 * Gathers the active blob pointers of a document or a document type, maps document classes to
 * their next child class and to a `DocTypeEnum`, and resolves a document's parent through a client
 * data provider.
 */
using System;
using System.Collections.Generic;
using NorreRex.Objects;
using NorreRex.Enums;
using NorreRex.Interfaces;

namespace NorreRex.Helpers
{
	public static class DocumentHelper
	{
		/// <summary>
		/// Collects the document's own active pointers first, then hands the same list by ref to
		/// `QuestionHelper.GetAllBlobPointersRecursive`, which appends the pointers found under the
		/// document's questions.
		/// </summary>
		public static List<BlobPointer> GetAllBlobPointers( AbstractDocument _doc )
		{
			List<BlobPointer> results = new List<BlobPointer>();

			foreach (BlobPointer bp in _doc.BlobPointers.Values)
			{
				if (bp.Active == true)
				{
					results.Add(bp);
				}
			}

			QuestionHelper.GetAllBlobPointersRecursive(_doc.Questions, ref results);

			return results;
		}

		/// <summary>
		/// Gathers active pointers from the type itself, then its push-pin pointers, then each
		/// question type's pointers, in that order. Nothing is deduplicated, so a pointer held in
		/// two of these dictionaries appears twice.
		/// </summary>
		public static List<BlobPointer> GetAllBlobPointers(AbstractDocumentType _docType)
		{
			List<BlobPointer> results = new List<BlobPointer>();

			foreach (BlobPointer bp in _docType.BlobPointers.Values)
			{
				if (bp.Active == true)
				{
					results.Add(bp);
				}
			}

			foreach (BlobPointer bp in _docType.PushPinBlobPointers.Values)
			{
				if (bp.Active == true)
				{
					results.Add(bp);
				}
			}

			foreach (QuestionType qType in _docType.AllQuestionTypes.Values)
			{
				foreach (BlobPointer bp in qType.BlobPointers.Values)
				{
					if (bp.Active == true)
					{
						results.Add(bp);
					}
				}
			}

			return results;
		}
		
		/// <summary>
		/// The chain is Item to Inspection to Form. Form, or any other type, gives null, which ends
		/// the chain. The test is exact type equality, so a subclass of Item or Inspection also
		/// gives null.
		/// </summary>
		public static Type GetTypeOfDiffChild(Type _type)
		{
			if (_type == typeof(Item))
			{
				return typeof(Inspection);
			}
			else if(_type == typeof(Inspection))
			{
				return typeof(Form);
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// Form is tested before Inspection. Any other document, null included, falls through to
		/// Asset.
		/// </summary>
		public static DocTypeEnum GetDocTypeEnum(IDocument _document)
		{
			if (_document is Form)
			{
				return DocTypeEnum.Form;
			}
			else if (_document is Inspection)
			{
				return DocTypeEnum.Inspection;
			}
			else
			{
				return DocTypeEnum.Asset;
			}
		}

		/// <summary>
		/// This is an extension method. It gives null when the document is null or has no parent
		/// guid; otherwise it returns whatever the provider gives for that guid.
		/// </summary>
		public static IDocument GetParentDocument( this IDocument _document, IClientDataProvider _clientDataProvider) 
		{
			IDocument parentDocument = null;

			if ( _document != null ) 
			{
				if ( _document.ParentObjectGuid.HasValue ) 
				{
					Guid guid = (Guid)_document.ParentObjectGuid;
					parentDocument = _clientDataProvider.GetDocument( guid );
				}
			}

			return parentDocument;
		}

	}
}
