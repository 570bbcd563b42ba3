/*
 * Query tree nodes: an abstract base holding a Query and an assignment, and a form-specific
 * subclass. Each subclass decides how the Hashed and Normal appearances look. The node text is the
 * query's name and is refreshed from it on demand.
 */
using System.Drawing;


using NorreRex.Objects;
using NorreRex.UI.ControlLayer.TreeNodes.AssetTree;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.ControlLayer.TreeNodes.QueryTree
{
    public abstract class QueryNode : AbstractNode
    {
        public NorreRex.Objects.Query Query;
        public ItemInstanceAssignment Assignment;
        private bool _noData;

        /// <summary>
        /// The constructor calls the abstract SetAppearance, so a subclass override runs before the
        /// subclass constructor body. FormQueryNode therefore sets its text colour only after the
        /// appearance is applied.
        /// </summary>
        protected QueryNode(NorreRex.Objects.Query query, NodeAppearance _appearance = NodeAppearance.Hashed, bool _noData = false)
        {
            this.Query = query;
            Text = query.Name;
            this._noData = _noData;
            SetAppearance(_appearance);
        }

        public bool NoData
        {
            get { return _noData; }
            // Any assignment, true or false, switches the node to the Normal appearance.
            set
            {
                _noData = value;
                SetAppearance(NodeAppearance.Normal);
            }
        }

        protected abstract void SetAppearance(NodeAppearance _appearance);

        /// <summary>
        /// Text is copied from Query.Name here, so a renamed query needs this call before the tree
        /// shows the new name.
        /// </summary>
        public virtual void UpdateNodeFromData()
        {
            Text = Query.Name;
        }
    }

    public class FormQueryNode : QueryNode
    {
        public FormQueryNode(NorreRex.Objects.Query query, NodeAppearance _appearance = NodeAppearance.Hashed, bool _noData = false)
            : base(query, _appearance, _noData)
        {
            NodeTextColor = Color.White;
        }

        protected override void SetAppearance(NodeAppearance _appearance)
        {
            // Appearance values other than Hashed and Normal leave the node unchanged.
            switch (_appearance)
            {
                case NodeAppearance.Hashed:
                    NodeTypeHelper.setToFormQuery(this);
                    break;
                case NodeAppearance.Normal:
                    NodeTypeHelper.SetToFormType(this);
                    break;
            }
        }
    }
}
