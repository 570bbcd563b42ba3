/*
 * Describes a one-key parent/child relation between two tables by name, in a form XmlSerializer
 * can write and read, and turns it into a real DataRelation on demand.
 */
namespace NorreRex.Reporting.Objects
{
using System;
using System.Data;
using System.Xml.Serialization;

[Serializable]
[XmlRoot(Namespace = "http://reporting.example/")]
public class DataRelationLite
{
    private const string NAMEFORMAT = "{0}_{1}_{2}_{3}";

    [XmlElement]
    public string ParentTable { get; set; }

    [XmlElement]
    public string ChildTable { get; set; }

    [XmlElement]
    public string ParentKey { get; set; }

    [XmlElement]
    public string ChildKey { get; set; }

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor to rebuild instances when reading.
    /// </summary>
    public DataRelationLite()
    {
    }

    public DataRelationLite(string _parentTable, string _childTable, string _parentKey, string _childKey)
    {
        ParentTable = _parentTable;
        ChildTable = _childTable;
        ParentKey = _parentKey;
        ChildKey = _childKey;
    }

    public DataRelation GetDataRelation()
    {
        // The name joins all four parts, e.g. Form, Answer, Guid, FormGuid gives
        // "Form_Answer_Guid_FormGuid". Two relations with the same four values therefore share a
        // name.
        string relationName = string.Format(NAMEFORMAT, ParentTable, ChildTable, ParentKey, ChildKey);
        // Passing false means no unique or foreign key constraint is created when this relation is
        // added to a DataSet.
        return new DataRelation(relationName, ParentTable, ChildTable, new string[] { ParentKey }, new string[] { ChildKey }, false);
    }
}
} // end namespace
