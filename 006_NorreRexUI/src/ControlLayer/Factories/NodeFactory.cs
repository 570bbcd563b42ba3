/*
 * Builds the tree node that matches a domain object, query, file path, setting node or document
 * type. Each entry point checks the input's runtime type, a role or type enum, or a file
 * extension, and wraps the input in a new node. The methods share no state. Unmatched input yields
 * null, except for queries and files, which fall back to a generic node.
 */
using System;
using System.IO;
using NorreRex.Enums;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.TreeNodes;
using NorreRex.UI.ControlLayer.TreeNodes.AssetTree;
using NorreRex.UI.ControlLayer.TreeNodes.EDSTTree;
using NorreRex.UI.ControlLayer.TreeNodes.FileSystemTree;
using NorreRex.UI.ControlLayer.TreeNodes.QueryTree;
using NorreRex.UI.ControlLayer.TreeNodes.SettingTree;

namespace NorreRex.UI.ControlLayer.Factories
{
  public static class NodeFactory
  {
    /// <summary>
    /// The check compares the exact runtime type, so a subclass of Party gets null, as does any
    /// other object.
    /// </summary>
    public static PartyNode createNode(AbstractNamedObject obj)
    {
      Type type = obj.GetType();
      if (type == typeof(Party))
      {
        return getPartyNode(obj as Party);
      }
      return null;
    }

    private static PartyNode getPartyNode(Party party)
    {
      // Only the department, customer and vendor roles get a node. Any other role returns null.
      switch(party.PartyRole)
      {
        case PartyRole.Department:
          return new DepartmentNode(party);
        case PartyRole.Customer:
          return new CustomerNode(party);
        case PartyRole.Vendor:
          return new VendorNode(party);
        default: 
          return null;
      }
    }

    /// <summary>
    /// Inspection, item and form queries each get their own node class. Any other query type falls
    /// back to the asset query node that item queries also get. Every node is created hashed with
    /// the flag set to false.
    /// </summary>
    public static AbstractNode CreateQueryNode(NorreRex.Objects.Query query)
    {
      if (query.QueryType == QueryTypes.Inspection)
      {
          return new InspectionQueryNode(query, NodeAppearance.Hashed, false);
      }

      if (query.QueryType == QueryTypes.Item)
      {
          return new AssetQueryNode(query, NodeAppearance.Hashed, false);
      }
      if (query.QueryType == QueryTypes.Form)
      {
          return new FormQueryNode(query, NodeAppearance.Hashed, false);
      }

      return new AssetQueryNode(query, NodeAppearance.Hashed, false);
    }

    public static AbstractNode CreateFileNode(string fileLocation)
    {
        // The switch compares extensions exactly, so case matters. A path ending in ".PRNX" falls
        // through to a plain file node, as does a path with no extension.
        string extension = Path.GetExtension(fileLocation);
        if (extension != null)
            switch (extension)
            {
                case ".prnx":
                    return new DevExpressReportFileNode(fileLocation);
                case ".repx":
                    return new DevExpressReportFileNode(fileLocation);
                case ".rpt":
                    return new CrystalReportFileNode(fileLocation);
                case ".mere":
                    return new SerializedReportFileNode(fileLocation);
            }
        return new FileNode(fileLocation);
    }

      public static AbstractNode GetNode(string obj)
      {
          return CreateFileNode(obj);
      }
    public static SimpleNode CreateNodeFromNode(Node node)
    {
      if (node is SettingNode)
      {
        return new ApplicationNode(node);
      }
      return null;
    }


      public static AbstractNode GetNode(IDocumentTypeGroup _documentType)
      {
          // The checks run in order and the first matching type wins. A group that is none of the
          // three yields null.
          if (_documentType is ItemType)
          {
              return new ItemTypeNode(_documentType as ItemType);
          }
          if (_documentType is InspectionType)
          {
              return new InspectionTypeNode(_documentType as InspectionType);
          }
          if (_documentType is FormType)
          {
              return new FormTypeNode(_documentType as FormType);
          }
          return null;
      }
  }
}
