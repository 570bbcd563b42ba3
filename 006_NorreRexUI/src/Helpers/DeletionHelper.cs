using System;
using System.Collections.Generic;

using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Interfaces.Actions;
using NorreRex.Objects;
using NorreRex.UI.Helpers;
using NorreRex.UI.Objects.Shells;

using Telerik.WinControls.UI;

namespace NorreRex.UI.Helpers
{
	/// <summary>
	/// Deletion here only sets Active to false down the object graph. No collection is modified.
	/// </summary>
	public static class DeletionHelper
	{
		/// <summary>
		/// Deactivates an object and recursively deletes its triggers, actions, question types
		/// and child document types and groups.
		/// </summary>
		public static void DeleteObject(IBiomeObject _biomeObject)
		{
			// Deactivate before doing any recursion
			if (_biomeObject is IActive)
			{
			    ((IActive) _biomeObject).Active = false;
			}

			// These checks are independent, not else-if. An object that implements several
			// interfaces goes through every branch that matches.
			if (_biomeObject is ITriggerContainer)
			{
				var trigCont = _biomeObject as ITriggerContainer;
				// Enumerating Values while recursing is fine because the recursion never adds to
				// or removes from these collections.
				foreach (BiomeTrigger child in trigCont.Triggers.Values)
				{
					DeleteObject(child);
				}
			}

			if (_biomeObject is BiomeTrigger)
			{
				var answer = _biomeObject as BiomeTrigger;
				foreach (IAction child in answer.Actions)
				{
					DeleteObject(child);
				}
			}

			if (_biomeObject is IQuestionTypeContainer)
			{
				var questionContainer = _biomeObject as IQuestionTypeContainer;
				foreach (QuestionType child in questionContainer.AllQuestionTypes.Values)
				{
					DeleteObject(child);
				}
			}

			if (_biomeObject is IDocumentTypeGroup)
			{
				var docTypeGroupContainer = _biomeObject as IDocumentTypeGroup;
				foreach (IDocumentType child in docTypeGroupContainer.ChildDocumentTypes.Values)
				{
					DeleteObject(child);
				}

				// Child document types are handled before child groups. Each group then recurses
				// into its own types and groups.
				foreach (IDocumentTypeGroup child in docTypeGroupContainer.ChildDocumentGroups.Values)
				{
					DeleteObject(child);
				}
			}
		}

		/// <summary>
		/// Removes the specified object from the appropriated question collection for _parent.
		/// </summary>
		/// <param name="_parent">Container that is to hold the child - either an ItemType or Question</param>
		/// <param name="_childGuid">Child for removal from containers collection.</param>
		public static void RemoveObjectFromChildCollection(IBiomeObject _parent, Guid _childGuid)
		{
			// can have any one of many types of parents...
			IBiomeObject parent = _parent;

			// For a trigger, the question action found by TriggerHelper becomes the container to
			// search.
			if (parent is BiomeTrigger)
			{
				var trigger = parent as BiomeTrigger;
				parent = TriggerHelper.GetTriggerQuestionAction(trigger);
			}

			if (parent is ItemParameterShell)
			{
				// A parameter shell stands in for its ItemType, and the ItemType's questions are
				// searched.
				parent = (parent as ItemParameterShell).ItemType;
			}


			// Other parent types are left untouched. A guid found in neither the question types
			// nor the groups is a no-op.
			if (parent is IQuestionTypeContainer)
			{
				IQuestionTypeContainer container = parent as IQuestionTypeContainer;

				if (container.QuestionTypes.ContainsKey(_childGuid))
				{
					container.QuestionTypes.Remove(_childGuid);
				}

				if(container.QuestionTypeGroups.ContainsKey(_childGuid))
				{
					container.QuestionTypeGroups.Remove(_childGuid);
				}
			}
		}
	}
}
