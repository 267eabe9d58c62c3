/*
 * Runs a modal settings dialog for a list of config-file records (ID, keyword, button name,
 * hotkey), a folder path, two minimize options, the UI language and a file name with extension.
 * ShowOptionsWin loads a SettingsObject into the controls and shows the dialog; the list box holds
 * copies of the records, and detail-box edits reach a record only through Save. OK builds a new
 * SettingsObject from the controls and passes it to the controller to save and reload, but only
 * when _isChanged is set, which many handlers set. Cancel and other closes ask before discarding
 * changes and restore the language that was selected when the dialog opened.
 */
using ChangeConfig.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ChangeConfig
{
    public partial class SettingsWin : Form, ILocalized
    {
        private int _selectedIndex = 0;
        private CultureInfo _culture;

        public CultureInfo Culture
        {
            get { return _culture; }
            set
            {
                // The reference comparison skips the recursive resource pass when the same
                // CultureInfo instance is assigned again; resources are applied before the field
                // is updated.
                if (!ReferenceEquals(_culture, value))
                {
                    ApplyResources(this, "$this", value);
                    _culture = value;
                }
            }
        }

        /// <summary>
        /// Applies the localized resources of the named control and then recurses into every child
        /// by its Name, so nested controls such as those inside the group boxes are reached too.
        /// </summary>
        private void ApplyResources(
            Control parent, string name, CultureInfo culture)
        {
            if (parent == null || string.IsNullOrWhiteSpace(name) || culture == null)
                return;
            _resManager.ApplyResources(parent, name, culture);
            foreach (Control child in parent.Controls)
            {
                // The whole-file-name label holds text built by RewriteFileName, and reapplying
                // resources would overwrite it with the resource text.
                if (child.Name.Equals("lbl_wholeFileName"))
                {
                    continue;
                }
                ApplyResources(child, child.Name, culture);
            }
        }

        private ComponentResourceManager _resManager;
        private Controller _controller = null;
        /// <summary>
        /// Guid of the record shown in the detail boxes; Guid.Empty means none is selected, and
        /// Save_Click then adds a new record instead of updating one.
        /// </summary>
        private Guid _selectedGuid = Guid.Empty;
        private bool _isChanged = false;
        private bool _isClosedByOK = false;
        private bool _isClosedByCancel = false;
        /// <summary>
        /// Language index selected when the dialog was shown, restored when the dialog is closed
        /// without OK.
        /// </summary>
        private int _oldLanguageIndex = -1;
        /// <summary>
        /// Cleared while code fills the detail boxes, so DetailConfigFileChanged does not treat
        /// that filling as a user edit.
        /// </summary>
        private bool _canRiseTextBoxEvent = true;
        /// <summary>
        /// Hotkey capture state: _isKeyUp is true after any key release, and _isHotkeyComplete is
        /// true once a letter key has completed the shortcut.
        /// </summary>
        private bool _isKeyUp = false;
        private bool _isHotkeyComplete = false;

        public SettingsWin()
        {
            // The resource manager is created before InitializeComponent because selecting a
            // language below runs handlers that may read resources.
            _resManager = new ComponentResourceManager(GetType());
            _culture = CultureInfo.CurrentUICulture;
            InitializeComponent();

            // The item order defines LanguageIndex: index 0 is the culture whose English name is
            // Slovak, index 1 the English one.
            cb_Language.Items.Add(CultureInfo
                .GetCultures(CultureTypes.AllCultures)
                    .FirstOrDefault(r => r.EnglishName == "Slovak"));
            cb_Language.Items
                .Add(CultureInfo.GetCultures(CultureTypes.AllCultures)
                    .FirstOrDefault(r => r.EnglishName == "English"));
            cb_Language.DisplayMember = "DisplayName";
            // Selecting index 0 raises cb_Language_SelectedIndexChanged while _controller is still
            // null, so no culture is pushed to the controller here.
            if (cb_Language.Items.Count > 0)
                cb_Language.SelectedIndex = 0;
        }

        internal void SetController(Controller controller)
        {
            _controller = controller;
        }

        internal void ShowOptionsWin(View parent, SettingsObject settingsObject)
        {
            // Each record is copied into a new ConfigFile, so edits in the dialog change the
            // copies and not the objects in settingsObject.ConfigFileList.
            ltb_configfiles.Items.Clear();
            foreach (ConfigFile r in settingsObject.ConfigFileList)
            {
                var configFile = new ConfigFile();
                configFile.ID = r.ID;
                configFile.KeyWord = r.KeyWord;
                configFile.ButtonName = r.ButtonName;
                configFile.HotKey = r.HotKey;
                ltb_configfiles.Items.Add(configFile);
            }
            ltb_configfiles.DisplayMember = "Name";
            ltb_configfiles.ValueMember = "ID";
            if (ltb_configfiles.Items.Count > 0)
            {
                // Selecting the first record raises Ltb_Select, which fills the detail boxes and
                // sets _selectedGuid.
                ltb_configfiles.SetSelected(0, true);
            }

            chb_minimized.Checked = settingsObject.Minimized;
            chb_startMinimized.Checked = settingsObject.StartMinimized;
            // Guards the stored index against the number of languages: with two items, index 1
            // passes and index 2 leaves the current selection unchanged.
            if (cb_Language.Items.Count >= (settingsObject.LanguageIndex + 1))
                cb_Language.SelectedIndex = settingsObject.LanguageIndex;
            _oldLanguageIndex = cb_Language.SelectedIndex;
            txt_path.Text = settingsObject.Path;
            if (!settingsObject.IsValidPath)
            {
                lbl_error.Visible = true;
            }
            lbl_wholeFileName.Text = "";
            tb_fileName.Text = settingsObject.FileName;
            tb_fileExtension.Text = settingsObject.FileExtension;
            // Called directly because setting a text box to the text it already holds raises no
            // TextChanged, which would leave the label empty.
            RewriteFileName(null, null);
            // Reset after all controls are filled, since their change handlers set _isChanged
            // while the values are loaded.
            _isChanged = false;
            _isClosedByOK = false;
            // Blocks until the dialog is hidden or closed; OK and Cancel end it through Hide.
            ShowDialog(parent);
        }

        internal void SetLanguage(int index)
        {
            if (cb_Language != null && cb_Language.Items.Count >= (index + 1))
            {
                cb_Language.SelectedIndex = index;
                // Invoked explicitly so the culture reaches the controller even when the index was
                // already selected and no SelectedIndexChanged event fired.
                cb_Language_SelectedIndexChanged(null, null);
            }
        }

        private void ClearDetailConfigFile()
        {
            txt_id.Text = "";
            txt_keyWord.Text = "";
            txt_buttName.Text = "";
            txt_hotKey.Text = "";
        }

        /// <summary>
        /// Clearing and restoring DisplayMember makes the list box re-read each item's display text
        /// after a record's properties change in place.
        /// </summary>
        private void ForceRefreshListBox()
        {
            string tmp = ltb_configfiles.DisplayMember;
            ltb_configfiles.DisplayMember = "";
            ltb_configfiles.DisplayMember = tmp;
        }

        /// <summary>
        /// Returns true when the close should be stopped: there are unsaved changes, OK was not
        /// pressed, and the user did not answer Yes to the discard question.
        /// </summary>
        private bool ClosedForm()
        {
            if (
                    _isChanged
                    && !_isClosedByOK
                    && MessageBox.Show(
                        _resManager.GetString("ClosedFormQuestion"),
                        _resManager.GetString("ClosedFormQuestionTitle"),
                        MessageBoxButtons.YesNo)
                    != DialogResult.Yes
                )
                return true;
            return false;
        }

        /// <summary>
        /// When the language changes, a selected record still marked IsNew gets its placeholder ID,
        /// button name and keyword re-read from the resources, so an untouched new record follows
        /// the language.
        /// </summary>
        private void ChangeDetailConfig()
        {
            var configFile = ltb_configfiles.SelectedItem as ConfigFile;
            if (configFile != null && configFile.IsNew)
            {
                configFile.ID = _resManager.GetString("NewRecord");
                configFile.ButtonName = _resManager.GetString("NewRecord");
                configFile.KeyWord = _resManager.GetString("NewRecordKeyWord");
                // Event suppression keeps DetailConfigFileChanged from clearing IsNew while
                // Ltb_Select copies the new texts into the detail boxes.
                _canRiseTextBoxEvent = false;
                Ltb_Select(ltb_configfiles, null);
                _canRiseTextBoxEvent = true;
                ForceRefreshListBox();
            }
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            // Set first so that FormClosing, if it runs, neither prompts nor restores the old
            // language.
            _isClosedByOK = true;
            if (_isChanged)
            {
                // The records are copied again so the saved settings do not share objects with the
                // list box.
                List<ConfigFile> configFilesList = new List<ConfigFile>();
                foreach (ConfigFile r in ltb_configfiles.Items)
                {
                    var item = new ConfigFile();
                    item.ID = r.ID;
                    item.KeyWord = r.KeyWord;
                    item.ButtonName = r.ButtonName;
                    item.HotKey = r.HotKey;
                    configFilesList.Add(item);
                }
                var settingsObject = new SettingsObject();
                settingsObject.ConfigFileList = configFilesList;
                settingsObject.Path = txt_path.Text.Trim();
                settingsObject.Minimized = chb_minimized.Checked;
                settingsObject.StartMinimized = chb_startMinimized.Checked;
                settingsObject.LanguageIndex = cb_Language.SelectedIndex;
                settingsObject.FileName = tb_fileName.Text;
                settingsObject.FileExtension = tb_fileExtension.Text;
                // The controller steps run in this order: clear messages, save, reload with false,
                // then show messages that were collected along the way.
                _controller.ClearMessages();
                _controller.SaveSettings(settingsObject);
                _controller.ReloadSettings(false);
                _controller.ShowMessages();
            }
            this.Hide();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            // Cleared first so that, if the user declines to discard, a later close still goes
            // through the prompt in FormClosing.
            _isClosedByCancel = false;
            if (ClosedForm()) return;
            if (cb_Language.Items.Count >= _oldLanguageIndex)
                cb_Language.SelectedIndex = _oldLanguageIndex;
            // Set so FormClosing accepts this close without asking a second time.
            _isClosedByCancel = true;
            this.Hide();
        }

        private void New_Click(object sender, EventArgs e)
        {
            var configFile = new ConfigFile();
            configFile.ID = _resManager.GetString("NewRecord");
            configFile.ButtonName = _resManager.GetString("NewRecord");
            configFile.KeyWord = _resManager.GetString("NewRecordKeyWord");
            configFile.IsNew = true;
            // A new record is refused while any record has the placeholder ID or keyword, so at
            // most one unedited placeholder record exists at a time.
            foreach (ConfigFile r in ltb_configfiles.Items)
            {
                if (
                        r.ID == configFile.ID
                        || configFile.KeyWord == r.KeyWord
                    )
                {
                    _controller.ShowMessage(
                        _resManager.GetString("CannotAddNewRecord"),
                        _resManager.GetString("CannotAddNewRecordTitle"));
                    return;
                }
            }
            _isChanged = true;
            ltb_configfiles.Items.Add(configFile);
            // Selecting the record raises Ltb_Select, which writes to the detail boxes;
            // suppression keeps IsNew set so a later language change can still relocalize it.
            _canRiseTextBoxEvent = false;
            ltb_configfiles.SelectedIndex = ltb_configfiles.Items.IndexOf(configFile);
            _canRiseTextBoxEvent = true;
            txt_id.Focus();
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            if (ltb_configfiles.SelectedItem != null)
            {
                // The confirmation text is formatted with the selected record's ID as {0} and
                // keyword as {1}.
                if (MessageBox.Show(
                        string.Format(
                            _resManager.GetString("ConfirmDeletion"),
                            ((ConfigFile)ltb_configfiles.SelectedItem).ID,
                            ((ConfigFile)ltb_configfiles.SelectedItem).KeyWord),
                        _resManager.GetString("ConfirmDeletionTitle"),
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    bool isDeleted = false;
                    // Records are matched by Guid rather than by position, so the record removed
                    // is the one whose Guid equals the selected item's.
                    for (int i = 0; i < ltb_configfiles.Items.Count; i++)
                    {
                        if (
                                ltb_configfiles.SelectedItem != null
                                && ((ConfigFile)ltb_configfiles.Items[i]).Guid
                                    == ((ConfigFile)ltb_configfiles.SelectedItem).Guid
                            )
                        {
                            ltb_configfiles.Items.Remove(ltb_configfiles.Items[i]);
                            isDeleted = true;
                        }
                    }
                    if (isDeleted)
                    {
                        _isChanged = true;
                        // Selecting index 0 refills the detail boxes through Ltb_Select; with an
                        // empty list the boxes are cleared and _selectedGuid reset, so the next
                        // Save adds a record.
                        if (ltb_configfiles.Items.Count > 0)
                        {
                            ltb_configfiles.SelectedIndex = 0;
                        }
                        else
                        {
                            ClearDetailConfigFile();
                            _selectedGuid = Guid.Empty;
                        }
                    }
                }
            }
            else
            {
                _controller.ShowMessage(
                        _resManager.GetString("DeletionSelect"),
                        _resManager.GetString("ErrorTitle"));
            }
        }

        /// <summary>
        /// The sender must be the ListBox itself; ChangeDetailConfig also calls this directly with
        /// the list box as sender.
        /// </summary>
        private void Ltb_Select(object sender, EventArgs e)
        {
            var listBox = sender as ListBox;
            if (listBox == null) return;
            if (listBox.SelectedItem != null)
            {
                var configFile = listBox.SelectedItem as ConfigFile;
                if (configFile == null)
                    return;
                txt_id.Text = configFile.ID;
                txt_keyWord.Text = configFile.KeyWord;
                txt_buttName.Text = configFile.ButtonName;
                txt_hotKey.Text = configFile.HotKey;
                _selectedIndex = listBox.SelectedIndex;
                // Save_Click uses this Guid to tell the edited record apart from the others when
                // checking for duplicates.
                _selectedGuid = configFile.Guid;
            }
        }

        private void Save_Click(object sender, EventArgs e)
        {
            // Validation runs in order: an empty ID or keyword, then one of the fixed strings
            // listed below, then a clash with another record; the first failure shows a message
            // and stops.
            if (
                    string.IsNullOrWhiteSpace(txt_id.Text.Trim())
                    || string.IsNullOrWhiteSpace(txt_keyWord.Text.Trim())
                )
            {
                _controller.ShowMessage(
                        _resManager.GetString("SaveEmptyError"),
                        _resManager.GetString("ErrorTitle"));
            }
            else if (
                    txt_id.Text.Trim() == "Nový záznam"
                    || txt_keyWord.Text.Trim() == "#novy zaznam#"
                    || txt_id.Text.Trim() == "New record"
                    || txt_keyWord.Text.Trim() == "#new record#"
                )
            {
                _controller.ShowMessage(
                        string.Format(_resManager.GetString("SaveNewError"),
                            txt_id.Text.Trim(),txt_keyWord.Text.Trim()),
                        _resManager.GetString("ErrorTitle"));
            }
            else
            {
                for (int i = 0; i < ltb_configfiles.Items.Count; i++)
                {
                    var item = ltb_configfiles.Items[i] as ConfigFile;
                    if (item != null)
                    {
                        // The selected record is skipped by Guid; for example, with records A (ID
                        // x, selected) and B (ID y), typing y as A's ID matches B and is refused.
                        if (
                                (item.ID == txt_id.Text.Trim()
                                || item.KeyWord == txt_keyWord.Text.Trim())
                                && (item.Guid != _selectedGuid)
                            )
                        {
                            _controller.ShowMessage(
                                string.Format(_resManager.GetString("SaveExistsError")
                                    , txt_id.Text.Trim(),txt_keyWord.Text.Trim()),
                                _resManager.GetString("ErrorTitle"));
                            return;
                        }
                        // An empty hotkey is not checked, so any number of records may have no
                        // hotkey, but a non-empty one must be unique.
                        if (
                                !string.IsNullOrWhiteSpace(txt_hotKey.Text)
                                && item.HotKey == txt_hotKey.Text.Trim()
                                && (item.Guid != _selectedGuid)
                            )
                        {
                            _controller.ShowMessage(
                                _resManager.GetString("SaveHotkeyExists"),
                                _resManager.GetString("ErrorTitle"));
                            return;
                        }
                    }
                }
                // With a selected Guid the matching record is updated in place; without one a new
                // record is built from the detail boxes and added.
                if (_selectedGuid != Guid.Empty)
                {
                    for (int i = 0; i < ltb_configfiles.Items.Count; i++)
                    {
                        if (((ConfigFile)ltb_configfiles.Items[i]).Guid == _selectedGuid)
                        {
                            ((ConfigFile)ltb_configfiles.Items[i]).ID = txt_id.Text.Trim();
                            ((ConfigFile)ltb_configfiles.Items[i]).KeyWord = txt_keyWord.Text.Trim();
                            ((ConfigFile)ltb_configfiles.Items[i]).ButtonName = txt_buttName.Text.Trim();
                            ((ConfigFile)ltb_configfiles.Items[i]).HotKey = txt_hotKey.Text.Trim();
                            _isChanged = true;
                            ForceRefreshListBox();
                        }
                    }
                } else
                {
                    var configFile = new ConfigFile();
                    configFile.ID = txt_id.Text.Trim();
                    configFile.ButtonName = txt_buttName.Text.Trim();
                    configFile.KeyWord = txt_keyWord.Text.Trim();
                    configFile.HotKey = txt_hotKey.Text.Trim();
                    ltb_configfiles.Items.Add(configFile);
                    ForceRefreshListBox();
                    _isChanged = true;
                    // Selecting the added record raises Ltb_Select, which sets _selectedGuid to
                    // its Guid, so the next Save updates that record instead of adding another.
                    for (int i = 0; i < ltb_configfiles.Items.Count; i++)
                    {
                        if (((ConfigFile)ltb_configfiles.Items[i]).Guid == configFile.Guid)
                        {
                            ltb_configfiles.SelectedIndex = i;
                        }
                    }
                }
            }
        }

        private void ChooseFolder_Click(Object sender, EventArgs e)
        {
            // The old path is kept so that _isChanged is set here only when the chosen folder
            // differs from it.
            string path = txt_path.Text.Trim();
            FolderBrowserDialog choice = new FolderBrowserDialog();
            choice.Description = _resManager.GetString("ChooseFolder");
            if (choice.ShowDialog() == DialogResult.OK)
            {
                // Setting the text also raises Path_TextChanged, which checks the folder and
                // updates the error label.
                txt_path.Text = choice.SelectedPath;
                lbl_error.Visible = false;
                if (path != txt_path.Text.Trim())
                {
                    _isChanged = true;
                }
            }
            choice.Dispose();
        }

        /// <summary>
        /// Cancel has already prompted, so that path closes directly. Any other close prompts, and
        /// the language is restored when the dialog closes without OK.
        /// </summary>
        private void SettingsWin_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_isClosedByCancel)
                e.Cancel = false;
            else
            {
                bool close = ClosedForm();
                e.Cancel = close;
                // The selected language is restored only when the close goes ahead and did not
                // come from OK.
                if (!close && !_isClosedByOK && cb_Language.Items.Count >= _oldLanguageIndex)
                    cb_Language.SelectedIndex = _oldLanguageIndex;
            }
            // Reset so a later close starts from the default path again.
            _isClosedByCancel = false;
        }

        private void Minimized_CheckedChanged(object sender, EventArgs e)
        {
            // Start-minimized can be changed only while the minimized option is checked.
            chb_startMinimized.Enabled = chb_minimized.Checked;
            _isChanged = true;
        }

        private void Minimized_KeyDown(object sender, KeyEventArgs e)
        {
            // Space toggles a focused checkbox from the keyboard, so that key press also marks the
            // settings as changed.
            if (e.KeyCode == Keys.Space)
            {
                _isChanged = true;
            }
        }

        private void Path_TextChanged(object sender, EventArgs e)
        {
            var text = (TextBox)sender;
            // The error label shows whenever the trimmed text is not an existing directory,
            // including an empty path.
            if (!Directory.Exists(text.Text.Trim()))
            {
                lbl_error.Visible = true;
            }
            else
            {
                lbl_error.Visible = false;
            }
            _isChanged = true;
        }

        private void cb_Language_SelectedIndexChanged(object sender, EventArgs e)
        {
            var language = cb_Language.SelectedItem as CultureInfo;
            if (language != null && _controller != null)
                _controller.GlobalUICulture = language;
            ChangeDetailConfig();
            _isChanged = true;
        }

        /// <summary>
        /// Builds the shortcut text from the modifiers held plus a letter key. Holding Ctrl and
        /// then Shift shows "CTRL + SHIFT + ", and pressing K gives "CTRL + SHIFT + K"; modifiers
        /// always appear in the order CTRL, ALT, SHIFT, whatever order they were pressed in.
        /// </summary>
        private void txt_hotKey_KeyDown(object sender, KeyEventArgs e)
        {
            // A key down after any key release starts a new shortcut, clearing the text and the
            // completion flag.
            if (_isKeyUp)
            {
                txt_hotKey.Text = "";
                _isHotkeyComplete = false;
            }
            // Once a letter has completed the shortcut, further key downs are ignored until a key
            // is released.
            if (_isHotkeyComplete) return;
            string ctrl = "";
            string alt = "";
            string shift = "";
            string button = "";
            string result = "";
            if (e.Control) ctrl = "CTRL + ";
            if (e.Alt) alt = "ALT + ";
            if (e.Shift) shift = "SHIFT + ";
            // Only single letters A to Z complete a shortcut; modifiers alone leave it open.
            if ((e.KeyCode.ToString().Length == 1) && (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z))
            {
                _isHotkeyComplete = true;
                button = e.KeyCode.ToString();
            }
            else 
                _isHotkeyComplete = false;
            if (!String.IsNullOrWhiteSpace(ctrl)) result = ctrl;
            if (!String.IsNullOrWhiteSpace(alt))
            {
                if (String.IsNullOrWhiteSpace(result))
                    result = alt;
                else
                    result += alt;
            }
            if (!String.IsNullOrWhiteSpace(shift))
            {
                if (String.IsNullOrWhiteSpace(result))
                    result = shift;
                else
                    result += shift;
            }
            if (!String.IsNullOrWhiteSpace(button))
            {
                if (String.IsNullOrWhiteSpace(result))
                    result = button;
                else
                    result += button;
            }
            // The box is read-only, so its text changes only through this assignment; the caret is
            // then moved to the end.
            txt_hotKey.Text = result;
            if (!String.IsNullOrWhiteSpace(txt_hotKey.Text))
            {
                txt_hotKey.SelectionStart = txt_hotKey.Text.Length;
                txt_hotKey.SelectionLength = 0;
            }
            _isKeyUp = false;
            e.SuppressKeyPress = false;
            _isChanged = true;
        }

        /// <summary>
        /// While the shortcut is still open, releasing a modifier removes its part: releasing Shift
        /// turns "CTRL + SHIFT + " into "CTRL + ". A completed shortcut is left as it is.
        /// </summary>
        private void txt_hotKey_KeyUp(object sender, KeyEventArgs e)
        {
            if (!_isHotkeyComplete && e.KeyCode == Keys.ControlKey && txt_hotKey.Text.Contains("CTRL + "))
                txt_hotKey.Text = txt_hotKey.Text.Replace("CTRL + ","");
            if (!_isHotkeyComplete && e.KeyCode == Keys.Menu && txt_hotKey.Text.Contains("ALT + "))
                txt_hotKey.Text = txt_hotKey.Text.Replace("ALT + ", "");
            if (!_isHotkeyComplete && e.KeyCode == Keys.ShiftKey && txt_hotKey.Text.Contains("SHIFT + "))
                txt_hotKey.Text = txt_hotKey.Text.Replace("SHIFT + ", "");
            if (!String.IsNullOrWhiteSpace(txt_hotKey.Text))
            {
                txt_hotKey.SelectionStart = txt_hotKey.Text.Length;
                txt_hotKey.SelectionLength = 0;
            }
            // Marks the release, so the next key down rebuilds the text from the modifiers still
            // held; with Ctrl held, pressing K then gives "CTRL + K".
            _isKeyUp = true;
            e.SuppressKeyPress = false;
        }

        /// <summary>
        /// Any user edit of a detail box clears IsNew on the selected record, so a later language
        /// change no longer replaces its texts; it does not set _isChanged.
        /// </summary>
        private void DetailConfigFileChanged(object sender, EventArgs e)
        {
            if (!_canRiseTextBoxEvent) return;
            var config = ltb_configfiles.SelectedItem as ConfigFile;
            if (config != null && config.IsNew)
                config.IsNew = false;
        }
        private void RewriteFileName(object sender, EventArgs e)
        {
            _isChanged = true;
            // Joins the two boxes with a dot: "config" and "xml" give "config.xml", and two empty
            // boxes give ".".
            lbl_wholeFileName.Text = $"{tb_fileName.Text}.{tb_fileExtension.Text}";
        }
    }
}
