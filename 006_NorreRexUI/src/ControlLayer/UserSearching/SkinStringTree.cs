using System;
using System.Collections.Generic;
using System.Linq;

namespace NorreRex.UI.ControlLayer.UserSearching
{
    /// <summary>
    /// Main class for the tree.
    /// Used to create a trie, a tree of objects indexed by their string contents.
    /// </summary>
    /// <typeparam name="T">Type of the Object for which to associate to the strings with which they are indexed.</typeparam>
    public class StringTree<T>
    {
        #region PrivateVariables
        /// <summary>
        /// Only these characters are indexed; any other character is skipped when loading, so
        /// "O-Neil" is stored under the path "ONeil". Searches do not skip them, and stop at such a
        /// character instead.
        /// </summary>
        private char[] m_aryAllowedChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ'` ".ToCharArray();
        private StringTreeNode<T> m_ndRoot;
        private bool m_bIgnoringCase;
        #endregion

        #region Lifetime Methods
        /// <summary>
        /// Instantiates a standard string tree, which is case senstive and only allows alphabetical characters.
        /// </summary>
        public StringTree()
        {
            // The root's character is never looked up; only child nodes are keyed by character.
            m_ndRoot = new StringTreeNode<T>('#', null);
        }
        public StringTree(bool _bIgnoreCase)
        {
            m_ndRoot = new StringTreeNode<T>('#', null);
            m_bIgnoringCase = _bIgnoreCase;
        }

