/*
 * Drives the whole program through AppUnderTest on its own UI thread, one scenario per job:
 * start-up, switching by button, tray menu and hotkey, the editor, the settings window, language
 * change, message grouping and self-update. Each test builds a Workspace first, so settings.xml
 * and the config files exist before Run builds the controller, and disposing it restores the
 * current directory. Hotkeys are fed straight into the main window's WndProc, and private controls
 * and fields are reached by reflection through Field and Call. Modal windows opened during a test
 * are answered by the harness timer, and the tests read the results from Popups and Dialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using static ChangeConfig.Tests.AppUnderTest;

namespace ChangeConfig.Tests
{
    /// <summary>
    /// One test for each job of the program, run as a user runs it.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Win32 hotkey message number, the same value View.WndProc checks for.
        /// </summary>
        private const int WM_HOTKEY = 0x0312;

        /// <summary>
        /// The live file FILENAME.xml holds the TEST variant, while DEV and PROD exist only as
        /// FILENAME plus keyword files whose default content names them, for example mainDEV.xml
        /// with value mainDEV; no TEST file sits beside the live one.
        /// </summary>
        private static Workspace ThreeVariants(string fileName = "main") =>
            new Workspace(fileName: fileName).Config(fileName, "<configuration><add key=\"env\" value=\"TEST\" /></configuration>")
                .Config(fileName + "DEV").Config(fileName + "PROD");

        private static void SendHotkey(AppUnderTest app, int id, Keys key, int modifiers)
        {
            // Packs the key into the high word and the modifiers into the low word, the layout
            // WndProc unpacks; for Keys.D (0x44) with modifiers 3, LParam is 0x440003.
            System.Windows.Forms.Message m = System.Windows.Forms.Message.Create(app.View.Handle, WM_HOTKEY, (IntPtr)id, (IntPtr)(((int)key << 16) | modifiers));
            // WndProc is protected, so it is invoked by reflection, on the UI thread that owns the
            // window.
            app.View.GetType().GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app.View, new object[] { m });
        }

        /// <summary>
        /// Maps the controller's registered hotkey IDs to their config; a null value marks a hotkey
        /// that belongs to no config.
        /// </summary>
        private static Dictionary<int, ConfigFile> Hotkeys(AppUnderTest app) => Field<Dictionary<int, ConfigFile>>(app.Controller, "_hotkeys");

        [Fact]
        public void StartShowsAButtonPerConfigAndTheLiveOne()
        {
            using (ThreeVariants())
                Run(true, app =>
                {
                    // Buttons keep the order of settings.xml and show the nameOfButton texts.
                    Assert.Equal(new[] { "Development", "Test", "Production" }, app.Buttons.Select(b => b.Text));
                    Assert.Equal("Live config: TEST", app.LiveConfigText);
                    // Index 1 is the TEST button, disabled as the live one; an empty Popups means
                    // start-up raised no message.
                    Assert.False(app.Buttons[1].Enabled);
                    Assert.Empty(app.Popups);
                });
        }

        [Fact]
        public void ButtonSwitchesTheLiveFile()
        {
            // The name app also occurs in the workspace path, so a file name that appears
            // elsewhere in the path is exercised.
            using (Workspace workspace = ThreeVariants("app"))
                Run(true, app =>
                {
                    app.Buttons[0].PerformClick();

                    // The switch swaps files: appDEV.xml, whose content holds appDEV, becomes
                    // app.xml, and the previous TEST content moves to appTEST.xml, so appDEV.xml
                    // no longer exists.
                    Assert.Contains("DEV", workspace.Read("app"));
                    Assert.Contains("TEST", workspace.Read("appTEST"));
                    Assert.False(workspace.Exists("appDEV"));
                    Assert.Equal("Live config: DEV", app.LiveConfigText);
                    Assert.False(app.Buttons[0].Enabled);
                    Assert.True(app.Buttons[1].Enabled);
                    Assert.Empty(app.Popups);
                });
        }

        [Fact]
        public void TrayMenuSwitchesAndOpensTheEditor()
        {
            using (Workspace workspace = ThreeVariants())
                Run(true, app =>
                {
                    // OfType skips the separator and the fixed Open, Settings and Exit entries,
                    // leaving only config items, found here by ID.
                    CusStripMenuItem prod = Field<ContextMenuStrip>(app.View, "cms_tray").Items.OfType<CusStripMenuItem>().Single(i => i.ID == "PROD");
                    // PROD is not selected, so a plain click switches to it.
                    prod.PerformClick();
                    Assert.Contains("PROD", workspace.Read("main"));
                    Assert.True(prod.IsSelected);

                    // The test presses 8 pixels from the item's right edge and expects that to
                    // count as the edit area, so the following click opens the editor instead of
                    // switching.
                    Call(prod, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, prod.Width - 8, 2, 0));
                    prod.PerformClick();
                    // The editor form is named by config ID, and its title is expected to end with
                    // the live file name in upper case.
                    Assert.EndsWith("MAIN.XML", app.Editor("PROD").Text);
                });
        }

        [Fact]
        public void StartsMinimizedToTheTrayAndTheTrayBringsItBack()
        {
            using (ThreeVariants())
            {
                // Turns both minimizedToSystemTray and startMinimized to True; languageIndex keeps
                // its value 1.
                File.WriteAllText("settings.xml", File.ReadAllText("settings.xml").Replace("\"False\"", "\"True\""));
                Run(true, app =>
                {
                    Assert.False(app.View.Visible);
                    // Open on the tray menu must show the hidden window and restore its normal
                    // state.
                    Field<ContextMenuStrip>(app.View, "cms_tray").Items["tsmi_open"].PerformClick();
                    Assert.True(app.View.Visible);
                    Assert.Equal(FormWindowState.Normal, app.View.WindowState);
                });
            }
        }

        [Fact]
        public void ConfigHotkeySwitches()
        {
            using (Workspace workspace = ThreeVariants())
                Run(true, app =>
                {
                    // Finds the ID the controller registered for DEV's CTRL + ALT + D key.
                    int id = Hotkeys(app).Single(h => h.Value?.KeyWord == "DEV").Key;
                    // Modifiers 3 is MOD_ALT | MOD_CONTROL, matching CTRL + ALT + D.
                    SendHotkey(app, id, Keys.D, 3);

                    Assert.Contains("DEV", workspace.Read("main"));
                    Assert.Equal("Live config: DEV", app.LiveConfigText);
                });
        }

        [Fact]
        public void F1OpensHelpAndCtrlAltEEditsTheLiveFile()
        {
            using (ThreeVariants())
                Run(true, app =>
                {
                    // The two hotkeys without a config are taken in dictionary order as help (F1)
                    // and edit live file (Ctrl+Alt+E).
                    int[] ids = Hotkeys(app).Where(h => h.Value == null).Select(h => h.Key).ToArray();
                    Assert.Equal(2, ids.Length);
                    app.View.Activate();
                    SendHotkey(app, ids[0], Keys.F1, 0);
                    // About opens modally; the harness timer records it in Dialogs and closes it,
                    // as no OnDialog is set.
                    Assert.IsType<About>(Assert.Single(app.Dialogs));

                    SendHotkey(app, ids[1], Keys.E, 3);
                    // Ctrl+Alt+E edits the live config, TEST, whose editor shows main.xml.
                    Assert.EndsWith("MAIN.XML", app.Editor("TEST").Text);
                });
        }

        [Fact]
        public void EditorIndentsTheFileAndSavesAnEdit()
        {
            // The 300 spaces test re-indentation, and the escaped quotes, less-than signs and
            // ampersands test that saving keeps their meaning.
            string original = "<configuration>" + new string(' ', 300) + "<add key=\"a &quot;b&quot; &lt; &amp;\" value=\"mainDEV\" /><x>1 &amp; 2 &lt; 3</x></configuration>";
            using (Workspace workspace = ThreeVariants().Config("mainDEV", original))
                Run(true, app =>
                {
                    app.Controller.ShowEditForm("DEV", "DEV", false);
                    Edit editor = app.Editor("DEV");
                    RichTextBox text = Field<RichTextBox>(editor, "rtb_xml");
                    // After indentation the add element starts a new line with ten spaces before
                    // it.
                    Assert.Contains("\n          <add", text.Text);

                    // a text that does not parse stays in the editor, not in the file
                    text.Text = text.Text.Replace("</configuration>", "");
                    // Validation fails; the popup with the XmlException is read and closed by the
                    // timer before PerformClick returns, and the file stays unchanged.
                    Field<Button>(editor, "btn_validate").PerformClick();
                    Assert.Equal(original, workspace.Read("mainDEV"));
                    Assert.Contains("XmlException", app.Popups.Single());

                    // Restores the closing tag and changes the value; validate then save writes
                    // the file and hides the editor.
                    text.Text = text.Text.Replace("\"mainDEV\"", "\"DEV2\"") + "</configuration>";
                    Field<Button>(editor, "btn_validate").PerformClick();
                    Field<Button>(editor, "btn_save").PerformClick();
                    Assert.False(editor.Visible);
                    System.Xml.XmlDocument saved = new System.Xml.XmlDocument();
                    saved.LoadXml(workspace.Read("mainDEV"));
                    Assert.Equal("DEV2", saved.SelectSingleNode("//add/@value").Value);
                    // Parsing the saved file shows the escaped key and text decode back to their
                    // original characters.
                    Assert.Equal("a \"b\" < &", saved.SelectSingleNode("//add/@key").Value);
                    Assert.Equal("1 & 2 < 3", saved.SelectSingleNode("//x").InnerText.Trim());
                });
        }

        [Fact]
        public void SettingsOkWritesSettingsXmlAndReloads()
        {
            using (ThreeVariants())
                Run(true, app =>
                {
                    // Set before the click: the timer posts this handler to the settings window
                    // once it is shown modally, and the handler renames the button, saves the
                    // entry and confirms with OK.
                    app.OnDialog = form =>
                    {
                        Field<TextBox>(form, "txt_buttName").Text = "Dev box";
                        Field<Button>(form, "btn_save").PerformClick();
                        Field<Button>(form, "btn_ok").PerformClick();
                    };
                    Field<Button>(app.View, "btn_settings").PerformClick();

                    Assert.IsType<SettingsWin>(Assert.Single(app.Dialogs));
                    Assert.Contains("nameOfButton=\"Dev box\"", File.ReadAllText("settings.xml"));
                    Assert.Equal("Dev box", app.Buttons[0].Text);
                    // Settings_Click re-enables the main window after the modal settings window
                    // ends.
                    Assert.True(app.View.Enabled);
                });
        }

        [Fact]
        public void LanguageSwitchRetextsOpenFormsAndMessages()
        {
            using (ThreeVariants())
                Run(true, app =>
                {
                    app.Controller.ShowEditForm("DEV", "DEV", false);
                    // Changing the language box without showing the settings window re-texts the
                    // main window, the open editor and later messages; the workspace starts at
                    // index 1, and index 0 holds the texts asserted below.
                    Field<ComboBox>(app.SettingsWin, "cb_Language").SelectedIndex = 0;

                    Assert.Equal("Nastavenia", Field<Button>(app.View, "btn_settings").Text);
                    Assert.Equal("Uložiť", Field<Button>(app.Editor("DEV"), "btn_save").Text);
                    // A message added after the switch gets its group heading in the new language.
                    app.Controller.AddMessage("x", Message.TypeOfMessage.Error);
                    app.Controller.ShowMessages();
                    Assert.StartsWith("Chyby:", app.Popups.Single());
                });
        }

        [Fact]
        public void MessagesAreGroupedErrorsWarningsInformations()
        {
            // No main window is shown, so Initialize does not run and only the message list is
            // used.
            Run(false, app =>
            {
                app.Message.AddMessage("info one", Message.TypeOfMessage.Info);
                app.Message.AddMessage("error one", Message.TypeOfMessage.Error);
                // A whitespace-only message is dropped and does not appear in the output.
                app.Message.AddMessage(" ", Message.TypeOfMessage.Warning);
                app.Message.AddMessage("warning one", Message.TypeOfMessage.Warning);
                app.Message.ShowMessages(null);

                string n = Environment.NewLine;
                // Groups come out as errors, warnings, information whatever the order they were
                // added in, each with a heading and followed by a blank line.
                Assert.Equal($"Errors:{n}error one{n}{n}Warnings:{n}warning one{n}{n}Information:{n}info one{n}", app.Popups.Single());
            });
        }

        [Fact]
        public void UpdateIsDownloadedUnpackedAndCleanedUp()
        {
            // The payload lives beside the assembly, where the update unpacks the zip; the old
            // copy is expected to remain as .back.
            string folder = Path.GetDirectoryName(typeof(Controller).Assembly.Location);
            string payload = Path.Combine(folder, "update-payload.txt");
            File.WriteAllText(payload, "old");
            MemoryStream zip = new MemoryStream();
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (StreamWriter writer = new StreamWriter(archive.CreateEntry("update-payload.txt").Open()))
                writer.Write("new");
            // Served by request path under the two names Program uses; Initialize(false) is
            // expected to treat 9.9.9 as newer.
            Dictionary<string, byte[]> files = new Dictionary<string, byte[]>
            {
                ["/version.txt"] = System.Text.Encoding.ASCII.GetBytes("9.9.9\n"),
                ["/ChangeConfig.zip"] = zip.ToArray(),
            };
            HttpListener server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:8766/");
            server.Start();
            // Answers requests until Stop makes GetContext throw, which ends the task.
            Task serving = Task.Run(() =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext context;
                    try { context = server.GetContext(); } catch (HttpListenerException) { return; }
                    byte[] body = files[context.Request.Url.AbsolutePath];
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            try
            {
                using (ThreeVariants())
                    Run(false, app =>
                    {
                        // Run(false) keeps View_Load from calling Initialize, which on true would
                        // start a new process and close the window, so the test calls Initialize
                        // itself.
                        Assert.True(app.Controller.Initialize(false));
                        Assert.Equal("new", File.ReadAllText(payload));
                        Assert.Equal("old", File.ReadAllText(payload + ".back"));

                        // With 1.0.0 served no download follows, and clean (true) deletes the
                        // .back file left by the update.
                        files["/version.txt"] = System.Text.Encoding.ASCII.GetBytes("1.0.0\n");
                        Assert.False(app.Controller.Initialize(true));
                        Assert.False(File.Exists(payload + ".back"));
                        Assert.Empty(app.Popups);
                    });
            }
            finally
            {
                // Stop ends the serving loop, and the payload files are removed even when an
                // assertion failed.
                server.Stop();
                File.Delete(payload);
                File.Delete(payload + ".back");
            }
        }
    }
}
