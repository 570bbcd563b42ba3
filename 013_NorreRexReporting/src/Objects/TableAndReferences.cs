/*
 * Records a table name together with the name-based relations that link it to other tables, in a
 * form XmlSerializer can write and read.
 */
namespace NorreRex.Reporting.Objects
{
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[Serializable]
[XmlRoot(Namespace = "http://reporting.example/")]
public class TableAndReferences
{
    private List<DataRelationLite> m_dataRelations;

    /// <summary>
    /// Needed by XmlSerializer, which also fills TableName and DataRelations through their setters.
    /// </summary>
    public TableAndReferences()
    {
    }

    public TableAndReferences(string _tableName)
    {
        TableName = _tableName;
    }

    [XmlElement]
    public string TableName { get; set; }

    [XmlElement]
    public List<DataRelationLite> DataRelations
    {
        get
        {
            // Created lazily, so DataRelations is never null even after deserialisation leaves the
            // field unset.
            if (m_dataRelations == null)
            {
                m_dataRelations = new List<DataRelationLite>();
            }
            return m_dataRelations;
        }
        set { m_dataRelations = value; }
    }

    public DataRelationLite AddDataRelation(string _parentTable, string _childTable, string _parentKey, string _childKey)
    {
        DataRelationLite relation = new DataRelationLite(_parentTable, _childTable, _parentKey, _childKey);
        DataRelations.Add(relation);
        return relation;
    }

    /// <summary>
    /// Adds two relations that mirror each other. For example, Form, Answer, Guid, FormGuid adds
    /// Form to Answer on Guid to FormGuid and Answer to Form on FormGuid to Guid.
    /// </summary>
    public void AddBiDirectionalRelation(string _parentTable, string _childTable, string _parentKey, string _childKey)
    {
        AddDataRelation(_parentTable, _childTable, _parentKey, _childKey);
        AddDataRelation(_childTable, _parentTable, _childKey, _parentKey);
    }

    public override string ToString()
    {
        return TableName;
    }
}
} // end namespace
