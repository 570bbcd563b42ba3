/*
 * Keeps remembered default answers keyed by document-type Guid and question-type Guid, in one
 * lazily created instance. That instance is loaded from Roaming.me in the party folder and
 * rewritten after each change. One static lock guards creation, Reset, lookups and writes; the
 * lock is re-entrant, so GetDefault can call HasDefault while holding it. The map methods store
 * and read single values under fixed Guid keys inside DOC_FAKE_LOC_QUESTION_TYPE, passing no
 * QuestionType so no pruning applies.
 */
using NorreRex.Objects;
using NorreRex.Enums;
using System;
using NorreRex.Helpers;
using System.IO;
using System.Linq;

namespace NorreRex.Managers
{
	public class RoamingDefaultManager
	{
		private static object m_lock = new Object();
		private static RoamingDefaultManager m_instance = null;

		/// <summary>
		/// Checked only by AddDefault; lookups and HasDefault's pruning still run while it is set.
		/// </summary>
		public bool Disable { get; set; }

		private RoamingDefaultManager(RoamingDefaults _defaults)
		{
			DefaultCollection = _defaults;
		}

		public static RoamingDefaultManager Instance
		{
			get
            {
				lock (m_lock)
				{
					if (m_instance == null)
					{
						RoamingDefaults defaults;
                        var fileName = GetRoamingDefaultSavePath();
                        // If the file is missing, a fresh empty collection is used; the file is
                        // not written until the first Save.
                        if (File.Exists(fileName))
                            defaults = QueuedObject.DeserializeAndGetObject<RoamingDefaults>(File.ReadAllBytes(fileName), true);
                        else
                            defaults = new RoamingDefaults();

						m_instance = new RoamingDefaultManager(defaults);
					}

					return m_instance;
				}
			}
		}

        private static string GetRoamingDefaultSavePath()
        {
            return Path.Combine(FileSystem.GetPartyPath(), "Roaming.me");
        }

        /// <summary>
        /// Clears the in-memory collection without saving, so the file is left as it was and the
        /// next Instance access reloads it from disk.
        /// </summary>
        public static void Reset()
		{
			lock (m_lock)
            {
				if(m_instance != null)
                {
					m_instance.DefaultCollection.Clear();
					m_instance = null;
				}
            }
		}

		public RoamingDefaults DefaultCollection { get; private set; }

		public bool HasDefault(Guid _docTypeGuid, QuestionType _questionType, Guid _questionTypeGuid)
		{
			lock (m_lock)
			{
				// A lookup can also prune: when a QuestionType is given whose input method does
				// not allow roaming defaults and an entry exists, the entry is removed, the file
				// is rewritten and false is returned.
				if(_questionType != null && !_questionType.BiomeDataType.InputMethod.RoamingDefault && DefaultCollection.ContainsKey(_docTypeGuid) && DefaultCollection[_docTypeGuid].ContainsKey(_questionTypeGuid))
				{
					DefaultCollection.Remove(_docTypeGuid, _questionTypeGuid);
					Save();
					return false;
				}

				// Otherwise true only if the entry exists, is not null, has at least one answer,
				// and the first answer's Value is not null; an entry whose first answer is empty
				// counts as no default.
				if (DefaultCollection.ContainsKey(_docTypeGuid) &&
					DefaultCollection[_docTypeGuid] != null &&
					DefaultCollection[_docTypeGuid].ContainsKey(_questionTypeGuid) &&
					DefaultCollection[_docTypeGuid][_questionTypeGuid] != null &&
					DefaultCollection[_docTypeGuid][_questionTypeGuid].Answers.Count > 0)
				{
					if (DefaultCollection[_docTypeGuid][_questionTypeGuid].Answers.First().Value.Value != null)
						return true;
				}
				
				return false;
			}
		}

		public BiomeDictionary<Answer> GetDefault(Guid _docTypeGuid, QuestionType _questionType, Guid _questionTypeGuid)
		{
			lock (m_lock)
			{
				// HasDefault may remove the entry first, in which case null is returned.
				if (HasDefault(_docTypeGuid, _questionType, _questionTypeGuid))
                {
					return DefaultCollection[_docTypeGuid][_questionTypeGuid].Answers;
                }
				
				return null;
			}
		}
		
