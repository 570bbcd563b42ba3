/*
 * Creates tree nodes for domain objects, inserts them into an AbstractTree, and keeps the wrapped
 * objects' sequence numbers in step with node order. InitializeNewNode maps an object to a node
 * type, places the node as a sibling, a child or an appended node, and then sets its images. Each
 * insertion under a parent renumbers the affected nodes and reports every object whose number
 * changed through the constructor's delegate. The static SuspendSequencing flag is shared by all
 * instances and turns renumbering off while it is set.
 */
using System;
using NorreRex.Interfaces;
using NorreRex.Interfaces.Actions;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.TreeNodes;
using NorreRex.UI.ControlLayer.TreeNodes.AssetTree;
using NorreRex.UI.ControlLayer.TreeNodes.ListTree;
using NorreRex.UI.Enums;
using NorreRex.UI.InterfaceLayer.Trees;
using Telerik.WinControls.UI;

namespace NorreRex.UI.Managers
{
  public class NodeManager
  {
    #region Member Functions

    /// <summary>
    /// Called with each object whose sequence number changes during renumbering. When null, numbers
    /// still change but nothing is reported.
    /// </summary>
    public InternalObjectChangedDelegate InternalObjectChanged;

    public AbstractTree TreeView { get; set; }

    /// <summary>
    /// When true, each new item type node gets an asset parameter child. The constructor turns this
    /// on.
    /// </summary>
    public bool AddAssetParameterContainers { get; set; }

    public static bool SuspendSequencing { get; set; }

    #endregion

    #region Constructors
    public NodeManager(AbstractTree _treeView, InternalObjectChangedDelegate _objectChanged)
    {
      TreeView = _treeView;
      AddAssetParameterContainers = true;
      InternalObjectChanged = _objectChanged;
    }
    #endregion

    #region Functions
    /// <summary>
    /// Tests the object's type in order and returns the node for the first match, or null for an
    /// unrecognised type. The list type branch reads the parent's object, so it needs a non-null
    /// parent.
    /// </summary>
    public AIFAbstractNode GetNewNode(IBiomeObject internalObject, AIFAbstractNode _parentNode)
    {
      if (internalObject is InspectionType)
      {
        return new InspectionTypeNode((InspectionType) internalObject);
      }
      if (internalObject is QuestionType)
      {
        return new QuestionTypeNode((QuestionType) internalObject);
      }
      else if (internalObject is BiomeTrigger)
      {
        return new TriggerNode(internalObject as BiomeTrigger);
      }
      else if (internalObject is QuestionTypeGroup)
      {
        return new QuestionTypeGroupNode((QuestionTypeGroup) internalObject);
      }
      else if (internalObject is FormType)
      {
        return new FormTypeNode((FormType) internalObject);
      }
      else if (internalObject is DocumentTypeGroup)
      {
          return new DocumentGroupNode((DocumentTypeGroup)internalObject);
      }
      else if (internalObject is AbstractAction)
      {
        return new ActionNode(internalObject as AbstractAction);
      }
      else if (internalObject is ItemType)
      {
        var it = (internalObject as ItemType);
        var itemTypeNode = new ItemTypeNode(it);
        // The parameter node is attached as a child of the new item node and expanded before the
        // item node is returned.
        if (AddAssetParameterContainers)
        {
          var itemParameterNode = GetItemParameterNode(it, itemTypeNode);

          itemParameterNode.Expand();

        }
        return itemTypeNode;
      }
        else if (internalObject is Client)
        {
            return new NorreRex.UI.ControlLayer.TreeNodes.AssetTree.ClientNode((Client)internalObject);
        }
        else if (internalObject is ListType)
        {
            var ltypeNode = new ListTypeNode((internalObject as ListType), (_parentNode.InternalAbstractNamedObject as ListTypeGroup));

            return ltypeNode;
        }
        else if (internalObject is ListTypeGroup)
        {
            var ltGrpNode = new ListTypeGroupNode((internalObject as ListTypeGroup));

            return ltGrpNode;
        }

      return null;
    }

