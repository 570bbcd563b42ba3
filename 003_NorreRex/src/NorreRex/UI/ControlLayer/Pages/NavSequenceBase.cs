/*
 * Holds an ordered list of page types and a step pointer that starts at -1, meaning not started,
 * and counts past the last index once ended. Next moves forward and counts entries into iterative
 * steps. NextIteration repeats the current step. Previous first unwinds those repeats and only
 * then moves back. Current returns null whenever the pointer is outside the list. Two parameter
 * dictionaries travel with the sequence: one shared by its pages and one for output, and each
 * instance gets a fresh Guid when constructed.
 */
using System;
using System.Collections.Generic;
using NorreRex.Helpers;

namespace NorreRex.UI.ControlLayer.Pages
{
    public abstract class NavSequenceBase
    {
        protected PageParameterDictionary m_ppdParams;
        private PageParameterDictionary m_ppdOutputParams;

        /// <summary>
        /// One entry of the sequence: a page type and, for iterative steps, how many times the step
        /// is currently entered.
        /// </summary>
        protected class SequenceStep
        {
            public SequenceStep(Type _typPage, bool _bIterative)
            {
                IterationCount = 0;
                PageType = _typPage;
                Iterative = _bIterative;
            }

            public SequenceStep(Type _typPage)
            {
                IterationCount = 0;
                PageType = _typPage;
                Iterative = false;
            }

            public SequenceStep()
            {
                IterationCount = 0;
                PageType = null;
                Iterative = false;
            }

            public Type PageType { get; set; }
            public bool Iterative { get; set; }
            public int IterationCount { get; set; }
        }

        public PageParameterDictionary OutputParams { get { return m_ppdOutputParams; } }

        protected List<SequenceStep> m_lSteps;
        /// <summary>
        /// -1 means before the first step; a value at or beyond m_lSteps.Count means ended;
        /// IsStarted, IsEnded and Current all read it this way.
        /// </summary>
        protected int m_nStepPointer;
        protected bool m_bEndWithPrevious;
        private Guid m_nSequenceGuid;
        protected bool m_bInputSequence;

        /// <summary>
        /// There must be a step after the pointer, because the List indexer throws once the index
        /// reaches Count. Entering an iterative step sets its count to 1 when it starts at 0.
        /// </summary>
        public Type Next()
        {
            m_nStepPointer++;
            if (m_lSteps[m_nStepPointer].Iterative)
            {
                m_lSteps[m_nStepPointer].IterationCount++;
            }
            return Current;
        }

        /// <summary>
        /// Used to make sure there is no dangleing page after replacing
        /// </summary>
        public void RemoveNextStep()
        {
            // Removes only the step directly after the pointer; if the pointer is on the last
            // step, nothing happens.
            if (m_nStepPointer + 1 < m_lSteps.Count)
            {
                m_lSteps.RemoveAt(m_nStepPointer + 1);
            }
        }

        /// <summary>
        /// For an iterative step with IterationCount 2, the first call drops it to 1 and stays, and
        /// the second drops it to 0, clears it and moves back. A non-iterative step moves back at
        /// once, and from step 0 the pointer reaches -1, so Current becomes null.
        /// </summary>
        public Type Previous()
        {
            if (!m_lSteps[m_nStepPointer].Iterative)
            {
                m_nStepPointer--;
            }
            else
            {
                m_lSteps[m_nStepPointer].IterationCount--;
                if (m_lSteps[m_nStepPointer].IterationCount <= 0)
                {
                    m_lSteps[m_nStepPointer].IterationCount = 0; // Reset
                    m_nStepPointer--;
                }
            }
            return Current;
        }

        /// <summary>
        /// Repeats the current step without moving the pointer, so a following Previous undoes
        /// exactly one repeat.
        /// </summary>
        public Type NextIteration()
        {
            m_lSteps[m_nStepPointer].IterationCount++;
            return Current;
        }

        public Type Current
        {
            get
            {
                if (m_nStepPointer < m_lSteps.Count && m_nStepPointer >= 0)
                {
                    return m_lSteps[m_nStepPointer].PageType;
                }
                return null;
            }
        }

        public bool IsCurrentIterative
        {
            get
            {
                return m_nStepPointer < m_lSteps.Count && m_nStepPointer >= 0 && m_lSteps[m_nStepPointer].Iterative;
            }
        }

        public int StepCount
        {
            get
            {
                return m_lSteps.Count;
            }
        }

        /// <summary>
        /// Moves only the pointer; iteration counts and both parameter dictionaries keep their
        /// contents.
        /// </summary>
        public void Reset()
        {
            m_nStepPointer = -1;
        }

        public bool IsEnded()
        {
            if (m_nStepPointer >= m_lSteps.Count)
            {
                return true;
            }
            return false;
        }

        public bool IsStarted()
        {
            if (m_nStepPointer < 0)
            {
                return false;
            }
            return true;
        }

        public Guid StartingPageGuid { get; set; }

        public Guid Guid { get { return m_nSequenceGuid; } }

        protected NavSequenceBase()
        {
            m_ppdParams = new PageParameterDictionary();
            m_ppdOutputParams = new PageParameterDictionary();
            m_lSteps = new List<SequenceStep>();

            m_nStepPointer = -1;
            m_bEndWithPrevious = true;
            m_nSequenceGuid = Guid.NewGuid();
            StartingPageGuid = Guid.Empty;
            m_bInputSequence = false;
        }

        public bool ContainsPageType(Type _typPage)
        {
            // Matches by exact type equality, so a subclass of _typPage is not found.
            foreach (SequenceStep s in m_lSteps)
            {
                if (s.PageType == _typPage)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A missing key returns false and leaves _objValue unchanged; a stored value of another
        /// type makes the cast throw InvalidCastException.
        /// </summary>
        public bool GetParam<T>(ref T _objValue, string _strParam)
        {
            if (m_ppdParams.ContainsKey(_strParam))
            {
                _objValue = (T)m_ppdParams[_strParam];
                return true;
            }
            return false;
        }

        public void AddParam<T>(ref T _objValue, string _strParam)
        {
            // The indexer overwrites any value already stored under the same key; _objValue is
            // only read.
            m_ppdParams[_strParam] = _objValue;
        }

        public void AddOutputParam<T>(ref T _objValue, string _strParam)
        {
            // Input sequences store output through AddInputParameter instead of the plain key
            // indexer.
            if (!m_bInputSequence)
            {
                m_ppdOutputParams[_strParam] = _objValue;
            }
            else
            {
                m_ppdOutputParams.AddInputParameter(_strParam, _objValue);
            }
        }
    }
}
