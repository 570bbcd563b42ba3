/*
 * Event data carrying an expression, plus a public field flag saying whether it belongs to the
 * left side.
 */
using System;

using NorreRex.Objects;

namespace NorreRex.UI.ControlLayer.EventArgs
{
    public class BonExpressionEventArgs : System.EventArgs
    {
        public bool IsLeftSide;

        public BonExpressionEventArgs(BonExpression _expression, bool _isLeftSide)
        {
            Expression = _expression;
            IsLeftSide = _isLeftSide;
        }

        public BonExpression Expression { get; set; }
    }
}
