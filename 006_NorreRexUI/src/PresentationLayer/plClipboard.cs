/*
 * Holds one serializable object as an application-wide clipboard and pastes copies of it under a
 * chosen parent. Paste first calls IsPastePossible, which matches the parent type against the
 * clipboard type and, for a document type group, requires every child group and type to pass as
 * well. CloneAndChangeGuids makes an adjusted copy, collects the Guids inside it into a map,
 * points the old parent Guid at the new parent's Guid and rewrites the copy through that map. The
 * copy can then be renamed against sibling names and registered in the client's All lists, and
 * AddToParent attaches it. Both fields are static shared state, and m_usedNames is set only while
 * one renaming Paste call runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Objects.InputMethods;
using NorreRex.Controllers;
using NorreRex.Interfaces.Actions;
using NorreRex.Helpers;
using NorreRex.Enums;
using NorreRex.UI.Objects.Shells;
using System.Text.RegularExpressions;
using NorreRex.Factories;

namespace NorreRex.UI.PresentationLayer
{
	public static class plClipboard
	{
		#region Private Properties
		/// <summary>
		/// The single object that every Paste copies from; while it is null, IsPastePossible
		/// returns false and nothing can be pasted.
		/// </summary>
		private static IQueueSerializable m_clipboardObject;
		/// <summary>
		/// Sibling names that SetNewName must avoid; non-null only during the Paste overload that
		/// takes a name list.
		/// </summary>
		private static List<string> m_usedNames;
		#endregion

		#region Public Properties

		/// <summary>
		/// Returns the instance stored in the Clipboard
		/// </summary>
		public static IQueueSerializable ClipboardObject
		{
			get { return m_clipboardObject; }
			set { m_clipboardObject = value; }
		}
		#endregion

		#region Object functions

		/// <summary>
		/// Determines if a object can be pasted
		/// </summary>
		/// <param name="_selectedObject">Object to determine ability to paste</param>
		/// <returns>True if so, else False</returns>
		public static bool IsPastePossible(object _selectedObject)
		{
			// Only AbstractObject selections are checked further; anything else, including null,
			// cannot receive a paste.
			if (! (_selectedObject is AbstractObject))
			{
				return false;
			}
			return IsPastePossible(_selectedObject, m_clipboardObject);
		}

		/// <summary>
		/// Determines if its possible to paste an object
		/// </summary>
		/// <param name="_selectedObject">Object to determine ability to paste</param>
		/// <param name="_clipboardObject">Object in the clipboard</param>
		/// <returns>True if so, else False</returns>
		private static bool IsPastePossible(object _selectedObject, object _clipboardObject)
		{
			// This test runs again on each recursive call, so a target built by the factory must
			// also be IQueueSerializable or the whole check fails.
			if (_clipboardObject == null || (! (_selectedObject is IQueueSerializable)))
			{
				return false;
			}
            // A group on the clipboard passes only if each child group and each child document
            // type passes against the same target, checked recursively; a group with no children
            // passes.
            if (_clipboardObject is DocumentTypeGroup)
            {
                DocumentTypeGroup dt = _clipboardObject as DocumentTypeGroup;
                bool canPaste = true;
                foreach (DocumentTypeGroup group in dt.ChildDocumentGroups.Values)
                {
                    canPaste &= IsPastePossible(_selectedObject, group);
                }
                foreach (IDocumentType doctype in dt.ChildDocumentTypes.Values)
                {
                    canPaste &= IsPastePossible(_selectedObject, doctype);
                }
                return canPaste;
            }
            else
            {
                // For any other clipboard object, the target's type picks the accepted types. For
                // example, a Client accepts ItemType and WorkflowType, and an InspectionType
                // accepts FormType.
                if (_selectedObject is Client)
                {
                    if (_clipboardObject is ItemType)
                    {
                        return true;
                    }
                    if (_clipboardObject is WorkflowType)
                    {
                        return true;
                    }
                }
                else if (_selectedObject is ItemType)
                {
                    if (_clipboardObject is ItemType
                        || _clipboardObject is DocumentTypeGroup
                        || _clipboardObject is InspectionType)
                    {
                        return true;
                    }
                }
                else if (_selectedObject is ItemParameterShell)
                {
                    if (_clipboardObject is QuestionType || _clipboardObject is QuestionTypeGroup) return true;
                }
                else if (_selectedObject is DocumentTypeGroup)
                {
                    DocumentTypeGroup doc = _selectedObject as DocumentTypeGroup;
                    // A group defers to the rules of its parent's object type: the factory builds
                    // a fresh object of that type, and that object is checked in the group's
                    // place. A group without ParentObjectTypeID falls through to false.
                    if (doc.ParentObjectTypeID != null)
                    {
                        AbstractObject obj = BiomeObjectFactory.GetNewObject(((BiomeObjectTypeID)doc.ParentObjectTypeID));
                        return (IsPastePossible(obj, _clipboardObject));
                    }
                }
                else if (_selectedObject is FormType)
                {
                    if (_clipboardObject is QuestionTypeGroup || _clipboardObject is QuestionType)
                    {
                        return true;
                    }
                }
                else if (_selectedObject is QuestionTypeGroup)
                {
                    if (_clipboardObject is QuestionType)
                    {
                        return true;
                    }
                }
                else if (_selectedObject is QuestionType)
                {
                }
                else if (_selectedObject is BiomeTrigger)
                {
                    if (_clipboardObject is QuestionType || _clipboardObject is IAction)
                    {
                        return true;
                    }
                }
                else if (_selectedObject is InspectionType)
                {
                    if (_clipboardObject is FormType || _clipboardObject is DocumentTypeGroup)
                    {
                        return true;
                    }
                }
                else if (_selectedObject is WorkflowType)
                {
                    if (_clipboardObject is WorkflowType || _clipboardObject is QuestionType)
                    {
                        return true;
                    }
                }
            }

			// Any pair not accepted above cannot be pasted.
			return false;
		}

        /// <summary>
        /// Adds an object (a cloned copy) to its parent
        /// </summary>
        private static void AddToParent(object _parent, object _child, Client _client)
		{
			// A shell stands for its ItemType, so the child goes into that ItemType's containers,
			// and the ItemType's Guid becomes the child's parent Guid.
			if (_parent is ItemParameterShell)
			{
				_parent = (_parent as ItemParameterShell).ItemType;
			}

            // On a trigger, an action goes straight into Actions. Any other child is redirected to
            // the object that TriggerHelper.GetTriggerQuestionActionCreateIfNull returns for that
            // trigger.
            if (_parent is BiomeTrigger)
            {
                if (_child is IAction)
                {
                    (_parent as BiomeTrigger).Actions.Add(_child as IAction);
                }
                else
                {
                    _parent = TriggerHelper.GetTriggerQuestionActionCreateIfNull(_parent as BiomeTrigger);
                }
            }

			// The child's type picks the collection. The parent must implement the matching
			// interface, or the as-cast yields null and the call throws.
			if (_child is IQuestionType)
			{
				(_parent as IQuestionTypeContainer).QuestionTypes.Add(_child as QuestionType);
			}
			else if (_child is QuestionTypeGroup)
			{
				(_parent as IQuestionTypeContainer).QuestionTypeGroups.Add(_child as QuestionTypeGroup);
			}
			else if (_child is IDocumentTypeGroup)
			{
                // Document type groups are attached through plClient, using the parent's Guid,
                // rather than added to a collection here.
                plClient.AddToParentObject((_parent as IDocumentTypeGroup).Guid, (_child as IDocumentTypeGroup), _client);
			}
            else if (_child is BiomeTrigger)
            {
                (_parent as IQuestionType).Triggers.Add(_child as BiomeTrigger);
            }

			// This runs last, so the child's parent Guid is taken from the parent after any shell
			// or trigger redirection.
			if (_parent is IBiomeObject && _child is IHasParent)
			{
				(_child as IHasParent).ParentObjectGuid = (_parent as IBiomeObject).Guid;
			}
		}

        /// <summary>
        /// Pastes without renaming and returns the new copy, or null when the pair fails
        /// IsPastePossible.
        /// </summary>
        public static object Paste(IBiomeObject _parentObject, Client _client)
        {
            return (Paste(_parentObject, m_clipboardObject, _client));
        }

        public static object Paste(List<string> siblingNames, AbstractNamedObject _parentObject, Client _client)
        {
            // The sibling list is in effect only for this one paste and is cleared afterwards, so
            // later pastes through the other overload do not rename.
            m_usedNames = siblingNames;
            object cmr = Paste(_parentObject, m_clipboardObject, _client);
            m_usedNames = null;

            return cmr;
        }

        /// <summary>
        /// The steps run in order: check, clone with remapped Guids, optional rename, client
        /// registration, then attach. A failed check returns null before anything changes.
        /// </summary>
        private static object Paste(object _parentObject, object _childObject, Client _client)
        {
            if (!IsPastePossible(_parentObject, _childObject))
            {
                return null;
            }

            object copy = CloneAndChangeGuids(_childObject as IQueueSerializable, _parentObject);

            // Renaming requires the copy to implement INamedObject.
            if (m_usedNames != null)
            {
                (copy as NorreRex.Interfaces.INamedObject).Name = SetNewName((copy as NorreRex.Interfaces.INamedObject).Name, 1);
            }

            // Without a client, the copied document type tree is attached but not registered in
            // the client's All lists.
            if (copy is IDocumentTypeGroup && _client != null)
            {
                AddToAlls(copy as IDocumentTypeGroup, _client);
            }

            AddToParent(_parentObject, copy, _client);

            return copy;
        }

        /// <summary>
        /// Returns _currentName unchanged if no used name equals it. Otherwise it appends a " - n"
        /// suffix, or replaces an existing " - digits" suffix, and recurses until the name is free.
        /// With used names "Form" and "Form - 1", "Form" first becomes "Form - 1", which matches
        /// again and ends as "Form - 2".
        /// </summary>
        private static string SetNewName(string _currentName, int _count)
        {
            string newName = _currentName;
            Match m;
            foreach (string name in m_usedNames)
            {
                if (name == newName)
                {
                    m = Regex.Match(newName, @"(.*)(\s-\s\d*)", RegexOptions.IgnoreCase);
                    if (m.Success)
                    {
                        newName = SetNewName(string.Format("{0} - {1}", m.Groups[1].Value, _count), _count + 1);
                    }
                    else
                    {
                        newName = SetNewName(string.Format("{0} - {1}", newName, _count), _count++);
                    }
                }
            }
            return newName;
        }

        /// <summary>
        /// Files the group in the client list for its concrete type, or in AllDocumentGroups for
        /// any other group. It then recurses into child types and child groups, so every node of
        /// the pasted tree is registered.
        /// </summary>
        private static void AddToAlls(IDocumentTypeGroup _group, Client _client)
        {
            if (_group is ItemType) _client.AllItemTypes.Add(_group as IDocumentType);
            else if (_group is InspectionType) _client.AllInspectionTypes.Add(_group as IDocumentType);
            else if (_group is FormType) _client.AllFormTypes.Add(_group as IDocumentType);
            else if (_group is WorkflowType) _client.AllWorkflowTypes.Add(_group as IDocumentType);
            else _client.AllDocumentGroups.Add(_group);

            foreach (IDocumentType dt in _group.ChildDocumentTypes.Values) AddToAlls(dt, _client);
            foreach (IDocumentTypeGroup g in _group.ChildDocumentGroups.Values) AddToAlls(g, _client);
        }

		/// <summary>
		/// Pastes a copy of an object to a parent object
		/// </summary>
		/// <param name="_originalobject">Object for copy</param>
		/// <param name="_newParent">Parent for the clone copy to be pasted to</param>
		/// <returns>The cloned object</returns>
		private static object CloneAndChangeGuids(IQueueSerializable _originalobject, object _newParent)
		{
			// Maps each Guid found in the copy to the Guid that replaces it.
			Dictionary<Guid, Guid> guidLibrary = new Dictionary<Guid, Guid>();
			QueuedObject qo = null;

            // All later steps work on the copy that HandlePreCopyAdjustments returns, not on the
            // object passed in.
            _originalobject = HandlePreCopyAdjustments(_originalobject);

            // Objects that support deep serialization supply their deep queued form; all others
            // supply the plain one.
            if (_originalobject is IDeepQueueSerializable)
            {
                qo = ((IDeepQueueSerializable) _originalobject).GetDeepQueuedObject();
            }
            else
            {
                qo = _originalobject.GetQueuedObject();
            }
            // The first pass fills the map from the Guids found in the queued tree.
            QueuedObjectHelper.Traverse(qo, QueuedObjectHelper.CollectGuidsOperation, guidLibrary);

			// When the original has a parent Guid, that Guid is mapped to the new parent's Guid,
			// so the rewrite reparents the copy. _newParent must then be an IBiomeObject.
			if (_originalobject is IHasParent &&
				!GuidHelper.IsNullOrEmpty(((IHasParent) _originalobject).ParentObjectGuid))
			{
				guidLibrary[(((IHasParent) _originalobject).ParentObjectGuid).Value] =
					(((IBiomeObject) _newParent).Guid);
			}

            // The second pass rewrites Guids in the queued tree through the map, and the tree is
            // then turned back into an object.
            QueuedObjectHelper.Traverse(qo, QueuedObjectHelper.ReplaceGuidsOperationIgnorePartyGuidBonIDOperationFilterOn, guidLibrary);

			return QueuedObject.GetObject(qo);
		}

        /// <summary>
        /// Copies the object, then fixes summary-question tables in the copy. Question containers
        /// are walked through AllQuestionTypes, and a lone QuestionType is handled directly. For
        /// document type groups, each child is adjusted recursively and the result is added to the
        /// clone's child collections.
        /// </summary>
        private static NorreRex.Interfaces.IQueueSerializable HandlePreCopyAdjustments(NorreRex.Interfaces.IQueueSerializable originalobject)
        {
            IQueueSerializable clone = QueuedObjectHelper.CopyObject<IQueueSerializable>(originalobject);

            if (originalobject is IQuestionTypeContainer)
            {
                IQuestionTypeContainer itm = clone as IQuestionTypeContainer;
                foreach (KeyValuePair<Guid, QuestionType> kvp in itm.AllQuestionTypes)
                {
                    // The original question with the same key supplies the table pointer, because
                    // the pointer on the copy is cleared.
                    QuestionType originalQT = ((IQuestionTypeContainer)originalobject).AllQuestionTypes[kvp.Key];
                    HandlePreCopyAdjustments(originalQT, kvp.Value);
                }
            }

            if (originalobject is QuestionType)
            {
                HandlePreCopyAdjustments(originalobject as QuestionType, clone as QuestionType);
            }

            if (originalobject is IDocumentTypeGroup)
            {
                IDocumentTypeGroup itm = originalobject as IDocumentTypeGroup;
                IDocumentTypeGroup itmClone = clone as IDocumentTypeGroup;

                foreach (IDocumentTypeGroup childGrp in itm.ChildDocumentGroups.Values.ToArray())
                {
                    IQueueSerializable clonedChild = HandlePreCopyAdjustments((IQueueSerializable)childGrp);
                    itmClone.ChildDocumentGroups.Add(clonedChild as DocumentTypeGroup);
                }

                foreach (IDocumentType childDocType in itm.ChildDocumentTypes.Values.ToArray())
                {
                    IQueueSerializable clonedChild = HandlePreCopyAdjustments((IQueueSerializable)childDocType);
                    itmClone.ChildDocumentTypes.Add(clonedChild as IDocumentType);
                }
            }
            return clone;
        }

        private static void HandlePreCopyAdjustments(QuestionType originalobject, QuestionType qt)
        {
            // Only questions whose input method is SummaryInputMethod are changed; all others are
            // left alone.
            SummaryInputMethod sim = qt.BiomeDataType.InputMethod as SummaryInputMethod;
            if (sim != null)
            {
                BlobPointer bp = ((SummaryInputMethod)originalobject.BiomeDataType.InputMethod).TableBlobPointer;
                // The copy never keeps the original pointer. Its LegacyTable is filled from the
                // original's source, and the first present source wins: file location, then
                // in-memory object, then stream.
                sim.TableBlobPointer = null;
                if (bp != null && bp.OriginalMediaReference.IsSet)
                {
                    if (bp.OriginalMediaReference.FileLocation != null)
                    {
                        sim.LegacyTable = QueuedObject.DeserializeAndGetObject<BiomeTable>(System.IO.File.ReadAllBytes(bp.OriginalMediaReference.FileLocation), true);
                        return;
                    }
                    if (bp.OriginalMediaReference.InMemoryObject != null)
                    {
                        sim.LegacyTable = QueuedObjectHelper.CopyObject<BiomeTable>(bp.OriginalMediaReference.InMemoryObject as BiomeTable);
                        return;
                    }
                    if (bp.OriginalMediaReference.MediaStream != null)
                    {
                        // The stream position is saved and restored, so the original reference is
                        // left where it was.
                        long position = bp.OriginalMediaReference.MediaStream.Position;
                        bp.OriginalMediaReference.MediaStream.Seek(0, System.IO.SeekOrigin.Begin);
                        sim.LegacyTable = QueuedObject.DeserializeAndGetObject<BiomeTable>(StreamHelper.ReadToEnd(bp.OriginalMediaReference.MediaStream), true);
                        bp.OriginalMediaReference.MediaStream.Seek(position, System.IO.SeekOrigin.Begin);
                        return;
                    }
                }
                else if (bp != null)
                {
                    // A pointer without a set original media reference is loaded through
                    // BlobManager. Its DrawingMediaReference stream is read, then disposed and
                    // cleared.
                    if (MobileCoreController.GetInstance().BlobManager.LoadBlob(bp, ImageStoreFileType.Original, MediaReferenceType.Path, true))
                    {
                        byte[] serializedTable = StreamHelper.ReadToEnd(bp.DrawingMediaReference.MediaStream);
                        bp.DrawingMediaReference.MediaStream.Dispose();
                        bp.DrawingMediaReference.MediaStream = null;
                        sim.LegacyTable = QueuedObject.DeserializeAndGetObject<BiomeTable>(serializedTable, true);
                        sim.TableBlobPointer = null;
                    }
                }
            }
        }
        
		#endregion
	}
}