        /// <summary>
        /// Loads the tree with a collection of objects.
        /// The objects strings will be the key with which they will be indexed. 
        /// Compare values to searches to get the results.
        /// </summary>
        /// <param name="_enCollection"></param>
        public void LoadTree(IEnumerable<T> _enCollection)
        {
            foreach (T item in _enCollection)
            {
                char[] aryItem = null;
                StringTreeNode<T> ndTraverser = m_ndRoot;

                // Each item goes into the root and into every node along its path, so a node holds
                // every item whose indexed text starts with that prefix. With "Ann" and "Amy",
                // node A holds both and node A-n holds only "Ann". An item loaded twice appears
                // twice.
                ndTraverser.Results.Add(item);

                if (m_bIgnoringCase)
                {
                    // Case is folded to upper case both here and when searching, so both sides
                    // must agree on the same setting.
                    aryItem = item.ToString().ToUpper().ToCharArray();
                }
                else
                {
                    aryItem = item.ToString().ToCharArray();
                }

                foreach (char c in aryItem)
                {
                    if (m_aryAllowedChars.Contains(c))
                    {
                        if (!ndTraverser.Children.ContainsKey(c))
                        {
                            ndTraverser.Children[c] = new StringTreeNode<T>(c, ndTraverser);
                        }

                        ndTraverser = ndTraverser.Children[c];
                        ndTraverser.Results.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the target as far as it matches and returns the results of the deepest matched
        /// node. With "Ann" and "Amy" loaded, "Az" returns both items. An empty target, or one
        /// whose first character does not match, returns an empty list.
        /// </summary>
        public List<T> GetResults(string _strTarget)
        {
            char[] aryTarget = null;
            List<T> retresults = new List<T>();

            if (m_bIgnoringCase)
            {
                aryTarget = _strTarget.ToUpper().ToCharArray();
            }
            else
            {
                aryTarget = _strTarget.ToCharArray();
            }

            StringTreeNode<T> ndTraverser = m_ndRoot;
            foreach (char c in aryTarget)
            {
                if (!ndTraverser.Children.ContainsKey(c))
                    break;
                ndTraverser = ndTraverser.Children[c];
                // This is the node's own list, so changing the returned list changes the tree.
                retresults = ndTraverser.Results;
            }

            return retresults;
        }

        /// <summary>
        /// Creates a interactive navigator to navigate the tree searching for matching values along the way.
        /// </summary>
        /// <returns></returns>
        public StringTreeTraverser<T> CreateTraverser()
        {
            return CreateTraverser("");
        }

        /// <summary>
        /// Creates a interactive navigator to navigate the tree searching for matching values along the way.
        /// </summary>
        /// <param name="_strStartingTarget">A string with which to automatically traverse the tree.</param>
        /// <returns><see cref="StringTreeTraverser"/></returns>
        public StringTreeTraverser<T> CreateTraverser(string _strStartingTarget)
        {
            StringTreeTraverser<T> stTraverser = new StringTreeTraverser<T>(m_ndRoot, m_bIgnoringCase);
            // An empty starting target leaves the traverser on the root.
            if (_strStartingTarget.Length > 0)
            {
                stTraverser.Reset(_strStartingTarget);
            }
            return stTraverser;
        }

        /// <summary>
        /// Counts and returns the total number of nodes currently in the tree.
        /// </summary>
        /// <returns></returns>
        public int CountNodes()
        {
            return CountNodes(m_ndRoot);
        }
        /// <summary>
        /// Counts the descendants of a node, not the node itself; a tree holding only "Ann" has 3
        /// nodes.
        /// </summary>
        private int CountNodes(StringTreeNode<T> _ndCurrent)
        {
            int nNumNodes = _ndCurrent.Children.Count;

            foreach (StringTreeNode<T> be in _ndCurrent.Children.Values)
            {
                nNumNodes += CountNodes(be);
            }

            return nNumNodes;
        }
        #endregion
    }

    /// <summary>
    /// A tree node for the string tree. Holds al the meta information about how the tree is put together. 
    /// </summary>
    /// <typeparam name="T">The type of data to hold inside the tree node.</typeparam>
    public class StringTreeNode<T>
    {
        /// <summary>
        /// Constructor to create a new Tree Node.
        /// </summary>
        /// <param name="_cName">The char that this tree node represents.</param>
        /// <param name="_ndParent">The parent of this node, most likely another StringTreeNode</param>
        public StringTreeNode(char _cName, StringTreeNode<T> _ndParent)
        {
            Character = _cName;
            Parent = _ndParent;

            Children = new Dictionary<char, StringTreeNode<T>>();
            Results = new List<T>();
        }

        /// <summary>
        /// The representation of the string that this TreeNode Character represents.
        /// </summary>
        public char Character { get; set; }
        /// <summary>
        /// The dictionary of all the current children with this character node.
        /// </summary>
        public Dictionary<char, StringTreeNode<T>> Children { get; set; }
        /// <summary>
        /// The results that we've compiled at this node and all child nodes.
        /// </summary>
        public List<T> Results { get; set; }
        public StringTreeNode<T> Parent { get; set; }
    }

    /// <summary>
    /// This is an interactive navigator of the <see cref="StringTree"/> class. This class allows you to navigate to different nodes depending on input. 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class StringTreeTraverser<T>
    {
        #region PrivateVariables
        private StringTreeNode<T> m_ndRoot;
        private StringTreeNode<T> m_ndPreviousNode;
        private bool m_bIgnoringCase;
        #endregion

        #region Properties

        /// <summary>
        /// Gets a reference to the current StringTreeNode the TreeTraverser is on. Can be null.
        /// </summary>
        public StringTreeNode<T> CurrentNode { get; set; }
        /// <summary>
        /// Gets the current number of characters required to get to the current node from the beginning.
        /// </summary>
        public int Depth { get; private set; }

        #endregion

        /// <summary>
        /// Instantiates a tree traverser using the provided root node.
        /// </summary>
        /// <param name="_ndRoot">The starting node in the tree.</param>
        public StringTreeTraverser(StringTreeNode<T> _ndRoot, bool _bIgnoringCase)
        {
            CurrentNode = _ndRoot;
            m_ndRoot = _ndRoot;
            m_ndPreviousNode = null;
            m_bIgnoringCase = _bIgnoringCase;
        }

        /// <summary>
        /// Clears the current results, get the nodes associates with starting of the character supplied.
        /// </summary>
        /// <param name="_cNext">The next char in the sequence of searching.</param>
        /// <returns></returns>
        public bool Next(char _cNext)
        {
            // After a miss the traverser stays off the tree until Previous or Reset is called.
            if (CurrentNode == null)
                return false;

            if (m_bIgnoringCase)
            {
                // Only the single character is folded, matching how the tree was loaded.
                _cNext = char.ToUpper(_cNext);
            }
            // Recorded before the lookup so that a miss can still be undone by Previous.
            m_ndPreviousNode = CurrentNode;
            if (CurrentNode.Children.ContainsKey(_cNext))
            {
                CurrentNode = CurrentNode.Children[_cNext];
                Depth++;
                return true;
            }
            else
            {
                CurrentNode = null;
                return false;
            }
        }

        /// <summary>
        /// Returns the traverser teh node it was on before Next() was called.
        /// </summary>
        /// <returns></returns>
        public bool Previous()
        {
            if (m_ndPreviousNode != null)
            {
                CurrentNode = m_ndPreviousNode;
                // Moving to the parent lets repeated calls walk back toward the root; once it
                // reaches the root's null parent, Previous returns false.
                m_ndPreviousNode = m_ndPreviousNode.Parent;
                Depth--;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Rreasons from the root node a the specifed set of characters.
        /// </summary>
        /// <param name="_strStartingTarget">The set of characters to traverse with.</param>
        /// <returns>True if the traverser is able to follow the string. Will return False otherwise.</returns>
        public bool Reset(string _strStartingTarget)
        {
            char[] aryStartingTarget = null;

            if (m_bIgnoringCase)
            {
                aryStartingTarget = _strStartingTarget.ToUpper().ToCharArray();
            }
            else
            {
                aryStartingTarget = _strStartingTarget.ToCharArray();
            }


            CurrentNode = m_ndRoot;

            m_ndPreviousNode = null;

            foreach (char c in aryStartingTarget)
            {
                // Stops at the first character with no matching child, leaving CurrentNode null.
                if (!Next(c))
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Utility Class for a string/GUID pair.
    /// </summary>
    public class StringGuidPair
    {
        /// <summary>
        /// The String of this pair
        /// </summary>
        public String String { get; set; }

        /// <summary>
        /// The Guid of this pair.
        /// </summary>
        public Guid Guid { get; set; }

        /// <summary>
        /// Any other relevant information we want to attach to this pair.
        /// </summary>
        public QueryResult Result { get; set; }

        public string Description { get; set; }
        /// <summary>
        /// Overridded to provide the String of this pair.
        /// </summary>
        /// <returns>The string if the pair.</returns>
        public override string ToString()
        {
            // This is the text StringTree indexes and searches.
            return String;
        }
    }
}