    /// <summary>
    /// Returns the existing parameter node if there is one, so repeated calls never add a second
    /// parameter child.
    /// </summary>
    public static ItemParameterNode GetItemParameterNode(ItemType it, ItemTypeNode itemTypeNode)
    {
      if (itemTypeNode.ParameterNode != null)
        return itemTypeNode.ParameterNode;

      var itemParameterShell = new Objects.Shells.ItemParameterShell(it);
      var itemParameterNode = new ItemParameterNode(itemParameterShell, string.Format("Asset Questions for {0}", it.Name));

      itemTypeNode.ParameterNode = itemParameterNode;
      itemTypeNode.Nodes.Add(itemParameterNode);
      return itemParameterNode;
    }

    private AIFAbstractNode GetNewNode(IAction _action)
    {
      return new ActionNode(_action as AbstractAction);
    }

    /// <summary>
    /// Gets the correct insertion point for child node.. The rules are as follows
    /// 1. If the node collection belongs to an itemtype, always place below the parameter node
    /// 2. If the node collection belongs to an itemtype and the child node is an itemtype, place below a document group
    /// 3. Otherwise, if the node collection belongs to a document group and the child node is a document group, place below a formtype
    /// </summary>
    /// <param name="nodes"></param>
    /// <param name="childNode"></param>
    /// <returns></returns>
    private int GetNodeInsertionIndex(RadTreeNodeCollection nodes, AIFAbstractNode childNode)
    {
      // The index defaults to 0, the top. Each match overwrites it, so the node lands after the
      // last matching sibling. Example: an item type child under an item type holding parameter(0)
      // and document group(1) gets 1 from rule 1, then 2 from rule 2.
      int retIndex = 0;

      foreach (RadTreeNode node in nodes)
      {
        //rule 1
        if (node.Parent is ItemTypeNode && node is ItemParameterNode)
        {
          retIndex = node.Index + 1;
        }

        //rule 2
        if (node.Parent is ItemTypeNode && node is DocumentGroupNode && childNode is ItemTypeNode)
        {
          retIndex = node.Index + 1;
        }
        //rule 3
        else if (node.Parent is DocumentGroupNode && node is FormTypeNode && childNode is DocumentGroupNode)
        {
          retIndex = node.Index + 1;
        }
      }
      return retIndex;
    }

    private int GetNodeInsertionIndex(AIFAbstractNode selectedNode)
    {
      // The new node goes directly after the given node.
      return selectedNode.Index + 1;
    }

    public void InsertNode(NodeInsertionTypeEnum insertionType, AIFAbstractNode parentNode, AIFAbstractNode childNode)
    {
      int index;

      switch (insertionType)
      {
        case NodeInsertionTypeEnum.SIBLING:
          // The position comes from the tree's selection, not from the parent argument. The
          // selected node must cast to AIFAbstractNode.
          index = GetNodeInsertionIndex((AIFAbstractNode)TreeView.SelectedNode);
          parentNode.Nodes.Insert(index, childNode);
          break;

        case NodeInsertionTypeEnum.CHILD:
          index = GetNodeInsertionIndex(parentNode.Nodes, childNode);
          parentNode.Nodes.Insert(index, childNode);
          break;

        case NodeInsertionTypeEnum.ADD:
          // Only this case accepts a null parent, in which case the node goes at the tree's root.
          AddNode(parentNode, childNode);
          break;
      }

      if (parentNode != null)
        UpdateSequenceNumbers(parentNode, InternalObjectChanged);

    }

    private void AddNode(RadTreeNode parentNode, RadTreeNode node)
    {
      if (parentNode != null)
        parentNode.Nodes.Add(node);
      else
      {
        TreeView.Nodes.Add(node);
      }

    }

    public AIFAbstractNode InitializeNewNode(IBiomeObject internalObject, NodeInsertionTypeEnum insertionType, AIFAbstractNode parentNode)
    {


      var newNode = GetNewNode(internalObject, parentNode);
      InsertNode(insertionType, parentNode, newNode);
      newNode.SetNodeImages();

      return newNode;
    }

    public AIFAbstractNode InitializeNewNode(IBiomeObject internalObject, NodeInsertionTypeEnum insertionType, AbstractNode parentNode)
    {
      AIFAbstractNode aifParentNode = parentNode as AIFAbstractNode;
      return InitializeNewNode(internalObject, insertionType, aifParentNode);
    }

