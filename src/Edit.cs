using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace ChangeConfig
{
    public partial class Edit : Form, ILocalized
    {
        private Color _defaultBtnColor;
        private Point _defaultLocationFindPanel;

        private Controller _controller = null;
        private Stream _stream = null;
        private bool _isChanged = false;
        private bool _isStartSearch = false;
        private MatchCollection _foundWords = null;
        private FileSystemWatcher _configWatcher = null;

        /// <summary>
        /// One indentation step is ten spaces per nesting level. FindWordByCursorPosition treats
        /// spaces as word borders.
        /// </summary>
        private const string _tab = "          ";

        #region ILocalized
        /// <summary>
        /// https://stackoverflow.com/a/7962231
        /// </summary>
        public System.Globalization.CultureInfo Culture
        {
            get
            {
                return _culture;
            }
            set
            {
                // Resources are applied before _culture is stored, but the Cursor_Changed call must
                // come after it. Cursor_Changed formats the position label with _culture.
                if (_culture != value)
                {
                    ApplyResources(this, "$this", value);
                    _culture = value;
                    //call change cursor to update info for rtb seletion
                    Cursor_Changed(null, null);
                }
            }
        }
        private System.Globalization.CultureInfo _culture;
        private System.ComponentModel.ComponentResourceManager _resManager;
        /// <summary>
        /// Recurses through the whole control tree. A skipped control's children are skipped too,
        /// so nothing inside pnl_find is re-localized.
        /// </summary>
        private void ApplyResources(Control parent, string name, System.Globalization.CultureInfo culture)
        {
            if (parent == null || string.IsNullOrWhiteSpace(name) || culture == null)
                return;
            _resManager.ApplyResources(parent, name, culture);

            foreach (Control c in parent.Controls)
            {
                // do not appliing culture for RichtTextBox (rtb_xml) and Panel (pnl_find)
                if (c.Name.Equals("rtb_xml") || c.Name.Equals("pnl_find"))
                    continue;
                ApplyResources(c, c.Name, culture);
            }
        }
        #endregion
        /// <summary>
        /// Each false removes one Text_Changed subscription and each true adds one. The designer
        /// has already subscribed it once, so calls must come in false/true pairs or the handler
        /// ends up attached twice or not at all.
        /// </summary>
        private bool EnableTextChangeRTB
        {
            set
            {
                if (!value)
                    rtb_xml.TextChanged -= new EventHandler(Text_Changed);
                else
                    rtb_xml.TextChanged += new EventHandler(Text_Changed);
            }
        }
        public Edit()
        {
            // The resource manager must exist before any Culture change or message lookup.
            _resManager = new System.ComponentModel.ComponentResourceManager(this.GetType());
            _culture = System.Globalization.CultureInfo.CurrentUICulture;

            InitializeComponent();
            _isChanged = false;
            _isStartSearch = false;
            _foundWords = null;

            // Read after InitializeComponent so the designer values are the ones saved.
            _defaultBtnColor = btn_find.BackColor;
            _defaultLocationFindPanel = pnl_find.Location;
        }

        internal void SetController(Controller controller)
        {
            _controller = controller;
        }

        internal void ShowEditForm(View parent, string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath) || parent == null)
                return;
            // get filestream file     
            try
            {
                // FileShare.ReadWrite lets other programs keep writing the file while it is held
                // open. The watcher reports those writes. The stream stays open until
                // CloseAndNullStream, and saves write into it.
                _stream = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
            }
            catch (Exception e)
            {
                _controller.ShowMessage(e.ToString(), _resManager.GetString("ExceptionTitle"));
                return;
            }

            if (_stream == null)
            {
                _controller.ShowMessage(string.Format(_resManager.GetString("FileIsntRead"), filePath),
                    _resManager.GetString("ExceptionTitle"));
                return;
            }

            // create and run file watcher; the one of an earlier opening stops
            _configWatcher?.Dispose();
            _configWatcher = new FileSystemWatcher(Path.GetDirectoryName(filePath), Path.GetFileName(filePath));
            // Only LastWrite is watched, on this one file name in its folder.
            _configWatcher.NotifyFilter = NotifyFilters.LastWrite;
            // Captured once, so reloads triggered by the watcher show the loading text of the
            // culture active at opening.
            string loadingText = _resManager.GetString("Loading");
            _configWatcher.Changed += new FileSystemEventHandler((sender, e) => ConfigFileChanged(sender, e.ChangeType, loadingText));
            _configWatcher.EnableRaisingEvents = true;

            //chage included file name for reference            
            this.Text += string.Format(": {0}", Path.GetFileName(filePath).ToUpper());
            // create and run file stream reader
            Show(parent);
            // Called after Show so the loading label can be painted on the visible form.
            ValidateXML(_resManager.GetString("Loading"));
            // Loading runs with Text_Changed detached; the flags are cleared again so a fresh load
            // counts as unchanged.
            _isChanged = false;
            _isStartSearch = false;
            _foundWords = null;
        }

        /// <summary>
        /// Runs on a watcher thread. The work is marshalled to the UI thread with Invoke, and
        /// nothing happens when no invoke is required.
        /// </summary>
        private void ConfigFileChanged(object sender, WatcherChangeTypes changeType, string loadingText)
        {
            if (_configWatcher == null)
                return;

            FileSystemWatcher watcher = sender as FileSystemWatcher;
            if (watcher == null)
            {
                _controller.ShowMessage(
                    _resManager.GetString("FileIsntReadAgain"),
                    _resManager.GetString("ExceptionTitle"));
                return;
            }

            // Raising is paused while the question is open. A single save can raise several
            // Changed events, and they would otherwise stack up prompts.
            _configWatcher.EnableRaisingEvents = false;

            if (this.IsDisposed == false && this.InvokeRequired)
            {
                this.Invoke((Action)(() =>
                {
                    if (changeType.Equals(WatcherChangeTypes.Changed))
                    {
                        if (MessageBox.Show(this, _resManager.GetString("SourceFileChanged"), _resManager.GetString("SourceFileChangedTitle"),
                            MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            // get filestream file     
                            try
                            {
                                // Filter holds the exact file name here, so Path plus Filter
                                // rebuilds the watched path.
                                // The stream of the earlier load is closed once the new one is open.
                                Stream reopened = new FileStream(Path.Combine(watcher.Path, watcher.Filter),
                                        FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                                CloseAndNullStream();
                                _stream = reopened;
                            }
                            catch (Exception e)
                            {
                                _controller.ShowMessage(e.ToString(), _resManager.GetString("ExceptionTitle"));
                                return;
                            }

                            if (_stream == null)
                            {
                                _controller.ShowMessage(
                                    string.Format(_resManager.GetString("FileIsntRead"), Path.Combine(watcher.Path, watcher.Filter)),
                                    _resManager.GetString("ExceptionTitle"));
                                return;
                            }
                            ValidateXML(loadingText);
                        }
                    }
                }));
            }
            _configWatcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Everything runs synchronously on the UI thread. The Refresh calls force the label swap
        /// to paint before and after the blocking work.
        /// </summary>
        private void ValidateXML(string action)
        {
            rtb_xml.Visible = false;
            lbl_Loaded.Text = action;
            lbl_Loaded.Visible = true;
            this.Refresh();
            // load text for rich textbox (and prepere coloring)
            EnableTextChangeRTB = false;
            rtb_xml.Text = "";
            ParseStream();
            // Otherwise undo could return to the empty box.
            rtb_xml.ClearUndo();
            rtb_xml.SelectionStart = 0;
            EnableTextChangeRTB = true;
            // Keeps the label visible for at least half a second and blocks input meanwhile.
            Thread.Sleep(500);
            lbl_Loaded.Visible = false;
            rtb_xml.Visible = true;
            this.Refresh(); 
        }

        /// <summary>
        /// Rebuilds the editor text from the parsed nodes instead of copying the file. Node types
        /// not listed below are dropped, and text nodes are trimmed.
        /// </summary>
        private void ParseStream()
        {
            int level = 0;
            // True right after an end tag, which already wrote its own line break, so the next tag
            // does not add another.
            bool needToEnterOnEndElement = false;

            if (_stream == null || _stream.Length == 0) return;

            // get the entire file xml
            XmlTextReader reader = new XmlTextReader(_stream);
            // No external DTDs or entities are fetched while reading.
            reader.XmlResolver = null;
            try
            {
                // parsing
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element: // The node is an element.
                            // Example: <a><b/></a> becomes "\n<a>\n" + _tab + "<b/>\n</a>\n". The
                            // end tag indents at level-1 because level is decremented only after
                            // writing it.
                            if (needToEnterOnEndElement == false)
                            {
                                rtb_xml.AppendText("\n");
                            }
                            needToEnterOnEndElement = false;
                            for (int i = 1; i <= level; i++)
                            {
                                rtb_xml.AppendText(_tab);
                            }
                            rtb_xml.SelectionColor = Color.Blue;
                            rtb_xml.AppendText("<");
                            rtb_xml.SelectionColor = Color.Brown;
                            rtb_xml.AppendText(reader.Name);
                            if (reader.HasAttributes)
                            {
                                for (int i = 0; i < reader.AttributeCount; i++)
                                {
                                    rtb_xml.AppendText(" ");
                                    reader.MoveToAttribute(i);
                                    rtb_xml.SelectionColor = Color.Brown;
                                    rtb_xml.AppendText(reader.Name);
                                    rtb_xml.SelectionColor = Color.Blue;
                                    rtb_xml.AppendText("=\"");
                                    rtb_xml.SelectionColor = Color.Black;
                                    // Value is already unescaped by the reader; &, " and < are
                                    // escaped back here.
                                    rtb_xml.AppendText(reader.Value.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;"));
                                    rtb_xml.SelectionColor = Color.Blue;
                                    rtb_xml.AppendText("\"");
                                }
                                reader.MoveToElement();
                            }
                            rtb_xml.SelectionColor = Color.Blue;
                            // Only an open element raises the level; a self-closing one leaves it
                            // unchanged.
                            if (reader.IsEmptyElement == false)
                            {
                                rtb_xml.AppendText(">");
                                level++;
                            }
                            else
                            {
                                rtb_xml.AppendText("/>");
                            }

                            break;
                        case XmlNodeType.Text: // The node is a text node.
                            string text = reader.Value.Trim().Replace("&", "&amp;").Replace("<", "&lt;");
                            rtb_xml.AppendText("\n");
                            for (int i = 1; i <= level; i++)
                            {
                                rtb_xml.AppendText(_tab);
                            }
                            rtb_xml.SelectionColor = Color.Black;
                            rtb_xml.AppendText(text);
                            break;
                        case XmlNodeType.EndElement: // An end element tag.
                            // reduce level
                            if (needToEnterOnEndElement == false)
                            {
                                rtb_xml.AppendText("\n");
                            }
                            for (int i = 2; i <= level; i++)
                            {
                                rtb_xml.AppendText(_tab);
                            }
                            rtb_xml.SelectionColor = Color.Blue;
                            rtb_xml.AppendText("</");
                            rtb_xml.SelectionColor = Color.Brown;
                            rtb_xml.AppendText(reader.Name);
                            rtb_xml.SelectionColor = Color.Blue;
                            rtb_xml.AppendText(">");
                            rtb_xml.AppendText("\n");
                            level--;
                            needToEnterOnEndElement = true;
                            break;
                        case XmlNodeType.XmlDeclaration:
                            rtb_xml.SelectionColor = Color.Blue;
                            rtb_xml.AppendText("<?");
                            rtb_xml.AppendText(reader.Name);
                            // For the declaration Value holds the whole pseudo-attribute text,
                            // such as version and encoding.
                            rtb_xml.AppendText(string.Format(" {0}", reader.Value));
                            rtb_xml.AppendText("?>");
                            break;
                        case XmlNodeType.Comment:
                            rtb_xml.AppendText("\n");
                            string comment = "";
                            for (int i = 1; i <= level; i++)
                            {
                                rtb_xml.AppendText(_tab);
                                comment += _tab;
                            }
                            rtb_xml.SelectionColor = Color.Blue;
                            rtb_xml.AppendText("<!--");
                            rtb_xml.SelectionColor = Color.Silver;
                            // Each line break in a comment is replaced by the indentation string,
                            // so a multi-line comment is shown on one line.
                            rtb_xml.AppendText(reader.Value.Replace("\n", comment));
                            rtb_xml.SelectionColor = Color.Blue;
                            rtb_xml.AppendText("-->");
                            break;
                        default:
                            break;
                    }
                }
                // activate save button
                btn_save.Enabled = true;
            }
            catch (Exception e)
            {
                _controller.ShowMessage(e.ToString(), _resManager.GetString("ExceptionTitle"));
                // reset stream
                _stream.Position = 0;
                // load text for rich textbox
                rtb_xml.LoadFile(_stream, RichTextBoxStreamType.PlainText);
                // deactivate save button (if was loaded not xml file)
                btn_save.Enabled = false;
            }
        }

        /// <summary>
        /// Only the first call of a search fills the find box from the selection. Later calls just
        /// re-highlight the box text.
        /// </summary>
        private void PrepareToFind()
        {
            // reset marking if at least one mark exists
            ResetFoundWords();
            EnableTextChangeRTB = false;
            // if finding is not started, need to prepare text for search
            if (!_isStartSearch)
            {
                // if text selection is 0 need to check characters around pressed iteration:
                //the borders of a word are spaces, commas, slashes, equals to and so on;
                //make the remaining characters a word to be searched
                if (rtb_xml.SelectionLength == 0)
                    FindWordByCursorPosition();
                // Detached while the box is filled, because Find_TextChanged calls PrepareToFind
                // again.
                tb_find.TextChanged -= new EventHandler(Find_TextChanged);
                tb_find.Text = rtb_xml.SelectedText;
                tb_find.TextChanged += new EventHandler(Find_TextChanged);

                // need to show panel
                pnl_find.Visible = true;
                tb_find.Focus();

                // this block need to stick panel to right edge below vertical scrollbar (if it is)
                if (VerticalScrollBarVisible(rtb_xml))
                    pnl_find.Location = new Point(rtb_xml.Size.Width - pnl_find.Width - 1, pnl_find.Location.Y);
                else
                    pnl_find.Location = new Point(rtb_xml.Size.Width - pnl_find.Width + SystemInformation.VerticalScrollBarWidth, pnl_find.Location.Y);
            }
            // find and highlighting all entries for rtb (that are found in panel)
            FindAndMark(tb_find.Text);

            EnableTextChangeRTB = true;
        }

        /// <summary>
        /// Selecting everything to clear the highlight moves the caret, so the caret and selection
        /// are restored afterwards.
        /// </summary>
        private void ResetFoundWords()
        {
            if (_foundWords == null)
                return;
            EnableTextChangeRTB = false;
            // undone background (highlighting) color for all rtb    
            //note that the selected area should be reset
            int selStart = rtb_xml.SelectionStart;
            int selLength = rtb_xml.SelectionLength;
            rtb_xml.Select(0, rtb_xml.Text.Length);
            rtb_xml.SelectionBackColor = Color.White;
            rtb_xml.SelectionStart = selStart;
            rtb_xml.SelectionLength = selLength;
            EnableTextChangeRTB = true;
        }

        /// <summary>
        /// backward steps to the previous match, otherwise to the next. It wraps to the first or
        /// last match when none is left in that direction.
        /// </summary>
        private void Find(bool backward = false)
        {
            // is there something to search
            if (_foundWords == null)
                return;
            // if searching was started
            if (!_isStartSearch)
                return;
            // select next or previous for current selection point in rtb
            // automatic switch to first or last word if not more left in chosen direction
            int currentPos = !backward ?
                rtb_xml.SelectionStart + tb_find.Text.Trim().Length :
                rtb_xml.SelectionStart;
            bool found = false;
            IEnumerable<Match> matches = backward ?
                _foundWords.Cast<Match>().Reverse() :
                _foundWords.Cast<Match>();
            // is there something to search
            if (matches == null)
                return;
            foreach (Match match in matches)
            {
                // the first match before (backward) or after (forward) the current position
                if ((backward && match.Index < currentPos) || (!backward && match.Index >= currentPos))
                {
                    found = true;
                    rtb_xml.Select(match.Index, tb_find.Text.Trim().Length);
                    break;
                }
            }
            // if next/previus (backward) word after/before current selection 
            // (edges - first word and last word) was not founded
            if (!found)
            {
                // go to first (forward) / last (backward) 
                foreach (Match match in matches)
                {
                    rtb_xml.Select(match.Index, tb_find.Text.Trim().Length);
                    break;
                }
            }
        }

        /// <summary>
        /// The search is case-insensitive because both sides are lowercased. Regex.Escape makes the
        /// word match literally.
        /// </summary>
        private void FindAndMark(string word)
        {
            if (string.IsNullOrWhiteSpace(word))
                return;
            // save selection
            int selStart = rtb_xml.SelectionStart;
            int selLength = rtb_xml.SelectionLength;
            // get rid of characters that are allowed in regular expressions 
            word = Regex.Escape(word.ToLower());
            _foundWords = Regex.Matches(rtb_xml.Text.ToLower(), word.ToLower());
            // Each match is selected in turn to paint it, and the original selection is restored
            // afterwards.
            foreach (Match match in _foundWords)
            {
                rtb_xml.Select(match.Index, match.Length);
                rtb_xml.SelectionBackColor = Color.Orange;
            }
            rtb_xml.SelectionStart = selStart;
            rtb_xml.SelectionLength = selLength;
        }

        /// <summary>
        /// Selects the word under or just before the caret. Example: "&lt;add key=x&gt;" with caret
        /// 6 finds right border 8 ('='), prefix "&lt;add key", left 5, word "key".
        /// </summary>
        private void FindWordByCursorPosition()
        {
            // replace \n and \t to spaces searching simplify
            string rtbText = rtb_xml.Text.Replace("\n", " ").Replace("\t", " ");
            char[] separators = ",.;:-_/\\<>=\" ".ToCharArray();
            // take cursor selection
            int currentPosition = rtb_xml.SelectionStart;
            // try to find the first separator symbol from current cursor position (from begining to end)
            int right = rtbText.IndexOfAny(separators, currentPosition);
            int left = 0;
            string word = string.Empty;
            // if separator symbol not found from current position, need to go to end of text
            if (right == -1)
            {
                word = rtbText;
            }
            // else we have ead right symbol space (separator) position, need to get string to right from cursor
            else
            {
                word = rtbText.Substring(0, right);
            }
            // there is no separator -> this is all word
            if (word.LastIndexOfAny(separators) == -1)
            {
            }
            // else found fiest symbol-separator (word - only the part of text after last sepaarot
            // no need to find next separator to right of current cursor position
            // we have word to left from tail
            else
            {
                left = 1 + word.LastIndexOfAny(separators);
                word = word.Substring(1 + word.LastIndexOfAny(separators));
            }

            rtb_xml.SelectionStart = left;
            rtb_xml.SelectionLength = word.Length;
        }

        /// <summary>
        /// Validation first reparses the editor text, which Save then writes. btn_save.Enabled
        /// afterwards tells whether the parse succeeded. On failure the form stays open.
        /// </summary>
        private void Save_Click(object sender, EventArgs e)
        {
            if (_isChanged && _stream != null && _stream.CanWrite)
            {
                // The string is passed as sender so ValidateXML shows "Saving" as the label.
                btn_validate_Click(_resManager.GetString("Saving"), null);
                if (btn_save.Enabled)
                {
                    // save chages to file                
                    _configWatcher.EnableRaisingEvents = false;
                    // Truncating first keeps a shorter text from leaving the old file's tail.
                    _stream.SetLength(0);
                    rtb_xml.SaveFile(_stream, RichTextBoxStreamType.PlainText);
                    _stream.Flush();
                }
            }

            if (btn_save.Enabled)
            {
                CloseAndNullStream();
                this.Hide();
            }
        }

        /// <summary>
        /// Passes a null event, so the close can only be confirmed, never cancelled.
        /// </summary>
        private void Close_EditForm(object sender, EventArgs e)
        {
            Edit_FormClosing(null, null);
        }

        /// <summary>
        /// Structural characters are typed in blue and everything else in black. Ctrl+C (3) and
        /// Escape leave the current color unchanged.
        /// </summary>
        private void Key_Press(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                //https://stackoverflow.com/questions/18894107/how-to-know-which-is-the-special-character-that-have-been-entered-in-keypress-ev
                case (char)34: // "
                case (char)47: // /
                case (char)60: // <
                case (char)61: // =
                case (char)62: // >
                    rtb_xml.SelectionColor = Color.Blue;
                    break;
                // if symbol is control with code < 32 or control-v (22) - do not change color (if use color for text that is in buffer - need to cahnge color after paste)
                //https://ru.wikipedia.org/wiki/ASCII
                case (char)3: // \u0003 - aproved in VS2019 - for simplisity
                case (char)27: // \u001B - escape
                    break;
                default:
                    rtb_xml.SelectionColor = Color.Black;
                    break;
            }
        }

        /// <summary>
        /// Shared by the form, the editor, the buttons and the find box, so sender varies.
        /// </summary>
        private void Key_Down(object sender, KeyEventArgs e)
        {
            // if escape is pressed - return
            if (e.KeyCode == Keys.Escape)
            {
                btn_close.Focus();
                btn_close.PerformClick();
                return;
            }

            // for edit control enabled paste without changing of colors
            // if text was marking as a keyword or a error symvol for XML standards and than paste occurs 
            // paste area would be colored as previous text until changing state event would be resored to black
            if (e.Control && e.KeyCode == Keys.V)
            {
                // Pasting in the "Text" format drops clipboard formatting, so the pasted text
                // takes the black color set just before.
                if (sender is RichTextBox rtb)
                {
                    rtb_xml.SelectionColor = Color.Black;
                    rtb.Paste(DataFormats.GetFormat("Text"));
                    // marking event as handled, stop futher processing
                    e.Handled = true;
                    return;
                }
            }

            // find starting
            if ((e.Control && e.KeyCode == Keys.F)
                || (e.Shift && e.KeyCode == Keys.F3)
                || (e.KeyCode == Keys.F3))
            {
                // if panel already showed
                if (pnl_find.Visible && !rtb_xml.Focused && string.IsNullOrWhiteSpace(tb_find.Text))
                    return;
                if (pnl_find.Visible && rtb_xml.Focused && string.IsNullOrWhiteSpace(tb_find.Text))
                    _isStartSearch = false;
                // if start searching
                if (!_isStartSearch)
                    PrepareToFind();
                // case if starting searching does not depend from text box then use text box as searching word
                // and not call find and find backward for that event (SHIFT+F3)
                else if ((sender is RichTextBox) && rtb_xml.SelectionLength > 0)
                    tb_find.Text = rtb_xml.SelectedText;
                // start search if is enabled
                Find(e.Shift && e.KeyCode == Keys.F3);
                // Keeps the shortcut key from reaching the control as typed input.
                e.SuppressKeyPress = true;
                _isStartSearch = true;
            }
            // save instead close !!! must not be called, chanege on cancel button focus for close
            if (e.Control && e.KeyCode == Keys.S && _isChanged)
                Save_Click(null, null);
        }

        private void Mouse_Leave(object sender, EventArgs e)
        {
            ((BorderLessButton)sender).BackColor = _defaultBtnColor;
        }

        private void Mouse_Enter(object sender, EventArgs e)
        {
            ((BorderLessButton)sender).BackColor = SystemColors.ControlDark;
        }

        /// <summary>
        /// Every edit of the find box re-highlights and jumps to the next hit.
        /// </summary>
        private void Find_TextChanged(object sender, EventArgs e)
        {
            PrepareToFind();
            Find(false);
        }

        private void Close_FindForm(object sender, EventArgs e)
        {
            // reset finding marked words
            ResetFoundWords();
            // prepere form to enabling find when find now is closed (opening panel reset selection)
            tb_find.TextChanged -= new EventHandler(Find_TextChanged);
            tb_find.Text = "";
            pnl_find.Visible = false;
            _isStartSearch = false;
            _foundWords = null;
        }

        private void Edit_FormClosing(object sender, FormClosingEventArgs e)
        {
            // if form is not visible -> was not founded data/keys in settings and this form shold not showed -> nothing hide and disconnect
            if (!Visible)
                return;
            if (_isChanged == false || (_isChanged && MessageBox.Show(_resManager.GetString("DiscardChanges"), _resManager.GetString("DiscardChangesTitle"), MessageBoxButtons.YesNo) == DialogResult.Yes))
            {
                // A null watcher makes later ConfigFileChanged calls return at once.
                _configWatcher.Dispose();
                _configWatcher = null;
                CloseAndNullStream();
                Close_FindForm(null, null);
                this.Hide();
            }
            else if (e != null) // set cancel atribute to true (y default this attribute is false)
                e.Cancel = true;
        }

        /// <summary>
        /// The null guard makes repeated calls harmless.
        /// </summary>
        private void CloseAndNullStream()
        {
            if (_stream == null)
                return;
            _stream.Close();
            _stream = null;
        }

        private void Text_Changed(object sender, EventArgs e)
        {
            _isChanged = true;
        }

        private void Find_Click(object sender, EventArgs e)
        {
            if (pnl_find.Visible == true && string.IsNullOrWhiteSpace(tb_find.Text))
                return;
            Find(false);
            // set focus in rtb_xml to enable shortcuts
            rtb_xml.Focus();
        }

        private void Preview_KeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // if escape is pressed - return
            if (e.KeyCode == Keys.Escape)
            {
                Close_FindForm(sender, null);
            }
        }

        private void Cursor_Changed(object sender, EventArgs e)
        {
            int row = rtb_xml.GetLineFromCharIndex(rtb_xml.SelectionStart); // Get the row
            int col = rtb_xml.SelectionStart - rtb_xml.GetFirstCharIndexFromLine(row); // Get the col
            lbl_position.Text = string.Format(_resManager.GetString("RtbPosition", _culture), row, col, rtb_xml.SelectionStart);
        }

        /// <summary>
        /// Also called from Save_Click with a string sender, which becomes the label text. _stream
        /// and _configWatcher must be set. The file itself is left alone; only Save writes it.
        /// </summary>
        private void btn_validate_Click(object sender, EventArgs e)
        {
            _configWatcher.EnableRaisingEvents = false;
            // write all cofig from rtb to a memory stream, which is parsed in place of the file
            MemoryStream memoryStream = new MemoryStream();
            StreamWriter writer = new StreamWriter(memoryStream);
            writer.Write(rtb_xml.Text.Trim());
            writer.Flush();
            Stream file = _stream;
            _stream = memoryStream;
            // ParseStream reads from the current position, so it has to be rewound first.
            _stream.Position = 0;

            ValidateXML((sender is String) ? sender.ToString() : _resManager.GetString("Validating"));
            _stream = file;
            writer.Close();
            memoryStream.Close();
            _configWatcher.EnableRaisingEvents = true;
        }

        //https://stackoverflow.com/questions/1759088/how-can-i-determine-if-a-richtextbox-has-vertical-or-horizontal-scroll-bars
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int index);
        /// <summary>
        /// Reads the window style bits of the control. Asking for Handle creates the window if it
        /// does not exist yet.
        /// </summary>
        public static bool VerticalScrollBarVisible(Control ctl)
        {
            int WS_VSCROLL = 0x200000;
            int GWL_STYLE = -16;
            int style = GetWindowLong(ctl.Handle, GWL_STYLE);
            return (style & WS_VSCROLL) != 0;
        }
    }
}
