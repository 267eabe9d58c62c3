using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace ChangeConfig
{
    /// <summary>
    /// Main window: a button per config, the live config's name and the tray icon.
    /// </summary>
    public partial class View : Form, ILocalized
    {
        private const int WM_HOTKEY = 0x0312;

        /// <summary>
        /// Narrowest client width, so the label and the buttons below the configs fit.
        /// </summary>
        private const int _minWidth = 400;

        /// <summary>
        /// Client height below the config buttons.
        /// </summary>
        private const int _bottomHeight = 50;

        private Controller _controller = null;

        /// <summary>
        /// Deletes the .back files of an update at the start.
        /// </summary>
        private readonly bool _clean;

        private string _actualID = null;
        private string _actualKeyWord = null;

        #region ILocalized
        public CultureInfo Culture
        {
            get { return _culture; }
            set
            {
                if (_culture != value)
                {
                    ApplyResources(this, "$this", value);
                    foreach (ToolStripItem item in cms_tray.Items)
                        if (!(item is CusStripMenuItem))
                            _resManager.ApplyResources(item, item.Name, value);
                    _resManager.ApplyResources(notifyIcon, "notifyIcon", value);
                    _culture = value;
                }
            }
        }
        private CultureInfo _culture;
        private ComponentResourceManager _resManager;

        /// <summary>
        /// The config buttons and the live config's label keep their texts.
        /// </summary>
        private void ApplyResources(Control parent, string name, CultureInfo culture)
        {
            if (parent == null || string.IsNullOrWhiteSpace(name) || culture == null)
                return;
            _resManager.ApplyResources(parent, name, culture);

            foreach (Control c in parent.Controls)
            {
                if (c.Name.Equals("pnl_buttons") || c.Name.Equals("lbl_info"))
                    continue;
                ApplyResources(c, c.Name, culture);
            }
        }
        #endregion

        public View(bool clean = false)
        {
            _resManager = new ComponentResourceManager(GetType());
            _culture = CultureInfo.CurrentUICulture;
            _clean = clean;
            InitializeComponent();
        }

        internal void SetController(Controller controller)
        {
            _controller = controller;
        }

        /// <summary>
        /// A button and a tray item per config.
        /// </summary>
        internal void AddButtons(List<ConfigFile> configFiles)
        {
            int index = 0;
            foreach (ConfigFile file in configFiles)
            {
                string text = string.IsNullOrWhiteSpace(file.ButtonName) ? file.ID : file.ButtonName;
                CusButton button = new CusButton();
                button.ID = file.ID;
                button.KeyWord = file.KeyWord;
                button.Text = text;
                button.AutoSize = true;
                button.UseVisualStyleBackColor = true;
                button.Click += ConfigButton_Click;
                button.MouseUp += ConfigButton_MouseUp;
                pnl_buttons.Controls.Add(button);

                CusStripMenuItem item = new CusStripMenuItem(text, Properties.Resources.tool.ToBitmap());
                item.ID = file.ID;
                item.KeyWord = file.KeyWord;
                item.Click += TrayConfig_Click;
                cms_tray.Items.Insert(index++, item);
            }
        }

        internal void RemoveAllButton()
        {
            foreach (Control button in pnl_buttons.Controls.OfType<CusButton>().ToList())
                button.Dispose();
            foreach (CusStripMenuItem item in cms_tray.Items.OfType<CusStripMenuItem>().ToList())
                item.Dispose();
        }

        /// <summary>
        /// The panel takes the width of its buttons and the window fits the panel.
        /// </summary>
        internal void ResizePanelAndForm()
        {
            pnl_buttons.Size = pnl_buttons.GetPreferredSize(Size.Empty);
            ClientSize = new Size(Math.Max(pnl_buttons.Width + 2 * pnl_buttons.Left, _minWidth), pnl_buttons.Bottom + _bottomHeight);
        }

        /// <summary>
        /// Marks the live config's button and tray item.
        /// </summary>
        internal void DisableActualConfigButton(string ID, string keyWord)
        {
            _actualID = ID;
            _actualKeyWord = keyWord;
            foreach (CusButton button in pnl_buttons.Controls.OfType<CusButton>())
            {
                bool isActual = button.ID == ID && button.KeyWord == keyWord;
                button.Enabled = !isActual;
                button.BackColor = isActual ? Color.BurlyWood : SystemColors.Control;
            }
            foreach (CusStripMenuItem item in cms_tray.Items.OfType<CusStripMenuItem>())
            {
                item.IsSelected = item.ID == ID && item.KeyWord == keyWord;
                item.Invalidate();
            }
        }

        internal void ShowToolTipNotificationIcon(string ID, string keyWord)
        {
            notifyIcon.ShowBalloonTip(2000, Text, string.Format(_resManager.GetString("ConfigChanged"), ID, keyWord), ToolTipIcon.Info);
        }

        internal void SetLblInfoText(string text, bool isError)
        {
            lbl_info.Text = text;
            lbl_info.ForeColor = isError ? Color.DarkRed : SystemColors.ControlText;
        }

        internal void MoveToCenter()
        {
            CenterToScreen();
        }

        internal void Minimized()
        {
            WindowState = FormWindowState.Minimized;
        }

        internal void CreateViewHandle()
        {
            CreateHandle();
        }

        /// <summary>
        /// After an update was unpacked, the new program is started with clean and this one closes.
        /// </summary>
        private void View_Load(object sender, EventArgs e)
        {
            if (_controller.Initialize(_clean))
            {
                Process.Start(Application.ExecutablePath, "clean");
                Close();
            }
        }

        private void View_FormClosing(object sender, FormClosingEventArgs e)
        {
            _controller.UnregisterHotkeys();
            notifyIcon.Visible = false;
        }

        private void View_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized && _controller != null && _controller.MinimizedToSystemTray)
                Hide();
        }

        private void ConfigButton_Click(object sender, EventArgs e)
        {
            CusButton button = (CusButton)sender;
            _controller.ChangeConfigFile(button.ID, button.KeyWord);
        }

        /// <summary>
        /// A right click opens the config's editor.
        /// </summary>
        private void ConfigButton_MouseUp(object sender, MouseEventArgs e)
        {
            CusButton button = (CusButton)sender;
            if (e.Button == MouseButtons.Right)
                _controller.ShowEditForm(button.ID, button.KeyWord, false);
        }

        private void Edit_Click(object sender, EventArgs e)
        {
            _controller.ShowEditForm(_actualID, _actualKeyWord, true);
        }

        private void Settings_Click(object sender, EventArgs e)
        {
            _controller.ShowOptionsForm();
            // Mono leaves the owner disabled when a modal window ends by Hide, as the settings window does.
            Enabled = true;
        }

        /// <summary>
        /// A click on the item's edit area opens the editor, elsewhere it switches.
        /// </summary>
        private void TrayConfig_Click(object sender, EventArgs e)
        {
            CusStripMenuItem item = (CusStripMenuItem)sender;
            if (item.ClickEdit)
                _controller.ShowEditForm(item.ID, item.KeyWord, item.IsSelected);
            else if (!item.IsSelected)
                _controller.ChangeConfigFile(item.ID, item.KeyWord);
        }

        private void Open_Click(object sender, EventArgs e)
        {
            Show();
            WindowState = FormWindowState.Normal;
            Activate();
        }

        private void NotifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                Open_Click(sender, e);
        }

        private void Exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A registered hotkey: its ID in WParam, the key in the high and the modifiers in the low word of LParam.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == WM_HOTKEY && _controller != null)
            {
                int lParam = m.LParam.ToInt32();
                _controller.HandleHotkey(m.WParam.ToInt32(), (Keys)((lParam >> 16) & 0xFFFF), lParam & 0xFFFF);
            }
            base.WndProc(ref m);
        }
    }
}