    public AIFAbstractNode InitializeNewNode(IAction _internalObject, NodeInsertionTypeEnum _insertionTypeEnum,
                                         AIFAbstractNode _parentNode)
    {

      var newNode = GetNewNode(_internalObject);
      InsertNode(_insertionTypeEnum, _parentNode, newNode);
      newNode.SetNodeImages();

      return newNode;
    }

    /// <summary>
    /// Returns false for document-level nodes (item, inspection and form types, document groups and
    /// clients) and true for all others. True selects the second counter.
    /// </summary>
    private static bool IsInDoc(RadTreeNode _node)
    {
      if (_node is ItemTypeNode || _node is InspectionTypeNode || _node is FormTypeNode || _node is DocumentGroupNode ||  _node is NorreRex.UI.ControlLayer.TreeNodes.AssetTree.ClientNode)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Walks every ancestor, starting at the parent, and overwrites the result at each
    /// ItemTypeNode, so the result is the topmost one. Example: for a node under B, which sits
    /// under A, B is found first and then replaced by A.
    /// </summary>
    private static void FindRootItemTypeNode(RadTreeNode _node, ref ItemTypeNode _itemTypeNode)
    {
        if (_node.Parent != null)
        {
            _node = _node.Parent;

            if (_node is ItemTypeNode)
            {
                _itemTypeNode = (ItemTypeNode)_node;
            }
            FindRootItemTypeNode(_node, ref _itemTypeNode);
        }
    }

    public delegate void InternalObjectChangedDelegate(IBiomeObject _changedObject);

    /// <summary>
    /// Any move of a node, should refresh all nodes to ensure sequence numbers are correct
    /// </summary>
    public static void UpdateSequenceNumbers(RadTreeNode _node, InternalObjectChangedDelegate _changedDelegate)
    {
      if (SuspendSequencing) return;
      
      ItemTypeNode itemTypeNode = null;

      // With an item type ancestor, that ancestor's whole subtree is renumbered recursively.
      // Without one, only the node's direct children are renumbered.
      FindRootItemTypeNode(_node, ref itemTypeNode);
      // Both counters start at 1 and are passed by reference, so numbering continues across
      // levels.
      int seqNumber = 1;
      int inDocSeqNumber = 1;
      if (itemTypeNode != null)
      {
        UpdateSequenceNumbers(itemTypeNode.Nodes, _changedDelegate, ref seqNumber, ref inDocSeqNumber, true);
      }
      else
      {
        UpdateSequenceNumbers(_node.Nodes, _changedDelegate, ref seqNumber, ref inDocSeqNumber, false);
      }

    }

    private static void UpdateSequenceNumbers(RadTreeNodeCollection _nodeCollection, InternalObjectChangedDelegate _changedDelegate, ref int _sequenceNumber, ref int _inDocSeqNumber, bool _bRecursive)
    {
      //update each sequenceobject where sequence object is not null

      foreach (RadTreeNode node in _nodeCollection)
      {
        // Non-AIFAbstractNode nodes are skipped along with their subtrees. A node without a
        // sequence object keeps its number, but its children are still visited.
        if (node is AIFAbstractNode)
        {

          var seqObj = (node as AIFAbstractNode).InternalAbstractNamedObject as ISequenceObject;
          if (seqObj != null)
          {

            int sequenceNumber;
            // The two kinds of node use separate counters. Example: form type F, then question Q1
            // containing Q2. F gets 1 from the main counter, and Q1 and Q2 get 1 and 2 from the
            // second counter.
            if (IsInDoc(node))
            {
              sequenceNumber = _inDocSeqNumber;
              _inDocSeqNumber++;
            }
            else
            {
              sequenceNumber = _sequenceNumber;
              _sequenceNumber++;
            }

            // Only a changed number is written, and it is reported only when the object is an
            // IBiomeObject.
            if (seqObj.SequenceNumber != sequenceNumber)
            {
              seqObj.SequenceNumber = sequenceNumber;

              //mark object as changed if owner has this option
              if (seqObj is IBiomeObject && _changedDelegate != null)
              {
                _changedDelegate(seqObj as IBiomeObject);
              }
            }
          }


          // Children are numbered right after their parent, so the numbering runs depth-first in
          // pre-order.
          if (_bRecursive)
            UpdateSequenceNumbers(node.Nodes, _changedDelegate, ref _sequenceNumber, ref _inDocSeqNumber, true);
        }

      }
    }

      
    #endregion

  }
}
