/*
 * Builds ObjectDescriptors, which hold eight display strings plus primary and secondary image
 * Guids and a sequence number, for the many object kinds in the model. For documents, the
 * two-argument overload indexes the document's questions by question type Guid, sorts the question
 * types by sequence and dispatches. Items are described by their first eight non-empty answers in
 * question order. Other documents get fixed property text, with the first two answers in the last
 * two slots. Most remaining overloads return empty descriptors or carry only a sequence number. A
 * QueryResult copies the descriptors it already holds.
 */
using NorreRex.Enums;
using NorreRex.Objects;
using System;
using System.Linq;

namespace NorreRex.Helpers
{
	public static class ObjectDescriptorsHelper
	{
		/// <summary>
		/// The question generator looks up each answer by question type Guid through the
		/// alternative key. The dictionary passed in must already be indexed that way, as the
		/// two-argument overload arranges.
		/// </summary>
		public static ObjectDescriptors GetObjectDescriptors(AbstractDocumentType _docType, AbstractDocument _doc, IOrderedEnumerable<QuestionType> _questionTypesSorted, BiomeDictionary<Question> _allQuestions)
		{
			ObjectDescriptors objectDescriptors;

			if (_doc is Item)
				objectDescriptors = GenerateQuestionDescriptors(_docType, _doc, _questionTypesSorted, _allQuestions);
			else
				objectDescriptors = GenerateStaticPropDescriptors(_docType, _doc, _questionTypesSorted, _allQuestions);

			return objectDescriptors;
		}

		public static ObjectDescriptors GetObjectDescriptors(AbstractDocumentType _docType, AbstractDocument _doc)
		{
			// A missing document type returns empty descriptors before the document is touched.
			if (_docType == null)
				return new ObjectDescriptors();

			var allQuestionTypes = _docType.AllQuestionTypesCached;
			var allQuestions = _doc.AllQuestions;

			// The alternative-key lookups in GenerateQuestionDescriptors depend on this index.
			allQuestions.SetAlternativeKeyIndex("QuestionTypeGuid", false);
			// Sorting by sequence decides which answers land in which descriptor slot.
			var questionTypesSorted = ListHelper.GetListSortedBySequence(allQuestionTypes);

			return GetObjectDescriptors(_docType, _doc, questionTypesSorted, allQuestions);
		}

