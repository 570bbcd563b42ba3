/*
 * Paints custom text onto tree nodes: a bold sequence-number prefix in a large or small font, then
 * the node's caption placed just after the measured width of that prefix. Each step-number method
 * draws the prefix, measures it, caps the measured size at 200 wide, passes that size to
 * DrawNodeName and stores the prefix on the node. DrawNodeName sends trigger nodes to a path that
 * draws a condition string found through the nearest ancestor implementing IContainsDocumentType.
 * Other nodes show either Text or BonIdentifier, chosen by a registry flag that is cached in a
 * static field and updated through SetNodesPaintedWithBonId.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.TreeNodes.AssetTree;
using NorreRex.UI.ControlLayer.TreeNodes.ListTree;
using NorreRex.UI.Interfaces;
using Telerik.WinControls.UI;

namespace NorreRex.UI.Helpers
{
    /// <summary>Helper for painting tree nodes showing tree structure numbers</summary>
    public static class TreeNodePaintHelper
    {
        /// <summary>
        /// Cached choice between BonIdentifier and Text; it stays null until the first
        /// GetPaintedNodeText call reads the registry, and SetNodesPaintedWithBonId overwrites it.
        /// </summary>
        private static Nullable<bool> m_bNodesUsingBonId = default(Nullable<bool>);

        /// <summary>Draw a tree structure number in a large font, followed by the node name</summary>
        public static void DrawStepNumberLarge(DrawTreeViewNodeEventArgs e, Color textColor, AIFAbstractNode _node)
        {
            // The given colour becomes the step colour and the name colour is passed as
            // Color.Empty, which DrawNodeName turns into black.
            DrawStepNumberLarge(e, textColor, Color.Empty, _node);
        }

        /// <summary>Draw a tree structure number in a large font, followed by the node name</summary>
        public static void DrawStepNumberLarge(DrawTreeViewNodeEventArgs e, Color stepColor, Color textColor, AIFAbstractNode _node)
        {
            // A SequenceNumber of 3 gives the prefix "3 - ".
            String _stepText = String.Format("{0} - ", _node.SequenceNumber);
            Rectangle _secondaryStepLoc;
            // Trigger nodes start their prefix 10 pixels further right than other nodes (x 81
            // instead of 71).
            if (_node is TriggerNode)
            {
                _secondaryStepLoc = new Rectangle(81, 4, 200, 30);
            }
            else
            {
                _secondaryStepLoc = new Rectangle(71, 4, 200, 30);
            }
            Font _font = new Font("Tahoma", (float)22, FontStyle.Bold);
            StringFormat _stringFormat = new StringFormat(StringFormatFlags.LineLimit);
            _stringFormat.Trimming = StringTrimming.EllipsisWord;

            e.Graphics.DrawString(_stepText, _secondaryStepLoc, _font, stepColor, ContentAlignment.TopLeft, _stringFormat, Orientation.Horizontal, false); 
            // The prefix is measured with TextRenderer, and that width decides where DrawNodeName
            // places the caption.
            Size _textSize = TextRenderer.MeasureText(_stepText, _font);

            // Width of drawn string > 200
            if (_textSize.Width > 200)
            {
                // Capping at 200 matches the prefix rectangle width, so the caption never starts
                // more than 200 pixels past its base offset.
                DrawNodeName(e, new Size(200, 30), _node, true, textColor);
            }
            else
            {
                DrawNodeName(e, _textSize, _node, true, textColor);
            } 
            // Set only after drawing, so the stored string matches what was painted.
            _node.StepNumberString = _stepText;
        }

        /// <summary>Draw a tree structure number in a small font, followed by the node name</summary>
        public static void DrawStepNumberSmall(DrawTreeViewNodeEventArgs e, Color textColor, AIFAbstractNode _node)
        {
            DrawStepNumberSmall(e, textColor, Color.Empty, _node);
        }

        /// <summary>Draw a tree structure number in a small font, followed by the node name</summary>
        public static void DrawStepNumberSmall(DrawTreeViewNodeEventArgs e, Color stepColor, Color textColor, AIFAbstractNode _node)
        {
            String _stepText = String.Format("{0} - ", _node.SequenceNumber);
            Rectangle _secondaryStepLoc = new Rectangle(61, 2, 200, 16);

            // Nodes 50 pixels or taller move the prefix down to y 16.
            if (e.NodeBounds.Height >= 50)
            {
                _secondaryStepLoc.Y = 16;
            }

            var _font = new Font("Tahoma", (float)10, FontStyle.Bold);
            var _stringFormat = new StringFormat(StringFormatFlags.LineLimit);
            _stringFormat.Trimming = StringTrimming.EllipsisWord;

            e.Graphics.DrawString(_stepText, _secondaryStepLoc, _font, stepColor, ContentAlignment.TopLeft, _stringFormat, Orientation.Horizontal, false);
            Size _textSize = TextRenderer.MeasureText(_stepText, _font);
            if (_textSize.Width > 200)
            {
                // Passing false selects the short layout, which only changes the caption offset
                // for trigger nodes (15 instead of 34).
                DrawNodeName(e, new Size(200, 16), _node, false, textColor);
            }
            else
            {
                DrawNodeName(e, _textSize, _node, false, textColor);
            }
            _node.StepNumberString = _stepText;
        }

        public static void DrawNodeName(DrawTreeViewNodeEventArgs e, Size textSize, AIFAbstractNode _node, bool _showFullNodeMode)
        {
            DrawNodeName(e, textSize, _node, _showFullNodeMode, Color.Empty);
        }

        public static void DrawNodeName(DrawTreeViewNodeEventArgs e, Size textSize, AIFAbstractNode _node, bool _showFullNodeMode, Color textColor)
        {
            // Trigger nodes ignore textColor; their colour is chosen in DrawTriggerNodeName.
            if (_node is TriggerNode)
            {
                DrawTriggerNodeName(_showFullNodeMode, textSize, e, _node);
                return;
            }

            if (textColor.IsEmpty)
            {
                textColor = Color.Black;
            }
            // An inactive node, or one with any inactive ancestor, is drawn in near-white (250,
            // 250, 250), overriding any passed colour.
            if (!_node.IsActive || !_node.AllAncestorsActive)
            {
                textColor = Color.FromArgb(250, 250, 250);
            }

            // The caption gets whatever is left of 420 pixels; for example, a 60-pixel prefix
            // leaves 360, and the 200 cap keeps at least 220.
            int _width = GetWidth(textSize.Width);
            Rectangle _textLoc;
            // A SequenceNumber of -1 means no numbering, which gives a fixed 356-wide single line
            // offset by 31.
            if (_node.SequenceNumber != -1)
            {
                if (e.NodeBounds.Height == 25)
                {
                    _textLoc = new Rectangle(40 + textSize.Width + 12, 4, _width, 16);
                }
                else
                {
                    _textLoc = new Rectangle(40 + textSize.Width + 15, 5, _width, 32);
                }
            }
            else
            {
                _textLoc = new Rectangle(40 + textSize.Width + 31, 5, 356, 16);
            }

            var _font = new Font("Tahoma", (float)8, FontStyle.Bold);
            var _stringFormat = new StringFormat(StringFormatFlags.LineLimit);
            _stringFormat.Trimming = StringTrimming.EllipsisWord;

            String _nodeText = GetPaintedNodeText(_node);
            e.Graphics.DrawString(_nodeText, _textLoc, _font, textColor, ContentAlignment.TopLeft, _stringFormat, Orientation.Horizontal, false);
        }

        private static void DrawTriggerNodeName(bool _showFullNodeMode, Size _textSize, DrawTreeViewNodeEventArgs e, AIFAbstractNode _node)
        {
            Color _textColor = Color.White;
            if (!_node.IsActive || !_node.AllAncestorsActive)
            {
                _textColor = Color.FromArgb(250, 250, 250);
            }

            // Only a height of exactly 50 lowers the condition text to y 16.
            int _top = e.NodeBounds.Height == 50 ? 16 : 4;
            Rectangle _textLoc;
            if (_showFullNodeMode)
            {
                _textLoc = new Rectangle(40 + _textSize.Width + 34, _top, 356, 16);
            }
            else
            {
                _textLoc = new Rectangle(40 + _textSize.Width + 15, _top, 356, 16);
            }

            var _font = new Font("Tahoma", (float)8, FontStyle.Bold);
            // Unlike the other formats here, this one has no LineLimit flag.
            var _stringFormat = new StringFormat();
            _stringFormat.Trimming = StringTrimming.EllipsisWord;

            // Walks up the parents to the nearest ancestor that carries a document type; if there
            // is none, nothing is drawn for the trigger.
            AIFAbstractNode _ancestor = _node.ParentNode;
            while (_ancestor != null && !(_ancestor is IContainsDocumentType))
            {
                _ancestor = _ancestor.ParentNode;
            }

            var _container = _ancestor as IContainsDocumentType;
            if (_container != null)
            {
                IDocumentType _documentType = _container.DocumentType;
                // The document type must also implement IQuestionTypeContainer, or the cast throws
                // InvalidCastException.
                String _conditionText = ((TriggerNode)_node).m_trigger.ToConditionString(((IQuestionTypeContainer)_documentType).AllQuestionTypes);
                e.Graphics.DrawString(_conditionText, _textLoc, _font, _textColor, ContentAlignment.TopLeft, _stringFormat, Orientation.Horizontal, false);
            }
        }

        private static int GetWidth(int width)
        {
            return 420 - width;
        }

        public static string GetPaintedNodeText(AIFAbstractNode _node)
        {
            var _questionTypeNode = _node as QuestionTypeNode;
            // Question nodes whose answer type is "Workflow", and list-type group nodes below,
            // always show Text whatever the flag says.
            if (_questionTypeNode != null && ((QuestionType)_questionTypeNode.InternalObject).BiomeDataType.InputMethod.AnswerType == "Workflow")
            {
                return _node.Text;
            }

            if (_node is ListTypeGroupNode)
            {
                return _node.Text;
            }

            // The registry is read only on the first call; later calls use the cached value.
            if (!m_bNodesUsingBonId.HasValue)
            {
                m_bNodesUsingBonId = AreNodesPaintedWithBonId();
            }
            if (m_bNodesUsingBonId.Value)
            {
                return _node.BonIdentifier;
            }
            return _node.Text;
        }

        /// <summary>Draw the selection arrow at the given x: the 24 pixel arrow on a thin node, the 32 pixel one on a full node</summary>
        public static void DrawSelectionArrow(DrawTreeViewNodeEventArgs e, int _xPosition)
        {
            // The node height is compared with ThinNodeHeight to pick both the bitmap and its y
            // offset (1 or 5).
            if (e.NodeBounds.Height == NorreRex.UI.Constants.Trees.ThinNodeHeight)
                e.Graphics.DrawBitmap(ImageLibrary.GetImage("aifIcon24_arrow"), _xPosition, 1);
            else
                e.Graphics.DrawBitmap(ImageLibrary.GetImage("aifIcon32_arrow"), _xPosition, 5);
        }

        public static bool AreNodesPaintedWithBonId()
        {
            // Reads TreeNodeTextToBonId under the user software path with false as the last
            // argument; GetPaintedNodeText calls it only while the cache is null.
            return RegistryHelper.LoadBool(RegistryHelper.ME_SOFTWARE_USER_PATH, "TreeNodeTextToBonId", false);
        }

        public static void SetNodesPaintedWithBonId(bool _value)
        {
            // The cache is updated before saving, so the next paint uses the new value without
            // reading the registry.
            m_bNodesUsingBonId = _value;
            RegistryHelper.Save(RegistryHelper.ME_SOFTWARE_USER_PATH, "TreeNodeTextToBonId", _value);
        }
    }
}
