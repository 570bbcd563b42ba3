/*
 * Turns a BiomeTable grid into one HTML page string for a web view, and records the page's pixel
 * size. BuildWebPageFromTable writes a head with inline script, then walks the rows and cells. It
 * tracks which grid positions are covered by row and column spans in a skip set, and hands each
 * rendered cell to GetHTMLFromBiomeCell. That method evaluates the cell through the controller and
 * emits a td with an id, colours, an optional click handler and styling. The td's content is text,
 * an image loaded through the blob manager, or nothing, with an optional flag-star background.
 * Each row's height and visibility go into placeholders once all of its cells are known. Question
 * use counts and collected image pointers live on the instance, so they carry over from one build
 * to the next.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.Helpers;
using Math = System.Math;
using String = System.String;

namespace DalviTor.PresentationLayer
{
    public class plSummary
    {
        /// <summary>
        /// Multiplier applied after the point-to-pixel conversion of a cell's font size.
        /// </summary>
        private const int FONT_SCALE = 2;

        private float m_ptScale;
        /// <summary>
        /// Width and height of the last page built, written at the end of BuildWebPageFromTable.
        /// </summary>
        private SizeF m_pageSize;
        /// <summary>
        /// Per question-type guid, how many tds have been given an id so far. It is created only in
        /// the constructor, so numbering continues across builds on the same instance.
        /// </summary>
        private Dictionary<Guid, int> m_questionUseCount;
        /// <summary>
        /// When true, no td gets the has-click class or the GoToQuestion handler.
        /// </summary>
        private bool m_readOnly;

        /// <summary>
        /// Every image pointer placed on a page, keyed by pointer guid; a pointer already present
        /// is not added again.
        /// </summary>
        private Dictionary<Guid, BlobPointer> m_pointerList = new Dictionary<Guid, BlobPointer>();

        /// <summary>
        /// Keys of the dictionary returned by GetAlign.
        /// </summary>
        private const string VERTICAL = "vertical";
        private const string HORIZONTAL = "horizontal";

        /// <summary>
        /// Marker written into each td's style attribute and later swapped for the flag background
        /// image or removed.
        /// </summary>
        private const string BACKGROUND_IMAGE = "{__BACKGROUND__}";

        public BiomeTable Table { get; private set; }

        /// <summary>
        /// Only meaningful after BuildWebPageFromTable has run.
        /// </summary>
        public SizeF PageSize { get { return m_pageSize; } }

        /// <summary>
        /// Same scheme that the page's GoToQuestion script navigates to.
        /// </summary>
        public const string GO_TO_QUESTION = "gotoquestion";
        public const string TEL = "tel";
        public const string MAIL = "mailto";

        public delegate void CellSelectedHandler(object _selectedView);

        public event CellSelectedHandler CellSelected;

        /// <summary>
        /// _readOnly defaults to false, which leaves eligible cells clickable.
        /// </summary>
        public plSummary(float _scale, bool _readOnly=false)
        {
            m_ptScale = _scale;
            m_questionUseCount = new Dictionary<Guid, int>();
            m_readOnly = _readOnly;
        }

       

        /// <summary>
        /// Returns null for a null table. _createSnapshot selects which load handler the script
        /// installs. _jump is the td id to flash on load, and it is flashed only when _doJump is
        /// true.
        /// </summary>
        public string BuildWebPageFromTable(BiomeTable _table, NorreRex.Controllers.DocumentController _controller, bool _createSnapshot, string _jump, bool _doJump)
        {
            if (_table == null)
                return null;

            int tableWidth = 0;
            int tableHeight = 0;

            //work out the width of the screen
            foreach (BiomeColumn col in _table.Columns)
            {
                // Page width is the sum of all column widths, e.g. columns of 100, 150 and 50 give
                // a 300 px body.
                tableWidth += col.Width;
            }

            const string viewPort = @"<meta name=""viewport"" content=""target-densitydpi=device-dpi"">";

            // Starts the output with an XHTML+RDFa doctype and the opening HTML element.
            StringBuilder sb = new StringBuilder(@"<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML+RDFa 1.0//EN"" ""http://www.w3.org/MarkUp/DTD/xhtl-rdfa-1.dtd""><HTML>");
            // GoToQuestion sets a clicked flag for 4 ms to drop repeated taps, then navigates to
            // gotoquestion:question:cellid. FlashSelectedQuestion scrolls the td with the given id
            // toward mid-window, reads its colours from the rel attribute and toggles them every
            // 100 ms. When count reaches six, the interval is cleared and SetBGColor toggles once
            // more straight away. _doJump is lower-cased because bool.ToString gives True or
            // False, which are not JavaScript literals.
            string AppendHead =  @"
            <Head>
            " + viewPort + @"
            <script type=""text/javascript"">
				var count = 1;
				var timesToFlash = 6;
				var timer;
				var cell;
				var colors;
				var time = 100;
				var clicked = false;
                var jumpId = '"+ _jump + @"';
                var doJump = " + _doJump.ToString().ToLower() + @";

                function waitabit() {
                    try {
                        Device.CallCSharp();
                    } catch (error) {
                    }
                }

                function onPageLoaded() {
                    setTimeout(waitabit, 100);
                }

                function questionJump() {
                    if (doJump) {
                        FlashSelectedQuestion(jumpId);
                    }
                }

				function ClickTD(count)
				{
					var docs = document.getElementsByClassName(""has-click"");
					docs[count].click();
				}

				function randomIntFromInterval(min,max)
				{
				    return Math.floor(Math.random()*(max-min+1)+min);
				}

                function GoToQuestion(question, type, cellid) {
					if(!clicked)
					{
						clicked = true;
						//FlashSelectedQuestion(cellid);  
                        document.location= 'gotoquestion:' + question + ':' + cellid;
						setTimeout(function(){clicked = false; }, 4);
					}
                }

				function FlashSelectedQuestion(guid) {
					count = 1;
					timer = setInterval(SetBGColor,time);

                    cell = document.getElementById(guid);
                    const elRect = cell.getBoundingClientRect();
                
                    const absTop = elRect.top;
                    
                    
                    const middle = absTop - (window.outerHeight / 2);
                    window.scrollTo(0, middle);

                    GetColors(); 
					SetBGColor();
					
					return true;
				}

                function ResetBGColor() {
                    if (cell) {
				        cell.style.backgroundColor = colors.bgColor;
					    cell.style.color = colors.foreColor;
                    }
				}

                function GetHtmlHeight() {
                    return document.documentElement.scrollHeight;
                }

				function SetBGColor() {
                    var again = false;
					if(count == timesToFlash) {
						clearInterval(timer);
                        again = true;
                    }
					count += 1;
					
					if(colorToHex(cell.style.backgroundColor) == colors.bgColor) {
						cell.style.backgroundColor = colors.foreColor;
						cell.style.color = colors.bgColor;
					} else {
						cell.style.backgroundColor = colors.bgColor;
						cell.style.color = colors.foreColor;
					}

                    if (again)
                        SetBGColor();
				}

                function ResetBGColor() {
                    if (cell) {
				        cell.style.backgroundColor = colors.bgColor;
					    cell.style.color = colors.foreColor;
                    }
				}

				function GetColors() {
					if (cell.hasAttribute('rel')) {
	    				colors = eval(cell.getAttribute('rel'));
					}
				}

				function colorToHex(color) {
				    if (color.substr(0, 1) === '#') {
				        return color;
				    }
				    var digits = /(.*?)rgb\((\d+), (\d+), (\d+)\)/.exec(color);
				    
				    var red = parseInt(digits[2]);
				    var green = parseInt(digits[3]);
				    var blue = parseInt(digits[4]);
				    
				    var rgb = blue | (green << 8) | (red << 16);
				    return digits[1] + '#' + rgb.toString(16);
				}

            " +
            ((_createSnapshot) ? @"
                    if (document.readyState === 'complete') {
                         setTimeout(onPageLoaded, 1);
                    }
                    else {
                        window.addEventListener('load', onPageLoaded, false);
                    }
              " :
             @"
                    window.addEventListener('load', questionJump, false);
                ")
                +

            @"
            </script>    
            </Head>";

            // In snapshot mode, the page calls Device.CallCSharp 100 ms after load and swallows
            // any error. Otherwise the load event runs questionJump, which flashes the _jump cell
            // when doJump is true.
            sb.Append(AppendHead);

            // Fixes the body to the summed column width, with no padding or margin.
            sb.AppendFormat("<BODY style='padding: 0; margin: 0; width:{0}px;'>", tableWidth);
            sb.Append(@"<TABLE style=""border-collapse: collapse; table-layout:fixed; width:100%;"" cellspacing=""0"" cellpadding=""0"">");

            // rowNum and colNum are one-based and form the "row:col" keys stored in skip.
            int rowNum = 0;
            // skip holds "row:col" keys for every position covered by a spanning cell, including
            // that cell's own position.
            HashSet<String> skip = new HashSet<String>();
            // doSkip holds row numbers that must be rendered even when they have zero height and
            // no content.
            HashSet<int> doSkip = new HashSet<int>();

            foreach (BiomeRow row in _table.Rows)
            {
                rowNum++;
                int colNum = 0;
                StringBuilder sb2 = new StringBuilder("");
                // The height and hidden values are placeholders, because they are only known after
                // every cell of the row has been processed.
                sb2.Append("<tr style=\"height:<?height?>px; <?hidden?>\">");
                int numColsInGrid = 0;

                // Used as the row height unless the row is forced visible below.
                int tableRowHeight = row.Height;

                // Passed by ref to every cell of the row; it turns false once any cell renders
                // text or an image.
                bool emptyTd = true;

                foreach (BiomeCell cell in row.Cells)
                {
                    colNum++;

                    // For cells that are spanning
                    if (cell.RowSpan != 1 || cell.ColSpan != 1 || !skip.Contains(String.Format("{0}:{1}", rowNum, colNum)))
                    {
                        // Get the width of the td
                        int tdWidth = _table.Columns[numColsInGrid].Width;
                        // If we are spanning over anything then update the skip list
                        if (cell.RowSpan > 1 || cell.ColSpan > 1)
                        {
                            // Every cell carries this condition: a spanning cell always renders,
                            // while a 1x1 cell renders only if its position is not already
                            // covered. Width comes from the column at numColsInGrid, which
                            // advances only for rendered cells.
                            UpdateSkip(rowNum, colNum, cell, skip);
                        }

                        // SpanWidth and SpanHeight are stored on the cell before
                        // GetHTMLFromBiomeCell runs, because the image sizing there reads them.
                        if (cell.ColSpan > 1)
                        {
                            cell.SpanWidth = 0;
                            // Sums ColSpan columns starting at the zero-based index colNum - 1.
                            // For example, colNum 2 and ColSpan 3 over widths 50, 60, 70 and 80
                            // give 60 + 70 + 80 = 210.
                            for (int count = colNum - 1; count < colNum - 1 + cell.ColSpan; count++)
                            {
                                cell.SpanWidth += _table.Columns[count].Width;
                            } // from previous column-1 to next column spread by the span
                        }

                        if (cell.RowSpan > 1)
                        {
                            cell.SpanHeight = 0;
                            // Same summing over row heights, starting at row index rowNum - 1.
                            for (int count = rowNum - 1; count < rowNum - 1 + cell.RowSpan; count++)
                            {
                                cell.SpanHeight += _table.Rows[count].Height;
                            }
                        }

                        GetHTMLFromBiomeCell(sb2, cell, _controller, tdWidth, row.Height, row.MinHeight, ref emptyTd);
                        numColsInGrid++;

                        if (emptyTd == false)
                        {
                            // When a non-empty cell sits above a covered position in the next row,
                            // that row is marked so it will not be hidden.
                            if (skip.Any(x => x.Contains(String.Format("{0}:{1}", rowNum + 1, colNum))))
                            {
                                doSkip.Add(rowNum + 1);
                            }
                        }
                    }
                }

                // Check if we are in a situation where the height of the previous row is zero and we don't have any rows spanning.  In this case we force the row to 
                // to be rendered, because if we don't render it then it will cause an extraneous border which we don't want.  You won't see what this row will be, as
                // its a one pixel high row.
                if (doSkip.Contains(rowNum) || (emptyTd == false && row.Height == 0 && row.MinHeight > 0))
                {
                    // A forced row with Height 0 takes its MinHeight instead.
                    tableRowHeight = row.Height == 0 ? row.MinHeight : row.Height;
                }
                // Page height adds each row's final height; a hidden row adds its Height, which is
                // 0.
                tableHeight += tableRowHeight;
                sb2.Replace("<?height?>", tableRowHeight.ToString());
                sb2.Append("</tr>");

                // A row is hidden only when it is empty, has zero Height and was not marked in
                // doSkip.
                if (emptyTd && row.Height == 0 && !doSkip.Contains(rowNum))
                {
                    sb2.Replace("<?hidden?>", "display:none;");
                }
                else
                {
                    sb2.Replace("<?hidden?>", "");
                }

                sb.Append(sb2);
            }

            // PageSize becomes valid here, after every row has been measured.
            m_pageSize = new SizeF(tableWidth, tableHeight);
            sb.Append("</TABLE></BODY></HTML>");

            return sb.ToString();
        }

        /// <summary>
        /// Adds a "row:col" key for every position in the rectangle a spanning cell covers, its
        /// origin included. For example, a cell at 2:3 with RowSpan 2 and ColSpan 2 adds 2:3, 2:4,
        /// 3:3 and 3:4. A 1x1 cell adds nothing.
        /// </summary>
        private void UpdateSkip(int currentRow, int currentCol, BiomeCell _cell, HashSet<string> _skip)
        {
            if (_cell.RowSpan <= 1 && _cell.ColSpan <= 1)
                return;

            if (_cell.RowSpan == 1)
            {
                for (int count = currentCol; count < currentCol + _cell.ColSpan; count++)
                {
                    _skip.Add(String.Format("{0}:{1}", currentRow, count));
                }
                return;
            }

            if (_cell.ColSpan == 1)
            {
                for (int count = currentRow; count < currentRow + _cell.RowSpan; count++)
                {
                    _skip.Add(String.Format("{0}:{1}", count, currentCol));
                }
                return;
            }

            for (int count = currentRow; count < currentRow + _cell.RowSpan; count++)
            {
                for (int innerCount = currentCol; innerCount < currentCol + _cell.ColSpan; innerCount++)
                {
                    _skip.Add(String.Format("{0}:{1}", count, innerCount));
                }
            }
        }


        /// <summary>
        /// Both arguments must be non-null. The cell also needs a related question-type guid or an
        /// evaluated BlobPointer value. A string value containing an anchor tag makes it
        /// unselectable, so that cell gets no GoToQuestion handler.
        /// </summary>
        private bool IsSelectable(QuestionType _questionType, BiomeCell _biomeCell)
        {
            if (_questionType != null && _biomeCell != null)
            {
                // Must have a relatedquestion type or a value to display eg branching logic
                if ((!NorreRex.Helpers.GuidHelper.IsNullOrEmpty(_biomeCell.RelatedQuestionTypeGuid))||
                    (_biomeCell.CellValueEvaluated is BlobPointer))
                {
                    if (_biomeCell.CellValueEvaluated is string)
                    {
                        if (((string)_biomeCell.CellValueEvaluated).Contains("<a href="))
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }

            return false;
        }



        /// <summary>
        /// Builds one td in its own buffer and appends it to _sb1 at the end. The opening tag's
        /// style attribute is left open and is closed by whichever content branch runs. _empty is
        /// set false when text or an image is written; it is never set back to true.
        /// </summary>
        private void GetHTMLFromBiomeCell(StringBuilder _sb1, BiomeCell _biomeCell, NorreRex.Controllers.DocumentController _controller, int _width, int _height, int _minHeight, ref bool _empty)
        {
            bool questionTypeNull = false;

            QuestionType questionType = null;
            BiomeDictionary<QuestionType> qTypes = _controller.AllQuestionTypes;

            StringBuilder sbA = new StringBuilder();

            string viewId = string.Empty;

            // Evaluation must come first, because everything below reads CellValueEvaluated.
            _controller.BonHandler.EvaluateBiomeCell(_biomeCell, _controller.Document, _controller.DocumentType);

            if (_biomeCell.RelatedQuestionTypeGuid != Guid.Empty && qTypes.ContainsKey(_biomeCell.RelatedQuestionTypeGuid))
            {
                questionType = qTypes[_biomeCell.RelatedQuestionTypeGuid];

                // Gives repeated uses of one question type distinct td ids: the first is guid_1,
                // the second guid_2. A cell with no known question type gets an empty id.
                int instCount = 0;
                if (m_questionUseCount.ContainsKey(_biomeCell.RelatedQuestionTypeGuid)) {
                    instCount = m_questionUseCount[_biomeCell.RelatedQuestionTypeGuid];
                } else {
                    m_questionUseCount.Add(_biomeCell.RelatedQuestionTypeGuid, instCount);
                }
                instCount = instCount + 1;
                viewId = string.Format("{0}_{1}", _biomeCell.RelatedQuestionTypeGuid, instCount);
                m_questionUseCount[_biomeCell.RelatedQuestionTypeGuid] = instCount;
            }

            string cellBackColor = "";
            // A question type that is not viewable shows on grey, and its value is suppressed
            // further down.
            if (questionType != null && !_controller.ViewableQuestionTypes.ContainsKey(questionType.Guid))
            {
                cellBackColor = "808080"; // grey      
                questionTypeNull = true;
            }
            else
            {
                // The colour is written as hex and its first two digits are dropped, e.g. FF336699
                // becomes 336699.
                cellBackColor = _biomeCell.Format.BackgroundColor.ToString("X").Substring(2, 6);
            }

            String cellForeColor = _biomeCell.Format.ForeColor.ToString("X").Substring(2, 6);

            // Builds a parenthesised object literal so that eval in GetColors reads it as an
            // expression. The colours are lower-cased because colorToHex builds its hex with
            // toString(16), which is lowercase, and SetBGColor compares that against bgColor.
            String cellColors = "({bgColor: '#" + cellBackColor.ToLower() + "', foreColor: '#" + cellForeColor.ToLower() + "'})";
            sbA.AppendFormat("<td id=\"{3}\" rel=\"{2}\"", _biomeCell.RelatedQuestionTypeGuid, String.Empty, cellColors, viewId);

            if (_biomeCell.ColSpan > 1)
                sbA.AppendFormat(" colspan=\"{0}\"", _biomeCell.ColSpan);

            if (_biomeCell.RowSpan > 1)
                sbA.AppendFormat(" rowspan=\"{0}\"", _biomeCell.RowSpan);

            // A cell is clickable only if the page and the cell are both editable and IsSelectable
            // passes.
            if (m_readOnly == false && _biomeCell.ReadOnly == false && IsSelectable(questionType, _biomeCell))
            {
                sbA.AppendFormat(" class=\"has-click\" onclick=\"GoToQuestion('{0}','{1}', '{2}')\" ", 
                    _biomeCell.RelatedQuestionTypeGuid, String.Empty, viewId);
            }

            // Converts points to pixels by multiplying by 4/3, then scales the result. For
            // example, a 12 pt font becomes 16 px and then 32 px.
            int fontSize = Convert.ToInt32(_biomeCell.Format.FontSize * 4 / 3) * FONT_SCALE;
            // BACKGROUND_IMAGE is left inside the open style attribute and replaced near the end
            // of this method.
            sbA.AppendFormat("style=\"font-size:{0}px; font-family: arial; {1}", fontSize, BACKGROUND_IMAGE);

            BlobPointer pointer = null;
            if (_biomeCell.RelatedQuestionTypeGuid != Guid.Empty && qTypes.ContainsKey(_biomeCell.RelatedQuestionTypeGuid))
            {
                Question question = GetQuestion(_controller, questionType);
            }

            // File-bucket question types never get a pointer here, so their value is written as
            // text. Any other pointer is dropped unless its MIME type is an image.
            if (questionType == null || !(questionType.BiomeDataType.InputMethod is FileBucketInputMethod))
            {
                pointer = _biomeCell.CellValueEvaluated as BlobPointer;

                // Only draw blob pointers on the summary page if it is an image.  The summary screen
                // will only draw an image - so if it's not an image there is no point trying to process it.
                if (pointer != null)
                {
                    if (!MIMETypeHelper.IsImageMIMEType(pointer.MIMEType))
                    {
                        pointer = null;
                    }
                }
            }

            // An image cell with no recognised alignment is centred; see GetAlign.
            Dictionary<string, string> align = GetAlign(_biomeCell, pointer != null);
            sbA.AppendFormat("vertical-align:{0};", align[VERTICAL]);
            sbA.AppendFormat("text-align:{0};", align[HORIZONTAL]);

            if (_biomeCell.Format.Border)
            {
                // A bordered cell is narrowed by the border on both sides, e.g. width 100 with a 2
                // px border gives 96.
                sbA.AppendFormat("width:{0}px;", _width - _biomeCell.Format.BorderWidth * 2);
            }
            else
            {
                sbA.AppendFormat("width:{0}px;", _width);
            }

            sbA.AppendFormat("color:#{0};", cellForeColor);
            sbA.AppendFormat("background-color:#{0};", cellBackColor);

            if (_biomeCell.Format.Italic)
                sbA.Append("font-style:italic;");

            if (_biomeCell.Format.Bold)
                sbA.Append("font-weight:bold;");

            sbA.AppendFormat("text-decoration:{0};", GetFontDecoration(_biomeCell.Format));

            if (_biomeCell.Format.Border)
                sbA.AppendFormat("border-width:{0}px; border-style:solid; border-color:#{1};", _biomeCell.Format.BorderWidth, _biomeCell.Format.BorderColor.ToString("X").Substring(2, 6));
            sbA.Append(@"overflow:hidden;");

            if (_biomeCell.CellValueEvaluated != null)
            {
                if (pointer != null)
                {
                    // Records the pointer as it was before any placeholder swap.
                    if (!m_pointerList.ContainsKey(pointer.Guid))
                    {
                        m_pointerList.Add(pointer.Guid, pointer);
                    }
                        
                    BlobManager blobManager = MobileCoreController.GetInstance().BlobManager;
                    
                    // We have a new case where the blob doesn't exist when the pdf summaries are created.
                    // We should show a placeholder image in the summary.  Rather than try and work out 
                    // where these placeholders exist in the summary we're going to swap the pointer object
                    //around at this point.

                    if (!blobManager.FileExsits(pointer, ImageStoreFileType.Drawing))
                    {
                        // Photo and photo-math types use the photo placeholder and signature types
                        // use the signature placeholder. Any other type, including a missing
                        // question type, keeps its original pointer.
                        if (questionType?.BiomeDataType.InputMethod is AbstractPhotoInputMethod)
                        {
                            pointer = MobileCoreController.GetInstance().PhotoPlaceholder;
                        }
                        else if (questionType?.BiomeDataType.InputMethod is PhotoMathInputMethod)
                        {
                            pointer = MobileCoreController.GetInstance().PhotoPlaceholder;
                        }
                        else if (questionType?.BiomeDataType.InputMethod is AbstractSignatureInputMethod)
                        {
                            pointer = MobileCoreController.GetInstance().SignaturePlaceholder;
                        }
                    }

                    // If the blob cannot be loaded, the td is closed with no content and the row
                    // stays empty.
                    if (blobManager.LoadBlob(pointer, NorreRex.Enums.ImageStoreFileType.Drawing,
                        MediaReferenceType.Path))
                    {
                        string path = pointer.DrawingMediaReference.FileLocation;
                        NorreRex.Helpers.TraceFileHelper.Debug("Image File: {0}", path);

                        try
                        {
                            string imageUrl = String.Format("file://{0}", path);
                            NorreRex.Helpers.TraceFileHelper.Debug("Image Url: {0}", imageUrl);

                            if (!string.IsNullOrEmpty(imageUrl))
                            {
                                // The row is marked non-empty before the file is read, so a
                                // failure below still keeps the row visible.
                                _empty = false;

                                int imageWidth = 0;
                                int imageHeight = 0;
                                
                                //Get the image dimensions
                                using (Stream stream = new FileStream(path, FileMode.Open))
                                {
                                    // The stream is opened only to read the image's pixel size and
                                    // is disposed straight away.
                                    ImageHelper.GetImageSize(stream, ref imageWidth, ref imageHeight);
                                }

                                //Setting a minimum size
                                int containerMinHeight = Config.GetIntegerValue("MinimumGridImageSize", 200);

                                // The height of this object should either be the
                                // height of the containing block, or the min height
                                // of the cell, which could be larger if its other demands
                                // are the case.
                                int objectHeight = (_minHeight > _height) ? _minHeight : _height;

                                // The object height can be protected by cells within the grid that wish to have a larger
                                // height.  If this is the case we should honour their desires :)
                                objectHeight = (_biomeCell.RowSpan > 1 && _biomeCell.SpanHeight > objectHeight) ? _biomeCell.SpanHeight : objectHeight;

                                // This is the width available for the image.  It is the sum of the cells width
                                // if this has been specified.  If not it should be the default width of the containing
                                // cell.
                                int imageViewWidth = (_biomeCell.ColSpan > 1 && _biomeCell.SpanWidth > 0) ? _biomeCell.SpanWidth : _width;

                                // If the minimum height of the image is less than the height of the containing block
                                // set a minimum size eg 200
                                if (containerMinHeight < objectHeight)
                                {
                                    // The configured minimum (200 by default) is scaled only when
                                    // the cell is taller than that minimum. The view height is
                                    // then the larger of the two values. For example, a 150 px
                                    // cell with no span keeps 200 unscaled and gets a 200 px view.
                                    containerMinHeight = GuiUtility.GetScaledHeight(containerMinHeight);
                                }

                                int imageViewHeight = objectHeight > containerMinHeight ? objectHeight : containerMinHeight;

                                int width = 0;
                                int height = 0;
                                // Fits the image's own size into the available view box, producing
                                // the width and height written on the img tag.
                                ImageHelper.GetImageBestFit(imageWidth, imageHeight, imageViewWidth, imageViewHeight,
								                            out width, out height);

                                // The leading quote and bracket close the style attribute and the
                                // td's opening tag before the img is written.
                                sbA.AppendFormat("\"><img src=\"{0}\" width=\"{1}\" height=\"{2}\" style=\"vertical-align: {3}\">", imageUrl, width, height, align[VERTICAL]);
                            }
                            else
                            {
                                NorreRex.Helpers.TraceFileHelper.Exception("Path to summary image is empty.");
                                sbA.Append("\">");
                            }
                        }
                        catch (Exception ex)
                        {

                           // Any failure while opening or measuring the file is logged, and the td
                           // is closed without an image.
                           NorreRex.Helpers.TraceFileHelper.Exception("Could not find image for summary:" + ex);
                            sbA.Append("\">");
                        }
                    }
                    else
                    {
                        sbA.Append("\">");
                    }
                }
                else
                {
                    string value = "";
                    // A non-viewable question type renders as an empty cell. Otherwise, line
                    // breaks in the value become br tags.
                    if (!questionTypeNull)
                    {
                        value = _biomeCell.CellValueEvaluated.ToString().Replace("\n", "<br/>");
                    }
                    if (!String.IsNullOrEmpty(value) & _empty)
                    {
                        _empty = false;
                    }
                    sbA.AppendFormat("\">{0}", value);
                }
            }
            else
            {
                // With no evaluated value, the td is closed with no content and _empty is left as
                // it was.
                string value = String.Empty;
                if (_biomeCell.CellValueEvaluated != null)
                {
                    value = _biomeCell.CellValueEvaluated.ToString();
                }

                if (!String.IsNullOrEmpty(value) & _empty)
                {
                    _empty = false;
                }

                sbA.AppendFormat("\">{0}", value);
            }

            // Add a background image of the flag.
            if (_biomeCell.Format.FlagCell)
            {
                // Draws a star as an SVG polygon of 11 points, turning 36 degrees per step. Odd
                // steps use radius 6 and even steps use radius 3.
                double delta = Math.PI / 5; // Basically 36 degrees
                int outer = 6;
                int dia = outer * 2;
                // For a 100 px wide cell the centre is (83, 12).
                Point centre = new Point(_width - dia - 5, dia); // The star is always at the top right corner
                StringBuilder sb3 = new StringBuilder();
                sb3.AppendFormat("<svg xmlns='http://www.w3.org/2000/svg' version='1.1' height='{0}px' width='{1}px'><polygon points='", _height, _width);

                // This points are pairs of coordinates... not a collection of point structures
                for (int count = 11; count != 0; count--)
                {
                    // Tracing a 100 px cell: step 11 has radius 6 at 396 degrees, the same
                    // direction as 36, giving (87, 17). Step 10 has radius 3 at 360 degrees,
                    // giving (83, 15). Step 1 lands on step 11's direction again, which closes the
                    // outline.
                    int r = (outer * (count % 2 + 1)) / 2;
                    double omega = delta * count;
                    // SVG rendered in a hyper card picture widget uses the origin (0,0) of the picture widget.  If we
                    // started with 100x100 px image on the stack, the x range is between 0 and 99 and y is between 0 and 99.
                    sb3.AppendFormat("{0},{1} ", Convert.ToInt32(r * Math.Sin(omega)) + centre.X, Convert.ToInt32(r * Math.Cos(omega)) + centre.Y);
                    TraceFileHelper.Verbose(sb3.ToString());
                }
                // The star's fill and stroke use the flag colour with its first two hex digits
                // dropped.
                sb3.AppendFormat("' style='fill:#{0};stroke:#{0};stroke-width:5;fill-rule:nonzero;' />", _biomeCell.Format.FlagCellColor.ToString("X").Substring(2, 6)); //eyeballing it
                sb3.Append("</svg>");
                TraceFileHelper.Verbose(sb3.ToString());

                // The SVG is UTF-8 encoded and base64'd into a data URL, so no separate file is
                // needed.
                string backgroundImage = String.Format("background-image:url('data:image/svg+xml;base64,{0}');",
                                                        Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(sb3.ToString())));
                
                sbA.Replace(BACKGROUND_IMAGE, backgroundImage);
            }
            else
            {
                // Without a flag, the marker is removed so that no stray text is left in the style
                // attribute.
                sbA.Replace(BACKGROUND_IMAGE, String.Empty);
            }

            sbA.Append("</td>");
            _sb1.Append(sbA.ToString());
        }

        private void CopyBlobToTemp(BlobPointer _bp)
        {
            // Create a new Media Reference to the new Drawing in the temporary directory
            BlobManager bm = MobileCoreController.GetInstance().BlobManager;

            // Copies the pointer's drawing media reference through the blob manager and sets the
            // copy as the pointer's drawing reference, so later drawing lookups on this pointer
            // resolve to the copy.
            MediaReference mr = _bp.GetMediaReference(ImageStoreFileType.Drawing);
            MediaReference newmr = bm.CopyMediaReference(_bp, mr);

            // Now assign the new media reference to the pointer as the media reference for Drawings.
            _bp.SetMediaReference(ImageStoreFileType.Drawing, newmr);
        }

        /// <summary>
        /// Only one decoration is returned; underline takes priority when underline and strikeout
        /// are both set.
        /// </summary>
        private string GetFontDecoration(BiomeCellFormat _format)
        {
            if (_format.Underline)
                return "underline";
            if (_format.Strikeout)
                return "line-through";
            else
                return "none";
        }

        /// <summary>
        /// Maps each of the nine named alignments to CSS vertical and text alignment. Any other
        /// value falls back to middle/center for images and top/left for everything else.
        /// </summary>
        private Dictionary<string, string> GetAlign(BiomeCell _cell, bool _hasImage)
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();
            switch (_cell.Format.CellAlignment)
            {
                case BiomeCellFormat.Alignment.TopRight:
                    ret.Add(VERTICAL, "top");
                    ret.Add(HORIZONTAL, "right");
                    break;
                case BiomeCellFormat.Alignment.TopCenter:
                    ret.Add(VERTICAL, "top");
                    ret.Add(HORIZONTAL, "center");
                    break;
                case BiomeCellFormat.Alignment.TopLeft:
                    ret.Add(VERTICAL, "top");
                    ret.Add(HORIZONTAL, "left");
                    break;
                case BiomeCellFormat.Alignment.BottomRight:
                    ret.Add(VERTICAL, "bottom");
                    ret.Add(HORIZONTAL, "right");
                    break;
                case BiomeCellFormat.Alignment.BottomCenter:
                    ret.Add(VERTICAL, "bottom");
                    ret.Add(HORIZONTAL, "center");
                    break;
                case BiomeCellFormat.Alignment.BottomLeft:
                    ret.Add(VERTICAL, "bottom");
                    ret.Add(HORIZONTAL, "left");
                    break;
                case BiomeCellFormat.Alignment.MiddleLeft:
                    ret.Add(VERTICAL, "middle");
                    ret.Add(HORIZONTAL, "left");
                    break;
                case BiomeCellFormat.Alignment.MiddleRight:
                    ret.Add(VERTICAL, "middle");
                    ret.Add(HORIZONTAL, "right");
                    break;
                case BiomeCellFormat.Alignment.MiddleCenter:
                    ret.Add(VERTICAL, "middle");
                    ret.Add(HORIZONTAL, "center");
                    break;
                default:
                    if (_hasImage)
                    {
                        ret.Add(VERTICAL, "middle");
                        ret.Add(HORIZONTAL, "center");
                    } else
                    {
                        ret.Add(VERTICAL, "top");
                        ret.Add(HORIZONTAL, "left");
                    }
                    break;
            }
            return ret;
        }

        /*
         * Fetch question for question type, may return null if not found.
         */
        private Question GetQuestion(NorreRex.Controllers.DocumentController _controller, QuestionType _questionType)
        {
            Question q = null;
            // Looks the question up by its question-type guid as the alternative key, checking
            // that it exists before fetching it.
            if (_controller.ViewableQuestions.ContainsAlternativeKey(_questionType.Guid))
            {
                q = _controller.ViewableQuestions.GetByAlternativeKey(_questionType.Guid);
            }
            return q;
        }
    }
}