		/// <summary>
		/// Makes one pass over the sorted question types. It fills up to eight answer strings and
		/// remembers the first permitted photo pointer and the first blob-valued answer. After the
		/// loop, it chooses the image Guid: the photo first, then the blob answer, then the
		/// document's first active blob pointer. The secondary image comes from the document type's
		/// push-pin pointers. A null document type gives empty descriptors.
		/// </summary>
		private static ObjectDescriptors GenerateQuestionDescriptors(AbstractDocumentType _docType, AbstractDocument _doc, IOrderedEnumerable<QuestionType> _questionTypesSorted, BiomeDictionary<Question> _allQuestions)
		{
			ObjectDescriptors objectDescriptors = new ObjectDescriptors();

			if (_docType != null)
			{
				// Slots map to ObjectDescriptor1–8 in order. Slots that are never filled stay
				// null.
				string[] answers = new string[8];
				BlobPointer fileBlobPointer = null;
				BlobPointer primaryImageBlobPointer = null;

				int answerIndex = 0;
				foreach (QuestionType questionType in _questionTypesSorted)
				{
					if (questionType.Guid == GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE)
						continue;

					// The lookup result reaches QuestionHelper.HasAnswer before any of its answers
					// are read.
					Question question = _allQuestions.GetByAlternativeKey(questionType.Guid);
					var inputMethod = questionType.BiomeDataType.InputMethod;

					if (QuestionHelper.HasAnswer(question))
					{
						// The photo comes from the input method's Blob, not from the answer value.
						// Only the first qualifying photo question is kept, and only when the
						// document type allows a primary image.
						if (_docType.AllowReferencePrimaryImage && primaryImageBlobPointer == null && inputMethod is Objects.InputMethods.ViewedSinglePhotoInputMethod viewedSinglePhotoInputMethod)
							primaryImageBlobPointer = viewedSinglePhotoInputMethod.Blob;

						else if (question.Answers.First().Value.Value is BlobPointer fileAnswer && questionType.BiomeDataType.InputMethod.AnswerType != "File")
						{
							// Only the first blob-valued answer is kept as the fallback image
							// source.
							if (fileBlobPointer == null && questionType.BiomeDataType.InputMethod.AnswerType != "File")
								fileBlobPointer = (BlobPointer)question.Answers.First().Value.Value;
						}
						else
						{
							// Summary, informational and related-document questions never produce
							// descriptor text.
							if (questionType.BiomeDataType.InputMethod.AnswerType != "Summary" && questionType.BiomeDataType.InputMethod.AnswerType != "Informational" && questionType.BiomeDataType.InputMethod.AnswerType != "Related Document by Query")
							{
								// The bound keeps writes inside the eight-slot array. Once all
								// slots are full, later text answers are dropped.
								if (answerIndex <= 7)
								{
									String strAnswer = QuestionHelper.QuestionToString(questionType, question);

									// An empty rendering does not use up a slot, so the next
									// answer fills it instead.
									if (strAnswer != "")
									{
										// Text is capped at 200 characters. A 250-character answer
										// keeps only its first 200.
										if (strAnswer.Length > 200)
											answers[answerIndex] = strAnswer.Substring(0, 200);
										else
											answers[answerIndex] = strAnswer;

										answerIndex = answerIndex + 1;
									}
								}
							}
						}
					}

					// The loop ends early only when all eight slots are full and a file pointer
					// has been found. Otherwise it keeps scanning for a pointer.
					if (answerIndex > 7 && fileBlobPointer != null)
						break;
				}

				// The document's own attachments are used only when no answer supplied an image.
				if (fileBlobPointer == null && primaryImageBlobPointer == null)
				{
					if (_doc.BlobPointers.Count > 0)
						fileBlobPointer = (BlobPointer)DictionaryHelper.GetFirstActiveValue(_doc.BlobPointers);
				}

				objectDescriptors.ObjectDescriptor1 = answers[0];
				objectDescriptors.ObjectDescriptor2 = answers[1];
				objectDescriptors.ObjectDescriptor3 = answers[2];
				objectDescriptors.ObjectDescriptor4 = answers[3];
				objectDescriptors.ObjectDescriptor5 = answers[4];
				objectDescriptors.ObjectDescriptor6 = answers[5];
				objectDescriptors.ObjectDescriptor7 = answers[6];
				objectDescriptors.ObjectDescriptor8 = answers[7];

				// A primary photo with a non-empty Guid takes precedence over the file pointer.
				if (primaryImageBlobPointer != null && primaryImageBlobPointer.FileBlobGuid != null && primaryImageBlobPointer.FileBlobGuid != Guid.Empty)
				{
					objectDescriptors.ImageGuid = primaryImageBlobPointer.FileBlobGuid;

				}
				else
				{
					if (fileBlobPointer != null && fileBlobPointer.FileBlobGuid != Guid.Empty)
						objectDescriptors.ImageGuid = fileBlobPointer.FileBlobGuid;
				}

				BlobPointer pushPinBlobPointer = (BlobPointer)DictionaryHelper.GetFirstActiveValue(_docType.PushPinBlobPointers);
				if (pushPinBlobPointer != null && pushPinBlobPointer.FileBlobGuid != Guid.Empty)
					objectDescriptors.SecondaryImageGuid = pushPinBlobPointer.FileBlobGuid;
			}

			return objectDescriptors;
		}

		/// <summary>
		/// The first six slots hold document type name, version, created, start and end times and
		/// status, each as default ToString text. Slots 7 and 8 reuse the first two answer
		/// descriptors. The image Guids computed by the question pass are not carried over.
		/// </summary>
		private static ObjectDescriptors GenerateStaticPropDescriptors(AbstractDocumentType _docType, AbstractDocument _doc, IOrderedEnumerable<QuestionType> _questionTypesSorted, BiomeDictionary<Question> _allQuestions)
		{
			ObjectDescriptors questionDescriptors = GenerateQuestionDescriptors(_docType, _doc, _questionTypesSorted, _allQuestions);

			return new ObjectDescriptors()
			{
				ObjectDescriptor1 = _docType.Name,
				ObjectDescriptor2 = _doc.VersionNumber.ToString(),
				ObjectDescriptor3 = _doc.CreatedDateTime.ToString(),
				ObjectDescriptor4 = _doc.StartDateTime.ToString(),
				ObjectDescriptor5 = _doc.EndDateTime.ToString(),
				ObjectDescriptor6 = _doc.Status.ToString(),
				ObjectDescriptor7 = questionDescriptors.ObjectDescriptor1,
				ObjectDescriptor8 = questionDescriptors.ObjectDescriptor2
			};
		}

		public static ObjectDescriptors GetObjectDescriptors(DocumentTypeGroup _formTypeGroup)
		{
			return new ObjectDescriptors();
		}

		/// <summary>
		/// Only the sequence number is set.
		/// </summary>
		public static ObjectDescriptors GetObjectDescriptors(InspectionType _formTypeGroup)
		{
			return new ObjectDescriptors() { SequenceNumber = _formTypeGroup.SequenceNumber };
		}

		public static ObjectDescriptors GetObjectDescriptors(ListTypeGroup _listTypeGroup)
		{
			return new ObjectDescriptors();
		}