		#region Map defaults

		public void StoreMapViewed(Position _position)
		{
			var answer = new BiomeDictionary<Answer>();
			answer.Add(new Answer() { Value = _position });

			AddDefault(GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE, GuidConstants.MAP_VIEWED, answer);
		}
		
		public bool GetMapViewed()
		{
			if (HasDefault(GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE, null, GuidConstants.MAP_VIEWED))
			{
				var list = GetDefault(GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE, null, GuidConstants.MAP_VIEWED);
				if(list.Count > 0 && list.Values.FirstOrDefault() != null)
				{
					return (bool)list.Values.First().Value;
				}
			}

			return false;
		}

		public void StoreMapPosition(Position _position)
		{
			var answer = new BiomeDictionary<Answer>();
			answer.Add(new Answer() { Value = _position });

			// Uses DOC_FAKE_LOC_QUESTION_TYPE as both the document key and the question key.
			AddDefault(GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE, GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE, answer);
		}

		public Position GetMapPosition()
		{
			if (HasDefault(GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE, null, GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE))
            {
				var list = GetDefault(GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE, null, GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE);
				if(list.Count > 0 && list.Values.FirstOrDefault() != null) 
				{
					return (Position)list.Values.First().Value;
				}
            }

			return null;
		}

		public void StoreMapTouchViewType(int _viewType)
        {
			var answer = new BiomeDictionary<Answer>();
			answer.Add(new Answer() { Value = _viewType });

			AddDefault(GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE, GuidConstants.MAP_VIEW_TYPE, answer);
		}

		public int GetMapTouchViewType()
        {
			if (HasDefault(GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE, null, GuidConstants.MAP_VIEW_TYPE))
			{
				var list = GetDefault(GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE, null, GuidConstants.MAP_VIEW_TYPE);
				if (list.Count > 0 && list.Values.FirstOrDefault() != null)
				{
					// The stored value must be a boxed int for this unboxing cast.
					return (int)list.Values.First().Value;
				}
			}

			// 1 is the value returned when no default is stored.
			return 1;
		}

		public void StoreMapTouchPositionType(int _positionType)
        {
			var answer = new BiomeDictionary<Answer>();
			answer.Add(new Answer() { Value = _positionType });

			AddDefault(GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE, GuidConstants.MAP_VIEW_POSITION_TYPE, answer);
		}

		public int GetMapTouchPositionType()
        {
			if (HasDefault(GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE, null, GuidConstants.MAP_VIEW_POSITION_TYPE))
			{
				var list = GetDefault(GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE, null, GuidConstants.MAP_VIEW_POSITION_TYPE);
				if (list.Count > 0 && list.Values.FirstOrDefault() != null)
				{
					return (int)list.Values.First().Value;
				}
			}

			return 1;
		}
		#endregion

		#region Defaults
		/// <summary>
		/// Replaces any existing entry for the question type rather than merging answers, then
		/// saves at once, so each call rewrites the whole file.
		/// </summary>
		public void AddDefault(Guid _docTypeGuid, Guid _questionTypeGuid, BiomeDictionary<Answer> _default)
		{
			lock (m_lock)
			{
				if (Disable)
					return;

				// Creates the document-type bucket on first use.
				if (!DefaultCollection.ContainsKey(_docTypeGuid))
					DefaultCollection.Add(_docTypeGuid, new RoamingDefaultDocType());

				DefaultCollection[_docTypeGuid][_questionTypeGuid] = new RoamingDefaultQuestionType(_default);

				Save();
			}
		}
		
		protected void Save()
		{
			try
			{
				var fileName = GetRoamingDefaultSavePath();
				// The old file is deleted before the new bytes are written; if the write then
				// fails, no file remains and the next load starts from an empty collection.
				FileSystem.DeleteIfExists(fileName);

				File.WriteAllBytes(fileName, DefaultCollection.GetQueuedObject().SerializeToBytes(true));
			}
			catch(Exception ex)
			{
				// Failures are traced and swallowed, so the in-memory change stays in place even
				// when the disk copy is not updated.
				TraceFileHelper.Exception("Error occured when saving roamding defaults file");
				TraceFileHelper.Exception(ex);
			}
		}
		#endregion
	}
}
