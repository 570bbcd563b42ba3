/*
 * Builds a tree of document-type groups, document types, question types, question-type groups,
 * triggers and actions from a client object graph, with every node created by one shared
 * NodeManager. The public entry points recurse through the graph and order siblings by
 * SequenceNumber. Except in the base-asset-type walk, they skip inactive objects unless the
 * inherited showInactive flag is set. Question nodes stay in the tree but are disabled when
 * LimitToInputMethods is non-empty and none of three input-method comparisons accepts the
 * question. PopulateClientTree sets NodeManager's static SuspendSequencing flag for the whole
 * build and clears it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Telerik.WinControls;
using NorreRex.Factories;
using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.TreeNodes;
using NorreRex.UI.ControlLayer.TreeNodes.AssetTree;
using NorreRex.UI.Managers;
using NorreRex.Interfaces;
using NorreRex.Interfaces.Actions;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.Objects.Shells;
using Resco.Controls.AdvancedTree;

namespace NorreRex.UI.InterfaceLayer.Trees
{
    /// <summary>
    /// Tree control whose populate methods only add nodes, so callers supply or create the parent
    /// node each call attaches to.
    /// </summary>
    public class AssetTreeView : AbstractTree
    {
        #region Properties

        /// <summary>
        /// Backing field for AssetOnlyView; the setter below also switches the background colour.
        /// </summary>
        private bool mAssetOnlyView;
        /// <summary>
        /// Created once in the constructor; its AddAssetParameterContainers setting persists
        /// between populate calls, so each entry point that depends on it sets it first.
        /// </summary>
        private NodeManager m_nodeManager;
        public bool AssetOnlyView
        {
            get { return mAssetOnlyView; }
            set
            {
                mAssetOnlyView = value;
                if (mAssetOnlyView)
                {
                    BackColor = Color.Cyan;
                }
                else
                {
                    BackColor = Color.White;
                }
                // Forces a repaint so the new background colour shows without waiting for another
                // redraw.
                Invalidate();
            }
        }
        /// <summary>
        /// Null or empty means no filtering; otherwise question nodes whose input method passes
        /// none of the checks in ProcessQuestionType are added disabled, not omitted.
        /// </summary>
        public List<AbstractInputMethod> LimitToInputMethods { get; set; } 
        /// <summary>
        /// Only loosens the check where the allowed method is IntegerMathInputMethod and the
        /// question uses IntegerInputMethod; the other numeric pairings match regardless.
        /// </summary>
        public bool TreatMathAndNumericEqually { get; set; } 
        /// <summary>
        /// Only loosens the check where the allowed method is TextInputMethod and the question uses
        /// TextMathInputMethod; the reverse pairing matches regardless.
        /// </summary>
        public bool TreatMathAndTextEqually { get; set; } 

        /// <summary>
        /// When true, static question types from StaticQuestionTypeHelper are added before the
        /// ordered questions of each document type, but not of question groups or question actions.
        /// </summary>
        public bool ShowFixedProperties { get; set; }

        #endregion Properties

        public AssetTreeView()
        {
            InitializeComponent();

            // The node manager gets this tree and a null second argument; every node added by this
            // class goes through it.
            m_nodeManager = new NodeManager(this, null);

            // Starting with an empty list leaves input-method filtering off until a caller adds
            // methods.
            LimitToInputMethods = new List<AbstractInputMethod>();
        }

        public override void SetObjectChangedDelegate(NodeManager.InternalObjectChangedDelegate _changedDelegate)
        {
            base.SetObjectChangedDelegate(_changedDelegate);
            // Both the base tree and the node manager receive the delegate, so nodes created
            // through m_nodeManager report changes to the same handler.
            m_nodeManager.InternalObjectChanged = _changedDelegate;
        }

        public void PopulateClientTree(Client _client, Boolean _showQuestionContainers )
        {
            // The client becomes a top-level node because the parent passed is null.
            AIFAbstractNode node = m_nodeManager.InitializeNewNode(_client, Enums.NodeInsertionTypeEnum.ADD, null);

            // Suspended for the whole recursive build and cleared only after ExpandAll.
            NodeManager.SuspendSequencing = true;

            // Set before PopulateTree so it applies to every node created during this build.
            m_nodeManager.AddAssetParameterContainers = _showQuestionContainers;

            PopulateTree(_client, node, true);

            ExpandAll();

            NodeManager.SuspendSequencing = false;
        }
        public void PopulateBaseAssetTypes(Client _client)
        {
            // Turned off before any node is created; the setting remains on the shared node
            // manager for later populate calls.
            m_nodeManager.AddAssetParameterContainers = false;

            AIFAbstractNode node = m_nodeManager.InitializeNewNode(_client, Enums.NodeInsertionTypeEnum.ADD, null);

            populateChildBaseDocumentTypeGroups(_client, node);
        }

        /// <summary>
        /// Recursively adds child document types and groups as CHILD insertions, with no Active
        /// check and no question containers.
        /// </summary>
        private void populateChildBaseDocumentTypeGroups(IDocumentTypeGroup _documentTypeGroup, AIFAbstractNode _parentNode)
        {
            // Child types are converted to IDocumentTypeGroup so they can be concatenated with the
            // child groups into one sortable sequence.
            List<IDocumentTypeGroup> tempDoctypeList = ListHelper.ConvertListToType<IDocumentTypeGroup, IDocumentType>(_documentTypeGroup.ChildDocumentTypes.Values.ToList());

            IOrderedEnumerable<IDocumentTypeGroup> doctypeList = tempDoctypeList.Concat<IDocumentTypeGroup>(_documentTypeGroup.ChildDocumentGroups.Values).OrderBy(doctype => doctype.SequenceNumber);

            // Sequence is walked in descending order; children numbered 1, 2, 3 are inserted as 3,
            // 2, 1.
            foreach (IDocumentTypeGroup doc in doctypeList.Reverse())
            {
                AIFAbstractNode node = m_nodeManager.InitializeNewNode(doc, Enums.NodeInsertionTypeEnum.CHILD, _parentNode);
                populateChildBaseDocumentTypeGroups(doc, node);

            }
        }
        /// <summary>
        /// Adds each active (or shown-inactive) entry, then its questions if it is a document type,
        /// then recurses into its children sorted by sequence; an inactive entry hides its whole
        /// subtree.
        /// </summary>
        public void PopulateTree(IOrderedEnumerable<IDocumentTypeGroup> _orderedEnumerable, AIFAbstractNode _parentNode)
        {
            foreach (IDocumentTypeGroup doc in _orderedEnumerable)
            {
                if( doc.Active || showInactive )
                {
                    AIFAbstractNode node = m_nodeManager.InitializeNewNode(doc, Enums.NodeInsertionTypeEnum.ADD, _parentNode);
                   
                    if (doc is IDocumentType)
                    {
                        AIFAbstractNode questionNode = node;
                        // For an item type, questions go under the item node's ParameterNode
                        // instead of the item node; the `as` cast relies on the node manager
                        // returning an ItemTypeNode for an ItemType.
                        if (doc is ItemType)
                        {
                            ItemTypeNode itn = node as ItemTypeNode;
                            questionNode = itn.ParameterNode;
                        }
                        ProcessQuestionContainer(doc as IDocumentType, questionNode);
                    }

                    IOrderedEnumerable<IDocumentTypeGroup> childList = ListHelper.GetListSortedBySequence<IDocumentTypeGroup, IDocumentType, IDocumentTypeGroup>(doc.ChildDocumentTypes, doc.ChildDocumentGroups);

                    PopulateTree(childList, node);
                }
            }
        }

        /// <summary>
        /// Merges the container's question groups and question types into one sequence-ordered list
        /// and adds each under the given parent node.
        /// </summary>
        private void ProcessQuestionContainer(IQuestionTypeContainer _questionTypeContainer, AIFAbstractNode _parentNode)
        {
            IOrderedEnumerable<ISequenceObject> containers = ListHelper.GetListSortedBySequence(_questionTypeContainer.QuestionTypeGroups, _questionTypeContainer.QuestionTypes);
            BiomeDictionary<QuestionType> staticQuestions = null;

            // Static questions go first, ahead of the container's own sequence-ordered questions.
            if (ShowFixedProperties && _questionTypeContainer is IDocumentType)
            {
                staticQuestions = StaticQuestionTypeHelper.GetDocStaticQuestionTypes(true, false, true, false);
                foreach (QuestionType question in staticQuestions.Values)
                {
                    ProcessQuestionType(question, _parentNode);
                }
            }

            // Entries that are neither QuestionType nor QuestionTypeGroup are ignored.
            foreach (ISequenceObject obj in containers)
            {
                if (obj is QuestionType)
                {
                    ProcessQuestionType(obj as QuestionType, _parentNode);
                }
                else if (obj is QuestionTypeGroup)
                {
                    ProcessQuestionTypeGroup(obj as QuestionTypeGroup, _parentNode);
                }
            }
        }

        /// <summary>
        /// Creates a node for the group and nests its questions beneath it; an inactive group hides
        /// everything inside it.
        /// </summary>
        private void ProcessQuestionTypeGroup(QuestionTypeGroup questionTypeGroup, AIFAbstractNode parentNode)
        {
            if (questionTypeGroup.Active || showInactive)
            {
                AIFAbstractNode questionContainerNode = m_nodeManager.InitializeNewNode(questionTypeGroup, Enums.NodeInsertionTypeEnum.ADD, parentNode);
                ProcessQuestionContainer(questionTypeGroup, questionContainerNode);
            }
        }
        
        /// <summary>
        /// Orders the dictionary's questions via ListHelper and hands each to ProcessQuestionType
        /// under the same parent.
        /// </summary>
        private void PopulateTree(BiomeDictionary<QuestionType> questions, AIFAbstractNode parentNode)
        {
            IOrderedEnumerable<QuestionType> orderedQuestions = ListHelper.GetListSortedBySequence(questions);

            foreach (QuestionType question in orderedQuestions)
            {
                ProcessQuestionType(question, parentNode);
            }
        }

        /// <summary>
        /// Adds the question node, nests its triggers, then applies the input-method filter;
        /// disabled nodes still keep their trigger subtrees.
        /// </summary>
        private void ProcessQuestionType(QuestionType _question, AIFAbstractNode _parentNode)
        {
            if (_question.Active || showInactive)
            {
                AIFAbstractNode node = m_nodeManager.InitializeNewNode(_question, Enums.NodeInsertionTypeEnum.ADD, _parentNode);

                if (_question.Triggers != null && _question.Triggers.Count > 0)
                {
                    PopulateTree(_question.Triggers, node);
                }

                if (LimitToInputMethods != null && LimitToInputMethods.Count > 0)
                {
                    // Example: with LimitToInputMethods holding an IntegerInputMethod and a
                    // question using IntegerMathInputMethod, CheckInputType fails but
                    // CheckMathNumericQuestionType matches its second clause, so the node stays
                    // enabled.
                    if (!CheckInputType(LimitToInputMethods, _question.BiomeDataType.InputMethod) && 
                        !CheckMathNumericQuestionType(LimitToInputMethods, _question.BiomeDataType.InputMethod) &&
                        !CheckMathTextQuestionType(LimitToInputMethods, _question.BiomeDataType.InputMethod))
                    {
                        node.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Requires the exact runtime type, so a subclass of an allowed method does not match here.
        /// </summary>
        private bool CheckInputType(List<AbstractInputMethod> limitToInputMethods, AbstractInputMethod inputMethod)
        {
            foreach (AbstractInputMethod limitMethod in limitToInputMethods)
            {
                if (limitMethod.GetType() == inputMethod.GetType())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so TreatMathAndTextEqually guards only the first
        /// pairing. Example: flag false, allowed TextInputMethod, question TextMathInputMethod
        /// gives false.
        /// </summary>
        private bool CheckMathTextQuestionType(List<AbstractInputMethod> _inputMethod1, AbstractInputMethod _inputMethod2)
        {
            foreach (AbstractInputMethod inputMethod in _inputMethod1)
            {
                if ((TreatMathAndTextEqually &&
                     inputMethod is TextInputMethod &&
                     _inputMethod2 is TextMathInputMethod) ||
                    (inputMethod is TextMathInputMethod &&
                     _inputMethod2 is TextInputMethod))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the first clause depends on TreatMathAndNumericEqually. Decimal pairs match in both
        /// directions, and an allowed TextMathInputMethod accepts any question whose method is an
        /// AbstractTextInputMethod.
        /// </summary>
        private bool CheckMathNumericQuestionType(List<AbstractInputMethod> _inputMethod1, AbstractInputMethod _inputMethod2)
        {
            foreach (AbstractInputMethod inputMethod in _inputMethod1)
            {
                if (    (TreatMathAndNumericEqually &&
                         inputMethod is IntegerMathInputMethod &&
                         _inputMethod2 is IntegerInputMethod)
                        ||
                        (inputMethod is IntegerInputMethod &&
                         _inputMethod2 is IntegerMathInputMethod)                       
                        ||
                        (inputMethod is DecimalMathInputMethod &&
                         _inputMethod2 is DecimalInputMethod)
                        ||
                        (inputMethod is DecimalInputMethod &&
                         _inputMethod2 is DecimalMathInputMethod)
                        ||
                        (inputMethod is TextMathInputMethod &&
                         _inputMethod2 is AbstractTextInputMethod)
                    )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Triggers are ordered by SequenceNumber; each active one gets a node with its actions
        /// nested under it.
        /// </summary>
        public void PopulateTree(BiomeDictionary<BiomeTrigger> _triggers, AIFAbstractNode _parentNode)
        {
            IOrderedEnumerable<BiomeTrigger> triggers = _triggers.Values.OrderBy(trigger => trigger.SequenceNumber);
            foreach (BiomeTrigger trigger in triggers)
            {
                if (trigger.Active || showInactive)
                {
                    AIFAbstractNode node = m_nodeManager.InitializeNewNode(trigger, Enums.NodeInsertionTypeEnum.ADD, _parentNode);
                    PopulateTree(trigger.Actions, node);
                }
            }
        }

        /// <summary>
        /// Actions not implementing IActive are always shown. A QuestionAction gets no node of its
        /// own: its questions attach directly to the parent node.
        /// </summary>
        public void PopulateTree(List<IAction> _actions, AIFAbstractNode _parentNode)
        {
            IOrderedEnumerable<IAction> actions = _actions.OrderBy(action => action.SequenceNumber);

            foreach (IAction action in actions)
            {
                if (!(action is IActive) || ((IActive)action).Active || showInactive)
                {
                    if (action is QuestionAction)
                    {
                        QuestionAction qa = (QuestionAction)action;
                        ProcessQuestionContainer(qa, _parentNode);
                    }
                    else
                    {
                        m_nodeManager.InitializeNewNode(action, Enums.NodeInsertionTypeEnum.ADD, _parentNode);
                    }
                }
            }
        }
        /// <summary>
        /// Same as the three-argument overload with descent into child document types turned on.
        /// </summary>
        public void PopulateTree(IBiomeObject _object, AIFAbstractNode _objectNode)
        {
            PopulateTree(_object, _objectNode, true);
        }

        /// <summary>
        /// Fills an existing node for the object. Unlike PopulateTree, it creates a new node for a
        /// QuestionTypeGroup or QuestionType itself rather than only for their contents.
        /// </summary>
        public void CreateAndPopulateTree(IBiomeObject _object, AIFAbstractNode _objectNode, Boolean _continueToChildren)
        {
            AIFAbstractNode node = _objectNode;
            IBiomeObject iObject = _object;

            if (_object is ItemType)
            {
                // An item type's questions are placed under its parameter node.
                node = NodeManager.GetItemParameterNode(_object as ItemType, _objectNode as ItemTypeNode);
            }

            // A parameter shell takes its questions from the wrapped ItemType. Child document
            // types and actions move to the parent of the shell's node.
            if (_object is ItemParameterShell)
            {
                iObject = ((ItemParameterShell)_object).ItemType;
                _objectNode = node.ParentNode;
            }

            // The else-if keeps a question group from also passing through the
            // IQuestionTypeContainer branch, which would add its questions a second time.
            if (_object is QuestionTypeGroup)
            {
                ProcessQuestionTypeGroup((QuestionTypeGroup)_object, node);
            }

            else if (iObject is IQuestionTypeContainer)
            {
                IQuestionTypeContainer container = iObject as IQuestionTypeContainer;
                ProcessQuestionContainer(container, node);
            }

            if (_object is IDocumentTypeGroup)
            {
                IDocumentTypeGroup documentTypeGroup = _object as IDocumentTypeGroup;

                List<IDocumentTypeGroup> tempDoctypeList = ListHelper.ConvertListToType<IDocumentTypeGroup, IDocumentType>(documentTypeGroup.ChildDocumentTypes.Values.ToList());

                // When false, only the object's own questions are added and child document types
                // are left out.
                if (_continueToChildren)
                {
                    IOrderedEnumerable<IDocumentTypeGroup> childList = tempDoctypeList.Concat<IDocumentTypeGroup>(documentTypeGroup.ChildDocumentGroups.Values).OrderBy(doctype => doctype.SequenceNumber);
                    
                    
                    PopulateTree(childList, _objectNode);

                    // A client's orphaned document types are added under the same node after its
                    // regular children.
                    if (_object is Client)
                    {
                        if (((Client)_object).AllOrphans.Count > 0)
                        {
                            List<IDocumentTypeGroup> tempDoctypeList2 = ListHelper.ConvertListToType<IDocumentTypeGroup, IDocumentType>(((Client)_object).AllOrphans.Values.ToList());
                            IOrderedEnumerable<IDocumentTypeGroup> orphanChildList = tempDoctypeList2.Concat<IDocumentTypeGroup>(documentTypeGroup.ChildDocumentGroups.Values).OrderBy(doctype => doctype.SequenceNumber);
                            PopulateTree(orphanChildList, _objectNode);
                        }
                    }
                }
            }

            // Adds a new node for the question under node, with its triggers and the input-method
            // filter applied.
            if (_object is QuestionType)
            {
                ProcessQuestionType((QuestionType)_object, node);
            }

            // Trigger actions attach to _objectNode, after any shell adjustment above.
            if (_object is BiomeTrigger)
            {
                PopulateTree(((BiomeTrigger)_object).Actions, _objectNode);
            }
        }
        
        /// <summary>
        /// Unlike CreateAndPopulateTree, a QuestionTypeGroup goes through the
        /// IQuestionTypeContainer branch, so its questions land directly under the given node with
        /// no new group node, and a QuestionType adds nothing.
        /// </summary>
        public void PopulateTree(IBiomeObject _object, AIFAbstractNode _objectNode, Boolean _continueToChildDocumentTypes)
        {
            AIFAbstractNode node = _objectNode;
            IBiomeObject iObject = _object;

            if (_object is ItemType)
            {
                node = NodeManager.GetItemParameterNode(_object as ItemType, _objectNode as ItemTypeNode);
            }

            if (_object is ItemParameterShell)
            {
                iObject = ((ItemParameterShell)_object).ItemType;
                _objectNode = node.ParentNode;
            }

            if (iObject is IQuestionTypeContainer)
            {
                IQuestionTypeContainer container = iObject as IQuestionTypeContainer;
                ProcessQuestionContainer(container, node);
            }

            if (_object is IDocumentTypeGroup)
            {
                IDocumentTypeGroup documentTypeGroup = _object as IDocumentTypeGroup;

                List<IDocumentTypeGroup> tempDoctypeList = ListHelper.ConvertListToType<IDocumentTypeGroup, IDocumentType>(documentTypeGroup.ChildDocumentTypes.Values.ToList());

                if (_continueToChildDocumentTypes)
                {
                    IOrderedEnumerable<IDocumentTypeGroup> childList = tempDoctypeList.Concat<IDocumentTypeGroup>(documentTypeGroup.ChildDocumentGroups.Values).OrderBy(doctype => doctype.SequenceNumber);
                    PopulateTree(childList, _objectNode);

                    if (_object is Client)
                    {
                        if (((Client)_object).AllOrphans.Count > 0)
                        {
                            List<IDocumentTypeGroup> tempDoctypeList2 = ListHelper.ConvertListToType<IDocumentTypeGroup, IDocumentType>(((Client)_object).AllOrphans.Values.ToList());
                            IOrderedEnumerable<IDocumentTypeGroup> orphanChildList = tempDoctypeList2.Concat<IDocumentTypeGroup>(documentTypeGroup.ChildDocumentGroups.Values).OrderBy(doctype => doctype.SequenceNumber);
                            PopulateTree(orphanChildList, _objectNode);
                        }
                    }
                }
            }

            if (_object is BiomeTrigger)
            {
                PopulateTree(((BiomeTrigger)_object).Actions, _objectNode);
            }
        }
        /// <summary>
        /// Lets outside callers add single nodes through the same node manager, so they share its
        /// settings and change delegate.
        /// </summary>
        public AIFAbstractNode InitializeNewNode(AbstractNamedObject _object, Enums.NodeInsertionTypeEnum _insertionType, AbstractNode _parentNode)
        {
            return m_nodeManager.InitializeNewNode(_object, _insertionType, _parentNode);
        }

#pragma warning disable
		/// <summary>
		/// Turns off drag-and-drop and plus/minus animation between BeginInit/EndInit so the
		/// changes apply as one batch.
		/// </summary>
		private void InitializeComponent()
		{
            BeginInit();
            SuspendLayout();
            AllowDragDrop = false;
            AllowDrop = false;
            AllowPlusMinusAnimation = false;
            EndInit();
            ResumeLayout(false);
            PerformLayout();
		}
#pragma warning restore 
	}
}
