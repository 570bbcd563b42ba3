/*
 * Builds hierarchical dotted question numbers such as "2.1.3". The list holds one counter per
 * depth, and Generation is the index of the current depth, -1 before the first NextGeneration.
 * Callers step deeper with NextGeneration, Increment the current counter and step back with
 * PrevGeneration, and ToString prints levels 0 through Generation. Counters deeper than Generation
 * survive PrevGeneration, so ResetCurrentGeneration is needed after stepping down to restart
 * numbering there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NorreRex.Local.Objects
{
    public class QuestionNumber : ICloneable, IComparable<QuestionNumber>
    {
        /// <summary>
        /// Index into m_lNumbers used by Increment, ResetCurrentGeneration and ToString; -1 means
        /// no level yet.
        /// </summary>
        public int Generation { get; private set; }
        private List<int> m_lNumbers = new List<int>();

        public QuestionNumber()
        {
            Generation = -1;
        }

        /// <summary>
        /// Adds a 0 slot only when the depth has never been reached: from -1 the first call gives
        /// Generation 0 and list [0]. Revisiting a depth reuses its old counter.
        /// </summary>
        public void NextGeneration()
        {
            ++Generation;
            if (m_lNumbers.Count <= Generation)
                m_lNumbers.Add(0);
        }

        /// <summary>
        /// No lower bound; going below 0 makes a later Increment throw ArgumentOutOfRangeException.
        /// </summary>
        public void PrevGeneration()
        {
            --Generation;
        }

        /// <summary>
        /// Example: from [2,3] at depth 1, PrevGeneration then Increment gives [3,3], and
        /// NextGeneration prints "3.3". Resetting gives "3.0", and Increment then gives "3.1".
        /// </summary>
        public void ResetCurrentGeneration()
        {
            if (m_lNumbers.Count > Generation)
                m_lNumbers[Generation] = 0;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException while Generation is -1.
        /// </summary>
        public void Increment()
        {
            m_lNumbers[Generation]++;
        }

        /// <summary>
        /// Compares every stored counter, including those deeper than Generation, numerically and
        /// level by level: 1.2 &lt; 1.10 because 2 &lt; 10. When one is a prefix of the other, the
        /// shorter sorts first, so 1.2 &lt; 1.2.0.
        /// </summary>
        public int CompareTo(QuestionNumber other)
        {
            for (int i = 0; (i < m_lNumbers.Count && i < other.m_lNumbers.Count); ++i)
            {
                if (m_lNumbers[i] != other.m_lNumbers[i])
                    return m_lNumbers[i].CompareTo(other.m_lNumbers[i]);
            }

            return m_lNumbers.Count.CompareTo(other.m_lNumbers.Count);
        }

        public override string ToString()
        {
            StringBuilder _builder = new StringBuilder();
            for (int i = 0; i <= Generation; ++i)
            {
                if (i > 0)
                    _builder.Append(".");
                _builder.Append(m_lNumbers[i].ToString());
            }

            return _builder.ToString();
        }

        /// <summary>
        /// Copies the list so that later Increment calls on the clone and on the original do not
        /// affect each other.
        /// </summary>
        public object Clone()
        {
            QuestionNumber _clone = new QuestionNumber();
            _clone.Generation = Generation;
            _clone.m_lNumbers = new List<int>(m_lNumbers);
            return _clone;
        }

        /// <summary>
        /// Splits on '.' and parses each part; any part that is not an integer, as in "1.a" or
        /// "1..2" or an empty string, makes the whole result null. Only the counters are filled,
        /// and Generation stays at -1.
        /// </summary>
        public static QuestionNumber Parse(string source)
        {
            QuestionNumber _number = new QuestionNumber();
            string[] _numbers = source.Split('.');
            for (int i = 0; i < _numbers.Length; ++i)
            {
                try
                {
                    _number.m_lNumbers.Add(int.Parse(_numbers[i]));
                }
                catch (Exception)
                {
                    return null;
                }
            }

            return _number;
        }
    }
}
