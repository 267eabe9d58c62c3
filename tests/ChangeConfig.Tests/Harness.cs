using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

// settings.xml is read from the current directory
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ChangeConfig.Tests
{
    /// <summary>
    /// A working folder with settings.xml and a configs folder, made the current directory.
    /// Its path holds "app" and "main", the file names the tests use.
    /// </summary>
    internal sealed class Workspace : IDisposable
    {
        public const string ThreeConfigs =
            "<keyWord id=\"DEV\" nameOfButton=\"Development\" hotKey=\"CTRL + ALT + D\">DEV</keyWord>" +
            "<keyWord id=\"TEST\" nameOfButton=\"Test\" hotKey=\"CTRL + ALT + T\">TEST</keyWord>" +
            "<keyWord id=\"PROD\" nameOfButton=\"Production\">PROD</keyWord>";

        private readonly string _oldDirectory = Environment.CurrentDirectory;
        private readonly string _directory = Path.Combine(Path.GetTempPath(), "app-main-" + Guid.NewGuid().ToString("N"));

        public string Configs { get; }

        public Workspace(string keyWords = ThreeConfigs, string fileName = "main", string paths = null)
        {
            Configs = Path.Combine(_directory, "configs");
            Directory.CreateDirectory(Configs);
            paths = paths ?? $"<configsPath path=\"{Configs}\" fileName=\"{fileName}\" fileExtension=\"xml\" />";
            File.WriteAllText(Path.Combine(_directory, "settings.xml"),
                $"<settings minimizedToSystemTray=\"False\" startMinimized=\"False\" languageIndex=\"1\">{paths}<keyWords>{keyWords}</keyWords></settings>");
            Environment.CurrentDirectory = _directory;
        }

        /// <summary>
        /// Writes configs/NAME.xml; by default an XML naming its variant.
        /// </summary>
        public Workspace Config(string name, string content = null)
        {
            File.WriteAllText(Path.Combine(Configs, name + ".xml"), content ?? $"<configuration><add key=\"env\" value=\"{name}\" /></configuration>");
            return this;
        }

        public string Read(string name) => File.ReadAllText(Path.Combine(Configs, name + ".xml"));

        public bool Exists(string name) => File.Exists(Path.Combine(Configs, name + ".xml"));

        public void Dispose()
        {
            Environment.CurrentDirectory = _oldDirectory;
            try { Directory.Delete(_directory, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// The program's parts joined as Program.Main joins them, run on a UI thread of their own.
    /// A timer answers modal windows as a user would: an InfoPopup is read and closed with OK,
    /// another window goes to OnDialog, or is closed when none is set.
    /// </summary>
    internal sealed class AppUnderTest
    {
        public InfoPopup Info { get; } = new InfoPopup();
        public Message Message { get; }
        public SettingsWin SettingsWin { get; } = new SettingsWin();
        public View View { get; } = new View();
        public Controller Controller { get; }

        public List<string> Popups { get; } = new List<string>();
        public List<Form> Dialogs { get; } = new List<Form>();
        public Action<Form> OnDialog { get; set; }

        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 50 };

        private AppUnderTest()
        {
            Message = new Message(Info);
            Controller = new Controller(View, Message, SettingsWin);
            _timer.Tick += AnswerDialogs;
            _timer.Start();
        }

        /// <summary>
        /// Builds the program on a new UI thread and runs body there; start shows the main window,
        /// whose Load runs Controller.Initialize.
        /// </summary>
        public static void Run(bool start, Action<AppUnderTest> body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
                    AppUnderTest app = new AppUnderTest();
                    try
                    {
                        if (start)
                            app.View.Show();
                        body(app);
                    }
                    finally
                    {
                        app._timer.Stop();
                        app.Controller.UnregisterHotkeys();
                        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                            form.Dispose();
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromMinutes(1)))
                throw new TimeoutException("The UI thread did not finish.");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        private void AnswerDialogs(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !Dialogs.Contains(f)).ToList())
            {
                if (form is InfoPopup popup)
                {
                    Popups.Add(Field<Label>(popup, "lbl_message").Text);
                    Field<Button>(popup, "btn_ok").PerformClick();
                    continue;
                }
                Dialogs.Add(form);
                Action<Form> handler = OnDialog;
                OnDialog = null;
                // posted, so that the timer is free to answer the windows the handler opens
                form.BeginInvoke(handler ?? (f => f.Close()), form);
            }
        }

        public IList<CusButton> Buttons => Field<FlowLayoutPanel>(View, "pnl_buttons").Controls.OfType<CusButton>().ToList();

        public string LiveConfigText => Field<Label>(View, "lbl_info").Text;

        public Edit Editor(string ID) => Application.OpenForms.OfType<Edit>().Single(f => f.Visible && f.Name == ID);

        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        public static object Call(object owner, string name, params object[] args) =>
            owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
    }
}