		/// <summary>
		/// Name parts and job title fill slots 1–4. The rest are set to empty strings rather than
		/// left null.
		/// </summary>
		public static ObjectDescriptors GetObjectDescriptors(SystemUser _systemUser)
		{
			return new ObjectDescriptors()
			{
				ObjectDescriptor1 = _systemUser.GivenName,
				ObjectDescriptor2 = _systemUser.MiddleName,
				ObjectDescriptor3 = _systemUser.FamilyName,
				ObjectDescriptor4 = _systemUser.JobTitle,
				ObjectDescriptor5 = "",
				ObjectDescriptor6 = "",
				ObjectDescriptor7 = "",
				ObjectDescriptor8 = "",
			};
		}

		public static ObjectDescriptors GetObjectDescriptors(ListType _listType)
		{
			return new ObjectDescriptors()
			{
				SequenceNumber = _listType.SequenceNumber
			};
		}

		public static ObjectDescriptors GetObjectDescriptors(Party _party)
		{
			return new ObjectDescriptors();
		}

		public static ObjectDescriptors GetObjectDescriptors(WorkflowType _workflowType)
		{
			return new ObjectDescriptors();
		}

		public static ObjectDescriptors GetObjectDescriptors(ReportRenderRequest _request)
		{
			return new ObjectDescriptors();
		}

		public static ObjectDescriptors GetObjectDescriptors(ReportingMediaRequest _request)
		{
			return new ObjectDescriptors();
		}

		public static ObjectDescriptors GetObjectDescriptors(LastCacheVer _lastCacheVer)
		{
			return new ObjectDescriptors();
		}

		/// <summary>
		/// The first active blob pointer and push-pin pointer supply the two image Guids, copied
		/// whenever a pointer exists. The sequence number is then added.
		/// </summary>
		public static ObjectDescriptors GetObjectDescriptors(ItemType _itemType)
		{
			ObjectDescriptors objectDescriptors = new ObjectDescriptors();
			
			BlobPointer blobPointer = (BlobPointer)DictionaryHelper.GetFirstActiveValue(_itemType.BlobPointers);
			if (blobPointer != null)
				objectDescriptors.ImageGuid = blobPointer.FileBlobGuid;

			BlobPointer pushPinBlobPointer = (BlobPointer)DictionaryHelper.GetFirstActiveValue(_itemType.PushPinBlobPointers);
			if (pushPinBlobPointer != null)
				objectDescriptors.SecondaryImageGuid = pushPinBlobPointer.FileBlobGuid;
			
			objectDescriptors.SequenceNumber = _itemType.SequenceNumber;

			return objectDescriptors;
		}

		public static ObjectDescriptors GetObjectDescriptors(BiomeApplication _application)
		{
			return new ObjectDescriptors();
		}

		public static ObjectDescriptors GetObjectDescriptors(ObjectType _objectType)
		{
			return new ObjectDescriptors();
		}

		public static ObjectDescriptors GetObjectDescriptors(Setting _setting)
		{
			return new ObjectDescriptors();
		}

		public static ObjectDescriptors GetObjectDescriptors(FormType _formType)
		{
			return new ObjectDescriptors() { SequenceNumber = _formType.SequenceNumber	};
		}

		public static ObjectDescriptors GetObjectDescriptors(BiomeSystem _system)
		{
			return new ObjectDescriptors();
		}

		public static ObjectDescriptors GetObjectDescriptors(SystemUserPosition _position)
		{
			return new ObjectDescriptors();
		}

		public static ObjectDescriptors GetObjectDescriptors(SettingType _type)
		{
			return new ObjectDescriptors();
		}

		public static ObjectDescriptors GetObjectDescriptors(QueryResult _result)
		{
			// A missing image Guid becomes Guid.Empty here instead of staying null.
			Guid primaryImageFileBlobGuid = new Guid();

			if (_result.ImageGuid.HasValue)
				primaryImageFileBlobGuid = _result.ImageGuid.Value;

			Guid secondaryImageFileBlobGuid = new Guid();

			if (_result.SecondaryImageGuid.HasValue)
				secondaryImageFileBlobGuid = _result.SecondaryImageGuid.Value;


			return new ObjectDescriptors()
			{
				ImageGuid = primaryImageFileBlobGuid,
				SecondaryImageGuid = secondaryImageFileBlobGuid,
				ObjectDescriptor1 = _result.ObjectDescriptor1,
				ObjectDescriptor2 = _result.ObjectDescriptor2,
				ObjectDescriptor3 = _result.ObjectDescriptor3,
				ObjectDescriptor4 = _result.ObjectDescriptor4,
				ObjectDescriptor5 = _result.ObjectDescriptor5,
				ObjectDescriptor6 = _result.ObjectDescriptor6,
				ObjectDescriptor7 = _result.ObjectDescriptor7,
				ObjectDescriptor8 = _result.ObjectDescriptor8,
				SequenceNumber = _result.SequenceNumber
			};
		}
	}
}
