/*
 * Builds dotted hierarchical numbers such as "2.1.3". Each generation is one depth level with its
 * own counter, and CompareTo sorts numbers level by level. A caller steps down with
 * NextGeneration, counts with Increment, steps up with PrevGeneration, and resets a level's
 * counter when starting over at that depth.
 */
namespace NorreRex.Reporting.Objects
{
using System;
using System.Collections.Generic;
using System.Text;

public class QuestionNumber : ICloneable, IComparable<QuestionNumber>
{
    public int Generation { get; private set; }

    private List<int> m_lNumbers = new List<int>();

    public QuestionNumber()
    {
        // -1 means no level has been entered yet; ToString then returns an empty string and
        // Increment would throw.
        Generation = -1;
    }

    /// <summary>
    /// A slot is added only the first time a depth is reached. Returning to a depth keeps its old
    /// counter unless ResetCurrentGeneration is called.
    /// </summary>
    public void NextGeneration()
    {
        Generation++;
        if (m_lNumbers.Count <= Generation)
        {
            m_lNumbers.Add(0);
        }
    }

    public void PrevGeneration()
    {
        Generation--;
    }

    /// <summary>
    /// Skipped when the current level has no slot yet.
    /// </summary>
    public void ResetCurrentGeneration()
    {
        if (m_lNumbers.Count > Generation)
        {
            m_lNumbers[Generation] = 0;
        }
    }

    public void Increment()
    {
        m_lNumbers[Generation]++;
    }

    /// <summary>
    /// Compares level by level as integers, so 1.2 is less than 1.10. When one is a prefix of the
    /// other the shorter sorts first, so 1.2 is less than 1.2.1. Counters kept below the current
    /// generation still take part.
    /// </summary>
    public int CompareTo(QuestionNumber other)
    {
        for (int index = 0; index < m_lNumbers.Count && index < other.m_lNumbers.Count; index++)
        {
            if (m_lNumbers[index] != other.m_lNumbers[index])
            {
                return m_lNumbers[index].CompareTo(other.m_lNumbers[index]);
            }
        }
        return m_lNumbers.Count.CompareTo(other.m_lNumbers.Count);
    }

    /// <summary>
    /// Prints only levels 0 through Generation, so deeper counters kept from earlier visits are not
    /// shown.
    /// </summary>
    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        for (int index = 0; index <= Generation; index++)
        {
            if (index > 0)
            {
                builder.Append(".");
            }
            builder.Append(m_lNumbers[index].ToString());
        }
        return builder.ToString();
    }

    public object Clone()
    {
        // The list is copied, so incrementing the clone leaves this number unchanged.
        return new QuestionNumber { Generation = Generation, m_lNumbers = new List<int>(m_lNumbers) };
    }

    /// <summary>
    /// Fills only the number list, which is all CompareTo reads; Generation keeps its starting
    /// value. Any part that is not an integer returns null, e.g. "1.a", and so does an empty
    /// string. A null source throws before the try.
    /// </summary>
    public static QuestionNumber Parse(string source)
    {
        QuestionNumber number = new QuestionNumber();
        string[] parts = source.Split('.');
        for (int index = 0; index < parts.Length; index++)
        {
            try
            {
                number.m_lNumbers.Add(int.Parse(parts[index]));
            }
            catch (Exception)
            {
                return null;
            }
        }
        return number;
    }
}
} // end namespace
