/*
 * Tests the start-up checks, live-config detection, hotkey rules, settings window, editor and
 * search of the app under test. Each test builds a Workspace of settings.xml and config files in a
 * using block, runs the app with Run, and asserts on the popups, buttons, labels and dialogs it
 * records. The settings-window tests set app.OnDialog before clicking btn_settings, so that
 * callback drives the form while it is open, reaching controls by name through Field.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ChangeConfig.Tests.AppUnderTest;

namespace ChangeConfig.Tests
{
    /// <summary>
    /// The rules and error paths the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Its {0} is filled with workspace.Configs by string.Format, and Folder + Folder gives
        /// settings.xml two configsPath elements.
        /// </summary>
        private const string Folder = "<configsPath path=\"{0}\" fileName=\"main\" fileExtension=\"xml\" />";

        /// <summary>
        /// Each case gives the keyword markup, a configsPath template, text the first popup must
        /// contain, and how many buttons survive; for example, a second keyword with ID DEV is
        /// refused, so only one button remains.
        /// </summary>
        [Theory]
        [InlineData("<!-- old --><keyWord id=\"DEV\">DEV</keyWord><keyWord id=\"DEV\">PROD</keyWord>", Folder,
            "The keyword PROD cannot be added: the ID DEV already has the keyword DEV.", 1)]
        [InlineData("<keyWord id=\"DEV\">DEV</keyWord><keyWord id=\"PROD\">DEV</keyWord>", Folder,
            "The keyword DEV cannot be added: the ID DEV already has it.", 1)]
        [InlineData(Workspace.ThreeConfigs, "<configsPath path=\"{0}/missing\" fileName=\"main\" fileExtension=\"xml\" />",
            "The config folder does not exist.", 0)]
        [InlineData(Workspace.ThreeConfigs, Folder + Folder,
            "settings.xml defines more than one config folder (configsPath).", 3)]
        [InlineData("", Folder, "No keyword could be read from settings.xml.", 0)]
        public void SettingsXmlIsCheckedAtStart(string keyWords, string paths, string message, int buttons)
        {
            // The {PATHS} placeholder lets the next line put in this case's configsPath markup
            // once the folder path is known.
            using (Workspace workspace = new Workspace(keyWords, paths: "{PATHS}"))
            {
                // Removing an empty keyWords element means the "" case leaves settings.xml with no
                // keyWords element at all.
                System.IO.File.WriteAllText("settings.xml", System.IO.File.ReadAllText("settings.xml").Replace("{PATHS}", string.Format(paths, workspace.Configs)).Replace("<keyWords></keyWords>", ""));
                workspace.Config("main").Config("mainPROD");
                Run(true, app =>
                {
                    // Only the first popup is checked, and only for containment, so the message
                    // may sit inside longer text.
                    Assert.Contains(message, app.Popups.First());
                    Assert.Equal(buttons, app.Buttons.Count);
                });
            }
        }

        /// <summary>
        /// The main file always exists; each case lists which variant files are absent. None absent
        /// or two absent leaves the live config unknown, and one absent (TEST) makes it live; two
        /// absent also raises a popup.
        /// </summary>
        [Theory]
        [InlineData(new string[0], "The live config is not known.", null)]
        [InlineData(new[] { "TEST" }, "Live config: TEST", null)]
        [InlineData(new[] { "TEST", "PROD" }, "The live config is not known.", "The settings list more configs than there are files in the folder.")]
        public void LiveConfigIsTheOnlyVariantWithoutItsFile(string[] missing, string label, string message)
        {
            using (Workspace workspace = new Workspace().Config("main"))
            {
                // Creates the variant file for every keyword not listed as missing.
                foreach (string keyWord in new[] { "DEV", "TEST", "PROD" }.Except(missing))
                    workspace.Config("main" + keyWord);
                Run(true, app =>
                {
                    Assert.Equal(label, app.LiveConfigText);
                    // A null message means the run must raise no popup at all.
                    if (message == null)
                        Assert.Empty(app.Popups);
                    else
                        Assert.Contains(message, app.Popups.Single());
                });
            }
        }

        [Fact]
        public void HotkeyNeedsAModifierAndALetter()
        {
            // The three hotkeys fail differently: a modifier with no key, a digit instead of a
            // letter, and a letter with no modifier.
            string keyWords = "<keyWord id=\"DEV\" hotKey=\"ALT + \">DEV</keyWord><keyWord id=\"TEST\" hotKey=\"CTRL + 1\">TEST</keyWord><keyWord id=\"PROD\" hotKey=\"D\">PROD</keyWord>";
            using (new Workspace(keyWords).Config("main").Config("mainDEV").Config("mainPROD"))
                Run(true, app =>
                {
                    // Single on each line requires all three faults to be reported in one popup.
                    Assert.Contains("The hotkey ALT + of the keyword DEV is not valid", app.Popups.Single());
                    Assert.Contains("The hotkey CTRL + 1 of the keyword TEST is not valid", app.Popups.Single());
                    Assert.Contains("The hotkey D of the keyword PROD is not valid", app.Popups.Single());
                });
        }

        [Fact]
        public void SettingsWindowRefusesInvalidEntriesAndKeepsAnEntrysOwnHotkey()
        {
            using (new Workspace().Config("main").Config("mainDEV").Config("mainPROD"))
                Run(true, app =>
                {
                    // Holds one entry per save attempt: the popup that click raised, or null if it
                    // was accepted.
                    List<string> refusals = new List<string>();
                    string buttonName = null;
                    app.OnDialog = form =>
                    {
                        TextBox id = Field<TextBox>(form, "txt_id");
                        TextBox hotKey = Field<TextBox>(form, "txt_hotKey");
                        Button save = Field<Button>(form, "btn_save");
                        // Counting popups before the click isolates what that click added;
                        // SingleOrDefault throws if one click raises more than one popup.
                        void Try(string text, string hotKeyText)
                        {
                            id.Text = text;
                            hotKey.Text = hotKeyText;
                            int before = app.Popups.Count;
                            save.PerformClick();
                            refusals.Add(app.Popups.Skip(before).SingleOrDefault());
                        }
                        Field<TextBox>(form, "txt_buttName").Text = "Dev box";
                        // The first save, with a button name and hotkey, must be accepted and so
                        // adds null.
                        Try("DEV", "CTRL + ALT + D");
                        // Read straight after the accepted save, to show the first list entry kept
                        // the typed button name.
                        buttonName = ((ConfigFile)Field<ListBox>(form, "ltb_configfiles").Items[0]).ButtonName;
                        // A blank ID and empty hotkey must be refused as unfilled.
                        Try(" ", "");
                        Try("New record", "");
                        Try("TEST", "");
                        Try("DEV", "CTRL + ALT + T");
                        Field<Button>(form, "btn_ok").PerformClick();
                    };
                    // The settings form opens here, and the OnDialog callback above runs while it
                    // is shown.
                    Field<Button>(app.View, "btn_settings").PerformClick();

                    Assert.Equal("Dev box", buttonName);
                    Assert.Equal(new[]
                    {
                        null,
                        "The ID and the keyword must be filled in.",
                        "Change the placeholder ID New record and keyword DEV first.",
                        "Another record already has the ID TEST or the keyword DEV.",
                        "Another record already has this hotkey.",
                    }, refusals);
                });
        }

        [Fact]
        public void SettingsWindowAddsAnEntryWithItsHotkeyToAnEmptyList()
        {
            // The empty keyword list checks that the first entry, with its hotkey, is written to
            // settings.xml.
            using (new Workspace("").Config("main"))
                Run(true, app =>
                {
                    app.OnDialog = form =>
                    {
                        Field<TextBox>(form, "txt_id").Text = "DEV";
                        Field<TextBox>(form, "txt_keyWord").Text = "DEV";
                        Field<TextBox>(form, "txt_hotKey").Text = "CTRL + ALT + D";
                        Field<Button>(form, "btn_save").PerformClick();
                        Field<Button>(form, "btn_ok").PerformClick();
                    };
                    Field<Button>(app.View, "btn_settings").PerformClick();

                    Assert.Contains("hotKey=\"CTRL + ALT + D\"", System.IO.File.ReadAllText("settings.xml"));
                });
        }

        [Fact]
        public void SettingsWindowClosedWithoutSavingRestoresTheLanguage()
        {
            using (new Workspace().Config("main").Config("mainDEV").Config("mainPROD"))
                Run(true, app =>
                {
                    app.OnDialog = form =>
                    {
                        // Picking another language counts as an unsaved change, so closing the
                        // form must ask first.
                        Field<ComboBox>(form, "cb_Language").SelectedIndex = 0;
                        // the title bar's close asks whether to discard the changes: Yes
                        app.OnDialog = box => box.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "Yes").PerformClick();
                        form.Close();
                    };
                    Field<Button>(app.View, "btn_settings").PerformClick();

                    // Two dialogs: the settings form and the discard confirmation.
                    Assert.Equal(2, app.Dialogs.Count);
                    // The main button's text back at "Settings" shows the earlier language was
                    // restored after discarding.
                    Assert.Equal("Settings", Field<Button>(app.View, "btn_settings").Text);
                });
        }

        [Fact]
        public void EditorDisablesSaveForAFileThatIsNotXml()
        {
            using (new Workspace().Config("main").Config("mainDEV", "not <xml").Config("mainPROD"))
                Run(true, app =>
                {
                    // The DEV file holds "not <xml", so loading it must raise an XmlException
                    // popup while the raw text still shows and Save stays disabled.
                    app.Controller.ShowEditForm("DEV", "DEV", false);
                    Edit editor = app.Editor("DEV");

                    Assert.Contains("XmlException", app.Popups.Single());
                    Assert.Equal("not <xml", Field<RichTextBox>(editor, "rtb_xml").Text);
                    Assert.False(Field<Button>(editor, "btn_save").Enabled);
                });
        }

        [Fact]
        public void SearchMarksExactlyTheFoundText()
        {
            using (new Workspace().Config("main").Config("mainDEV", "<a><b host=\"127.0.0.1\" /><c>127.0.0.1</c></a>").Config("mainPROD"))
                Run(true, app =>
                {
                    app.Controller.ShowEditForm("DEV", "DEV", false);
                    Edit editor = app.Editor("DEV");
                    RichTextBox text = Field<RichTextBox>(editor, "rtb_xml");
                    // The two positions are the start of the host attribute value and of the c
                    // element's text.
                    List<int> found = new List<int> { text.Text.IndexOf("127"), text.Text.LastIndexOf("127") };
                    List<int> marked = new List<int>();
                    // Records the selection length each time the selection starts at one of those
                    // positions.
                    text.SelectionChanged += (sender, e) => { if (found.Contains(text.SelectionStart)) marked.Add(text.SelectionLength); };

                    // Call invokes FindAndMark by name with the text to search for.
                    Call(editor, "FindAndMark", "127.0.0.1");

                    Assert.Contains(9, marked);
                    // Any other selection at those starts must be an empty caret, so no mark
                    // reaches past or stops short of the found text.
                    Assert.All(marked, length => Assert.True(length == 0 || length == 9));
                });
        }
    }
}
