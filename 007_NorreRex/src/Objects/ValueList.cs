/*
 * ValueEntry holds one value as text, integer, decimal, date or an arbitrary object, with its
 * type, order and notes. ValueList groups entries under one BiomeType, starting with an empty
 * list.
 */
using System;
using System.Collections.Generic;

namespace NorreRex.Objects
{
  [Serializable]
  public class ValueEntry : AbstractObject
  {
    public ValueEntry()
    {
      // Entries start as simple values; isComplexValue marks those held in Object.
      isComplexValue = false;
    }

    public bool isComplexValue { get; set; }
    public object Object { get; set; }

    public BiomeType BiomeType { get; set; }

    public int SequenceNumber { get; set; }

    public string AnswerDependentNote { get; set; }

    public string CodeViolation { get; set; }

    public string Description { get; set; }

    public string ValueText { get; set; }

    /// <summary>
    /// Nullable, so "no value" can be told apart from zero.
    /// </summary>
    public long? ValueInteger { get; set; }

    public double? ValueDecimal { get; set; }

    public DateTime? ValueDateTime { get; set; }
  }

  [Serializable]
  public class ValueList : AbstractObject
  {
    public ValueList()
    {
      Values = new List<ValueEntry>();
    }

    public BiomeType BiomeType { get; set; }

    public List<ValueEntry> Values { get; set; }
  }
}
