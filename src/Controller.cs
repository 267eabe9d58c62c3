/*
 * Coordinates the main window, message list, settings window, splash screen and edit forms of a
 * tool that switches between several variants of one configuration file by renaming them. The
 * active variant is the file named exactly FileName.FileExtension in the configured folder, and
 * every other variant carries its keyword after the base name. Switching renames the active file
 * back to a keyword name and then gives the chosen file the base name. On start, Initialize loads
 * settings, refreshes hotkeys, buttons and the active-config label, then checks a server for a
 * newer version and may unpack an update over the program folder. Global hotkeys registered
 * through user32 map ids to config entries in _hotkeys, and HandleHotkey turns a press into a
 * switch, the help form or the edit form.
 */
using System;
using System.IO;
using System.Reflection;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace ChangeConfig
{
    public class Controller
    {
        #region [FIELDS]
        /// <summary>
        /// The four collaborators are set in the constructor; View, Message and SettingsWin are
        /// passed in and each receives this controller, while Settings is created there and
        /// supplies the SettingsObject that every file lookup below reads for Path, FileName,
        /// FileExtension and ConfigFileList.
        /// </summary>
        private View _view = null;

        private Settings _settings = null;

        private Message _message = null;

        private SettingsWin _settingsWin = null;

        /// <summary>
        /// Уже выбранный и измененный конфиг
        /// </summary>
        private ConfigFile _actualConfig = null;

        /// <summary>
        /// Локализация
        /// </summary>
        private CultureInfo _culture;

        /// <summary>
        /// Для доступа к ресурсам
        /// </summary>
        private ComponentResourceManager _resManager;

        /// <summary>
        /// Вторая форма
        /// </summary>
        private Splash _splash = null;

        /// <summary>
        /// Карта горячих клавиш
        /// </summary>
        private readonly Dictionary<int, ConfigFile> _hotkeys = new Dictionary<int, ConfigFile>();
        #endregion

        #region [Handle hotkeys]
        /// <summary>
        /// Регистрация горячих клавиш
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "RegisterHotKey")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        /// <summary>
        /// Удаление регистрации горячей клавиши
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "UnregisterHotKey")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);
        #endregion

        /// <summary>
        /// Exact name of the active file, used as a non-wildcard GetFiles pattern; for example
        /// FileName app and FileExtension cfg give app.cfg.
        /// </summary>
        private string WholeFileName { get { return $"{_settings.SettingsObject.FileName}.{_settings.SettingsObject.FileExtension}"; } }

        /// <summary>
        /// A missing view, message or settings window throws at once. Resources are resolved
        /// against this type, each collaborator receives a back reference through SetController,
        /// and Settings is created last.
        /// </summary>
        public Controller(View view, Message message, SettingsWin settingsWin)
        {
            //check all necessary components
            if (view == null || message == null || settingsWin == null)
                throw new Exception("Cannost start program. I don't have all the necessary components.");

            //resources
            _resManager = new ComponentResourceManager(GetType());
            _culture = CultureInfo.CurrentUICulture;

            _view = view;
            _view.SetController(this);

            _message = message;
            _message.SetController(this);

            _settingsWin = settingsWin;
            _settingsWin.SetController(this);

            _settings = new Settings();
            _settings.SetController(this);
        }

        /// <summary>
        /// Запуск после загрузки формы.
        /// </summary>
        /// <returns>Возвращает true, если надо закрыть программу.</returns>
        public bool Initialize(bool clean)
        {
            // The splash must exist before the steps below, because SetTextSplash does nothing
            // while _splash is null.
            StartSplash();

            // Messages raised while loading settings are gathered into an emptied list and shown
            // as one batch before the update check starts its own batch.
            ClearMessages();
            ReloadSettings(true);
            ShowMessages();

            ClearMessages();
            //проверяем обновления
            if (CheckUpdate(clean))
            {
                // A downloaded update has replaced program files, so true tells the caller to
                // close instead of continuing startup; the second message batch and the
                // start-minimized step are skipped on this path.
                EndSplash();
                return true;
            }
            else
            {
                ShowMessages();
                // Minimizing at startup happens only when no update was installed.
                StartMinimized();
                EndSplash();
                return false;
            }
        }

        private void StartSplash()
        {
            _splash = new Splash();
            _splash.Show();
        }

        private void EndSplash()
        {
            // Hides the splash and clears the reference, so later SetTextSplash calls become
            // no-ops.
            if (_splash != null)
                _splash.Hide();
            _splash = null;
        }

        public void SetTextSplash(string text)
        {
            // Blank text is ignored, so a resource key that GetString cannot find (returning null)
            // leaves the previous splash text in place.
            if (string.IsNullOrWhiteSpace(text) || _splash == null)
                return;
            _splash.SetText(text);
        }

        /// <summary>
        /// Проверяет обновления.
        /// </summary>
        private bool CheckUpdate(bool clean)
        {
            SetTextSplash(_resManager.GetString("SplashCheckUpdate"));
            // A clean start first removes the .back copies left by an earlier update; any failure
            // there is swallowed so it cannot stop the version check.
            if (clean)
            {
                SetTextSplash(_resManager.GetString("SplashDeleteFiles"));
                try
                {
                    DeleteBackFiles();
                }
                catch { }
                
            }
            Stream responseStream = null;
            HttpWebRequest request = null;
            HttpWebResponse response = null;

            try
            {
                SetTextSplash(_resManager.GetString("SplashConnect"));
                //запрос версии на сервере
                request = (HttpWebRequest)WebRequest.Create(Program.appURL + Program.versionFileName);
                // Only this version request has a one-second timeout; the later archive download
                // keeps the request default.
                request.Timeout = 1000;
                response = (HttpWebResponse)request.GetResponse();
                responseStream = response.GetResponseStream();
            }
            catch (Exception)
            {
                // An unreachable server is not treated as an error: the text stays on the splash
                // for half a second and the method reports no update.
                SetTextSplash(_resManager.GetString("UpdateServerError"));
                Thread.Sleep(500);
                return false;
            }
            if (responseStream != null)
            {
                string serverVersion = null;
                try
                {
                    //чтение версии с сервера
                    using (TextReader reader = new StreamReader(responseStream))
                    {
                        // Only the first line of the version file is read.
                        serverVersion = reader.ReadLine();
                    }
                }
                catch (Exception e)
                {
                    AddMessage(_resManager.GetString("UpdateDownloadError"), Message.TypeOfMessage.Error);
                    AddMessage(e.ToString(), Message.TypeOfMessage.Error);
                    return false;
                }
                finally
                {
                    if (responseStream != null)
                        responseStream.Close();
                }

                // The version must have exactly three non-empty dot-separated parts; for example
                // "2.1.7" becomes [2, 1, 7] for Program.NeedDownloadUpdates, while "2.1" or an
                // empty file makes the method return false.
                if (!string.IsNullOrWhiteSpace(serverVersion) && serverVersion.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries).Length == 3)
                {
                    var serverVersionArrayNumbers = Array.ConvertAll(serverVersion.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries),
                        int.Parse);

                    if (Program.NeedDownloadUpdates(serverVersionArrayNumbers[0], serverVersionArrayNumbers[1], serverVersionArrayNumbers[2]))
                    {
                        // Files are unpacked next to the executing assembly, whose CodeBase URI is
                        // converted to a local folder path.
                        string folderPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);

                        responseStream = null;
                        request = null;
                        response = null;

                        try
                        {
                            SetTextSplash(_resManager.GetString("SplashDownloadUpdates"));
                            //скачивает zip архив и распаковывает файлы
                            request = (HttpWebRequest)WebRequest.Create(Program.appURL + Program.appFileName);
                            response = (HttpWebResponse)request.GetResponse();
                            responseStream = response.GetResponseStream();

                            // The archive is read straight from the response stream, without first
                            // saving the zip to disk.
                            using (ZipArchive archive = new ZipArchive(responseStream, ZipArchiveMode.Read))
                            {
                                

                                // basePath gets a trailing separator so the prefix test below
                                // cannot accept a sibling folder whose name only begins with the
                                // program folder's name, for example C:\App2 against C:\App.
                                string basePath = Path.GetFullPath(folderPath);
                                if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                                    basePath += Path.DirectorySeparatorChar;

                                foreach (ZipArchiveEntry entry in archive.Entries)
                                {
                                    // Entries with no dot anywhere in their full name, such as
                                    // folder entries, are skipped.
                                    if (!entry.FullName.Contains('.'))
                                        continue;

                                    string destinationPath = Path.GetFullPath(Path.Combine(folderPath, entry.FullName));
                                    // An entry whose resolved path falls outside the program
                                    // folder, for example one named with ..\ segments, is skipped.
                                    if (!destinationPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                                        continue;

                                    // File.Move fails when its target exists, so an older .back
                                    // copy is deleted before the current file is moved aside to
                                    // .back; ExtractToFile then writes the new content with
                                    // overwrite enabled.
                                    if (File.Exists(destinationPath + ".back"))
                                        File.Delete(destinationPath + ".back");

                                    if (File.Exists(destinationPath))
                                        File.Move(destinationPath, destinationPath + ".back");

                                    entry.ExtractToFile(destinationPath, true);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Any failure while downloading or extracting is reported with the
                            // exception text and returns false; entries extracted before the
                            // failure stay in place.
                            AddMessage(_resManager.GetString("UpdateDownloadError"), Message.TypeOfMessage.Error);
                            AddMessage(e.ToString(), Message.TypeOfMessage.Error);
                            return false;
                        }
                        finally
                        {
                            if (responseStream != null)
                                responseStream.Close();
                        }

                        SetTextSplash(_resManager.GetString("SplashDownloadUpdates"));
                        // True here means program files were replaced.
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes every *.back file in the program folder and all its subfolders, which are the
        /// copies CheckUpdate makes before extracting files.
        /// </summary>
        private void DeleteBackFiles()
        {
            //work directory
            DirectoryInfo dirFrom = new DirectoryInfo(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath));

            //удаляет лишние файлы
            foreach (FileInfo file in dirFrom.GetFiles("*.back", SearchOption.AllDirectories))
                file.Delete();
        }

        /// <summary>
        /// Меняет локализацию программы
        /// </summary>
        internal CultureInfo GlobalUICulture
        {
            get { return Thread.CurrentThread.CurrentUICulture; }

            set
            {

                // An unchanged culture does nothing. Otherwise resources are reapplied to this
                // object, the settings window, the main view, the message window and every open
                // Edit form. The thread culture is set last, so the getter still returns the old
                // value while the new one is spread.
                if (!GlobalUICulture.Equals(value))
                {
                    _resManager.ApplyResources(this, "$this", value);
                    _settingsWin.Culture = value;
                    _view.Culture = value;
                    _message.Culture = value;

                    //меняет локализацию только в edit форме
                    foreach (ILocalized f in Application.OpenForms.OfType<Edit>())
                        f.Culture = value;

                    Thread.CurrentThread.CurrentUICulture = value;
                }
            }
        }

        /// <summary>
        /// These wrappers forward to the Message component, so the controller and its forms share
        /// one message list that ClearMessages empties and ShowMessages displays over the main
        /// view.
        /// </summary>
        internal void AddMessage(string message, Message.TypeOfMessage type)
        {
            _message.AddMessage(message, type);
        }

        internal void ShowMessages()
        {
            _message.ShowMessages(_view);
        }

        internal void ClearMessages()
        {
            _message.ClearMessages();
        }

        internal void ShowMessage(string message, string title)
        {
            _message.ShowMessage(_view, message, title);
        }

        /// <summary>
        /// Генерирует кнопки
        /// </summary>
        internal void GenerateButton()
        {
            // Buttons are rebuilt from scratch: old ones are removed, one set is added from
            // ConfigFileList, and the panel and form are resized to fit.
            SetTextSplash("Generujem tlačítka...");
            RemoveAllButtons();

            _view.AddButtons(_settings.SettingsObject.ConfigFileList);
            _view.ResizePanelAndForm();

        }

        internal void ShowOptionsForm()
        {
            _settingsWin.ShowOptionsWin(_view, _settings.SettingsObject);
        }

        internal void ShowEditForm(string ID, string keyWord, bool isActual)
        {
            ClearMessages();

            // Both ID and keyword are required, which also stops the Ctrl+Alt+E hotkey while no
            // active config is known.
            if (string.IsNullOrWhiteSpace(ID) || string.IsNullOrWhiteSpace(keyWord))
            {
                _message.AddMessage(_resManager.GetString("CantEditConfigFile"), Message.TypeOfMessage.Error);
                _message.ShowMessages(_view);
                return;
            }

            // Edit windows are named after the config ID, so a visible one with the same name is
            // brought to the front instead of opening a second copy.
            if (Application.OpenForms.OfType<Edit>().Any(f => f.Visible && f.Name == ID))
            {
                Application.OpenForms.OfType<Edit>().FirstOrDefault(f => f.Visible && f.Name == ID).BringToFront();
                return;
            }
            DirectoryInfo dirFrom = new DirectoryInfo(_settings.SettingsObject.Path);
            FileInfo fFrom = null;
            // The active variant is the file with the exact base name; any other variant is found
            // through the wildcard *{keyWord}.{ext}, for example *Prod.cfg matching appProd.cfg.
            // Either lookup must find exactly one file.
            if (isActual)
            {
                if (string.IsNullOrWhiteSpace(_settings.SettingsObject.FileName))
                {
                    AddMessage(_resManager.GetString("NotFileNameAndFileExtension"), Message.TypeOfMessage.Error);
                    return;
                }

                if (dirFrom.GetFiles(WholeFileName).Length > 1)
                {
                    _message.AddMessage(_resManager.GetString("TooManyWithoutKeyWord"), Message.TypeOfMessage.Error);
                    _message.ShowMessages(_view);
                    return;
                }
                else if (dirFrom.GetFiles(WholeFileName).Length == 1)
                {
                    fFrom = dirFrom.GetFiles(WholeFileName)[0];
                }
                else if (dirFrom.GetFiles(WholeFileName).Length == 0)
                {
                    _message.AddMessage(_resManager.GetString("DidntFindActualConfigFile"), Message.TypeOfMessage.Error);
                    _message.ShowMessages(_view);
                    return;
                }
            }
            else
            {
                if (dirFrom.GetFiles($"*{keyWord}.{_settings.SettingsObject.FileExtension}").Length > 1)
                {
                    _message.AddMessage(string.Format(_resManager.GetString("TooManyWithKeyWord"), keyWord), Message.TypeOfMessage.Error);
                    _message.ShowMessages(_view);
                    return;
                }
                else if (dirFrom.GetFiles($"*{keyWord}.{_settings.SettingsObject.FileExtension}").Length == 1)
                {
                    fFrom = dirFrom.GetFiles($"*{keyWord}.{_settings.SettingsObject.FileExtension}")[0];
                }
                else if (dirFrom.GetFiles($"*{keyWord}.{_settings.SettingsObject.FileExtension}").Length == 0)
                {
                    _message.AddMessage(string.Format(_resManager.GetString("DontExistConfigWithKeyWord"), keyWord), Message.TypeOfMessage.Error);
                    _message.ShowMessages(_view);
                    return;
                }
            }

            // Each branch above lists the directory again, so the count can change between calls
            // and leave fFrom unset; this check covers that case.
            if (fFrom == null)
            {
                _message.AddMessage(_resManager.GetString("DidntFindFile"), Message.TypeOfMessage.Error);
                _message.ShowMessages(_view);
                return;
            }


            try
            {
                // The form is maximized and opened over the main view with the full path of the
                // chosen file; exceptions while building or showing it are reported instead of
                // propagated.
                Edit f = new Edit();
                f.SetController(this);
                f.Name = ID;
                f.WindowState = FormWindowState.Maximized;
                f.ShowEditForm(_view, fFrom.FullName);
                f.Activate();
            }
            catch (Exception e)
            {
                _message.AddMessage(e.ToString(), Message.TypeOfMessage.Error);
                _message.ShowMessages(_view);
            }
        }

        /// <summary>
        /// Удаляет все кнопки.
        /// </summary>
        private void RemoveAllButtons()
        {
            _view.RemoveAllButton();
        }

        /// <summary>
        /// Меняет цвет актуальной конфиг кнопки
        /// </summary>
        private void DisableActualConfigButton()
        {
            // With no known active config nothing is marked; otherwise the view marks the button
            // matching both its ID and keyword.
            if (_actualConfig != null)
            {
                _view.DisableActualConfigButton(_actualConfig.ID, _actualConfig.KeyWord);
            }
        }

        /// <summary>
        /// Меняет конфигурацию.
        /// </summary>
        /// <param name="ID">ID в настройках</param>
        /// <param name="keyWord">ключевое слово конфигурации</param>
        internal bool ChangeConfigFile(string ID, string keyWord)
        {
            if (string.IsNullOrWhiteSpace(ID) || string.IsNullOrWhiteSpace(keyWord))
            {
                _message.AddMessage(_resManager.GetString("DontKnowID"), Message.TypeOfMessage.Error);
                _message.ShowMessages(_view);
                return false;
            }

            // Switching is refused, without any message, while any Edit form is visible.
            if (Application.OpenForms.OfType<Edit>().Any(f => f.Visible))
                return false;

            if (string.IsNullOrWhiteSpace(_settings.SettingsObject.FileName))
            {
                AddMessage(_resManager.GetString("NotFileNameAndFileExtension"), Message.TypeOfMessage.Error);
                return false;
            }

            DirectoryInfo dirFrom = new DirectoryInfo(_settings.SettingsObject.Path);
            FileInfo fFrom = null;
            FileInfo fTo = null;

            // The target variant must match *{keyWord}.{ext} exactly once; otherwise an error is
            // shown and nothing is renamed.
            if (dirFrom.GetFiles($"*{keyWord}.{_settings.SettingsObject.FileExtension}").Length > 1)
            {
                _message.AddMessage(string.Format(_resManager.GetString("ExistManyWithKeyWord"), keyWord), Message.TypeOfMessage.Error);
                _message.ShowMessages(_view);
                return false;
            }
            else if (dirFrom.GetFiles($"*{keyWord}.{_settings.SettingsObject.FileExtension}").Length == 1)
            {
                fFrom = dirFrom.GetFiles($"*{keyWord}.{_settings.SettingsObject.FileExtension}")[0];
            }
            else if (dirFrom.GetFiles($"*{keyWord}.{_settings.SettingsObject.FileExtension}").Length == 0)
            {
                _message.AddMessage(string.Format(_resManager.GetString("DontExistConfigWithKeyWord"), keyWord), Message.TypeOfMessage.Error);
                _message.ShowMessages(_view);
                return false;
            }

            // The active file, named exactly WholeFileName, must also exist exactly once before
            // any rename starts.
            if (dirFrom.GetFiles(WholeFileName).Length > 1)
            {
                _message.AddMessage(_resManager.GetString("TooManyWithoutKeyWord2"), Message.TypeOfMessage.Error);
                _message.ShowMessages(_view);
                return false;
            }
            else if (dirFrom.GetFiles(WholeFileName).Length == 1)
            {
                fTo = dirFrom.GetFiles(WholeFileName)[0];
            }
            else if (dirFrom.GetFiles(WholeFileName).Length == 0)
            {
                _message.AddMessage(_resManager.GetString("DidntFindActualConfigFile"), Message.TypeOfMessage.Error);
                _message.ShowMessages(_view);
                return false;
            }

            try
            {
                //переименовывает актуальный конфиг файл
                if (!string.IsNullOrWhiteSpace(_actualConfig?.KeyWord))
                {
                    // Step one moves the active file back to a variant name: with FileName app,
                    // extension cfg and active keyword Test, app.cfg becomes appTest.cfg.
                    fTo.MoveTo(Path.Combine(fTo.DirectoryName, fTo.Name.Replace(_settings.SettingsObject.FileName, $"{_settings.SettingsObject.FileName}{_actualConfig.KeyWord}")));
                }
                else
                {
                    // When the active keyword is unknown, a fixed marker is inserted after the
                    // base name instead, so the file still leaves the base name free.
                    fTo.MoveTo(Path.Combine(fTo.DirectoryName, fTo.Name.Replace(_settings.SettingsObject.FileName, $"{_settings.SettingsObject.FileName}#neznamy#")));
                }
            }
            catch (Exception e)
            {
                _message.AddMessage(_resManager.GetString("RenameConfigFile"), Message.TypeOfMessage.Error);
                _message.AddMessage(e.ToString(), Message.TypeOfMessage.Error);
                _message.ShowMessages(_view);
                return false;
            }

            // Step two gives the chosen variant the base name by removing its keyword: appProd.cfg
            // becomes app.cfg, which completes the switch from Test to Prod.
            try
            {
                //переименовывает конфиг на нужную конфигурацию
                fFrom.MoveTo(Path.Combine(fFrom.DirectoryName, fFrom.Name.Replace(_settings.SettingsObject.FileName + keyWord, _settings.SettingsObject.FileName)));
            }
            catch (Exception e)
            {
                // If step two fails, the first rename is undone by removing the active keyword
                // from the moved file's name, so the previous file gets the base name again.
                fTo.MoveTo(Path.Combine(fTo.DirectoryName, fTo.Name.Replace(_settings.SettingsObject.FileName + _actualConfig.KeyWord, _settings.SettingsObject.FileName)));//возвращает прежний файл
                _message.AddMessage(_resManager.GetString("RenameConfigFile"), Message.TypeOfMessage.Error);
                _message.AddMessage(e.ToString(), Message.TypeOfMessage.Error);
                _message.ShowMessages(_view);
                return false;
            }

            // The new active entry is looked up by both ID and keyword. FirstOrDefault leaves it
            // null when the list has no such entry, and ShowActualConfig then has ActualConfig
            // infer it from the files.
            _actualConfig = _settings.SettingsObject.ConfigFileList.FirstOrDefault(file => file.ID == ID && file.KeyWord == keyWord);//меняет актуальный конфиг
            ShowActualConfig();
            DisableActualConfigButton();
            return true;
        }

        /// <summary>
        /// Показывает подсказку в трее
        /// </summary>
        private void ShowToolTipNotificationIcon(string ID, string keyWord)
        {
            _view.ShowToolTipNotificationIcon(ID, keyWord);
        }

        /// <summary>
        /// Определяет какая нструкция актуальная и возвращает ее ID.
        /// </summary>
        private string ActualConfig()
        {
            // An empty result means the active config is unknown, and ShowActualConfig then shows
            // the unknown-config text.
            string result = "";

            //если знает актуальную конфигурацию и видит ее конфиг файл то отдает результат
            if (!string.IsNullOrWhiteSpace(_actualConfig?.ID) && !string.IsNullOrWhiteSpace(_actualConfig?.KeyWord))
                return _actualConfig.ID;

            // An invalid path returns the localized InvalidPath text itself, which the caller
            // displays where an ID would go.
            if (!_settings.SettingsObject.IsValidPath)
                return _resManager.GetString("InvalidPath");

            if (_settings.SettingsObject.ConfigFileList.Count == 0)
                return result;

            if (string.IsNullOrWhiteSpace(_settings.SettingsObject.FileName))
            {
                AddMessage(_resManager.GetString("NotFileNameAndFileExtension"), Message.TypeOfMessage.Error);
                return result;
            }

            List<ConfigFile> actualConfig = new List<ConfigFile>();

            //проверяет карту и директорию
            try
            {
                // Inference works from file counts in Path: the base file must exist exactly once,
                // and the list may not hold more entries than there are files with the extension,
                // the base file included.
                DirectoryInfo dirFrom = new DirectoryInfo(_settings.SettingsObject.Path);

                //если не найден основной файл конфигурации или их несколько
                if (dirFrom.GetFiles(WholeFileName).Length > 1)
                {
                    AddMessage(_resManager.GetString("TooManyWithoutKeyWord2"), Message.TypeOfMessage.Error);
                    return result;
                }
                else if (dirFrom.GetFiles(WholeFileName).Length == 0)
                {
                    AddMessage(_resManager.GetString("DidntExistActualConfig"), Message.TypeOfMessage.Error);
                    return result;
                }

                //если инструкций в настройках больше чем конфигурационных файлов
                if (_settings.SettingsObject.ConfigFileList.Count > dirFrom.GetFiles($"*.{_settings.SettingsObject.FileExtension}").Length)
                {
                    AddMessage(_resManager.GetString("TooManyConfigInList"), Message.TypeOfMessage.Error);
                    return result;
                }

                // An entry whose keyword pattern matches exactly one file is an inactive variant,
                // and one matching several files is reported and ignored. One matching none is a
                // candidate, because the active variant has lost its keyword. Example: entries A,
                // B and C with files app.cfg, appA.cfg and appC.cfg leave only B, so B is active.
                foreach (ConfigFile file in _settings.SettingsObject.ConfigFileList)
                {
                    if (dirFrom.GetFiles($"*{file.KeyWord}.{_settings.SettingsObject.FileExtension}").Length == 1)
                    {

                    }
                    else if (dirFrom.GetFiles($"*{file.KeyWord}.{_settings.SettingsObject.FileExtension}").Length > 1)
                    {
                        AddMessage(string.Format(_resManager.GetString("TooManyConfigWithKeyWord"), file.KeyWord), Message.TypeOfMessage.Error);
                    }
                    else
                    {
                        actualConfig.Add(file);
                    }
                }
            }
            catch (Exception e)
            {
                AddMessage(e.ToString(), Message.TypeOfMessage.Error);
                return result;
            }

            //если всего одна инсрукция и остальные конфиги воспринимаются как одна конфигурация
            if (actualConfig.Count == 1)
            {
                // A single candidate is accepted and cached in _actualConfig; zero or several
                // candidates leave the result empty and the cache unchanged.
                result = actualConfig[0].ID;
                _actualConfig = actualConfig[0];
            }
            return result;
        }

        /// <summary>
        /// Вывод информации об актуальном конфиге
        /// </summary>
        public void ShowActualConfig()
        {
            // The label first shows the unknown text and ActualConfig may replace it; messages
            // that ActualConfig adds are not displayed here.
            _view.SetLblInfoText(_resManager.GetString("UnknowConfigFile"), false);
            if (_view == null || _settings == null)
                return;

            string actualConfig = ActualConfig();

            if (!string.IsNullOrWhiteSpace(actualConfig))
            {
                // ActualConfigFile is a format string that receives the ID, or the InvalidPath
                // text.
                _view.SetLblInfoText(string.Format(_resManager.GetString("ActualConfigFile"), actualConfig), false);
            }
            else
            {
                _view.SetLblInfoText(_resManager.GetString("UnknowConfigFile"), false);
            }
            
        }

        /// <summary>
        /// Отображает форму по центру.
        /// </summary>
        private void CenterToScreen()
        {
            _view.MoveToCenter();
        }

        /// <summary>
        /// Сохраняет настройки в файл.
        /// </summary>
        internal void SaveSettings(SettingsObject settings)
        {
            _settings.SaveSettings(settings);
        }

        /// <summary>
        /// Перезагружает настройки.
        /// </summary>
        internal void ReloadSettings(bool isStart = false)
        {
            //считывает
            ReadSettings();
            //настраивает настройки
            SetLanguage();
            // RegisterHotkeys first releases the previous set, so repeated reloads do not stack
            // registrations.
            RegisterHotkeys();
            //обновляет
            ShowActualConfig();
            // ShowActualConfig runs first because it may fill _actualConfig.
            // DisableActualConfigButton must follow GenerateButton, which removes and recreates
            // every button and would otherwise drop the marking.
            GenerateButton();
            DisableActualConfigButton();
            // Centering happens only on the startup reload.
            if (isStart)
                CenterToScreen();
        }

        /// <summary>
        /// Считывает настройки.
        /// </summary>
        internal void ReadSettings()
        {
            SetTextSplash("Načítam nastavenie...");
            _settings.ReadSettings();
        }

        /// <summary>
        /// Сворачивает форму в трей или нет.
        /// </summary> 
        internal bool MinimizedToSystemTray { get { return _settings.SettingsObject.Minimized; } }

        /// <summary>
        /// Сворачивает форму при старте программы.
        /// </summary>
        internal void StartMinimized()
        {
            if (_settings.SettingsObject.StartMinimized)
                _view.Minimized();
        }

        /// <summary>
        /// Меняет локализацию на языковой индекс.
        /// </summary>
        internal void SetLanguage()
        {
            SetTextSplash("Nastavujem jazyk...");
            _settingsWin.SetLanguage(_settings.SettingsObject.LanguageIndex);
        }

        /// <summary>
        /// Удаление регистрации горячих клавиш
        /// </summary>
        internal void UnregisterHotkeys()
        {
            if (_hotkeys.Count > 0)
            {
                // Ids are collected and removed after the loop because a Dictionary cannot be
                // changed while it is enumerated. An id stays in _hotkeys only when
                // UnregisterHotKey fails on a live handle, which also keeps GenerateHotkeyId from
                // reusing it; with a disposed view or no handle, the id is dropped without a call.
                var tmpKeys = new List<int>();
                foreach (KeyValuePair<int, ConfigFile> i in _hotkeys)
                    if (!_view.IsDisposed && _view.IsHandleCreated && !UnregisterHotKey(_view.Handle, i.Key))
                        AddMessage(string.Format(_resManager.GetString("FailUnregisterHotkey"), i.Value.HotKey, i.Value.KeyWord),
                            Message.TypeOfMessage.Error);
                    else
                        tmpKeys.Add(i.Key);

                foreach (int i in tmpKeys)
                    _hotkeys.Remove(i);
            }
        }

        /// <summary>
        /// Регистрация горячих клавиш
        /// </summary>
        internal void RegisterHotkeys()
        {
            SetTextSplash("Registrujem hotkeye...");

            // Previous registrations are released first, then the fixed F1 and Ctrl+Alt+E hotkeys
            // take their ids before any per-config hotkey.
            UnregisterHotkeys();
            RegisterF1();
            RegisterEditActualConfig();

            foreach (ConfigFile file in _settings.SettingsObject.ConfigFileList)
            {
                if (string.IsNullOrWhiteSpace(file.HotKey))
                    continue;
                // The modifier bits are those RegisterHotKey expects: ALT 0x1, CTRL 0x2, SHIFT
                // 0x4. Matching is case-sensitive and needs the "NAME + " form, so "CTRL + SHIFT +
                // K" gives 0x6 while "ctrl + k" gives 0.
                int modifierKeys = 0;
                if (file.HotKey.Contains("CTRL + "))
                    modifierKeys |= 0x2;
                if (file.HotKey.Contains("ALT + "))
                    modifierKeys |= 0x1;
                if (file.HotKey.Contains("SHIFT + "))
                    modifierKeys |= 0x4;
                // Prepending a space lets this take the last two characters even from a
                // one-character text: "CTRL + S" yields " S", "ALT+Q" yields "+Q", and "X" yields
                // " X".
                string key = (" " + file.HotKey).Substring(file.HotKey.Length - 1, 2).ToUpper();

                // A hotkey is accepted only with at least one modifier and a final letter preceded
                // by a space or plus; "CTRL + F5" is rejected because '5' is not a letter.
                if (modifierKeys > 0 && char.IsLetter(key[1]) && (key[0] == ' ' || key[0] == '+'))
                {
                    // Enum.TryParse maps the single letter to the Keys value of the same name, for
                    // example S to Keys.S.
                    if (Enum.TryParse(key[1].ToString(), out Keys keyN))
                    {
                        // The registration is bound to the view's window, so its handle is created
                        // on demand.
                        if (!_view.IsHandleCreated)
                            _view.CreateViewHandle();
                        int hotkeyID = GenerateHotkeyId(modifierKeys, (int)keyN, _view.Handle.ToInt32());

                        if (!RegisterHotKey(_view.Handle, hotkeyID, (uint)modifierKeys, (uint)keyN))
                            AddMessage(string.Format(_resManager.GetString("FailRegisterHotkey"), file.HotKey, file.KeyWord), Message.TypeOfMessage.Error);
                        else
                            _hotkeys.Add(hotkeyID, file);
                    }
                    else
                    {
                        AddMessage(string.Format(_resManager.GetString("FailRegisterHotkey"), file.HotKey, file.KeyWord), Message.TypeOfMessage.Error);
                    }
                }                  
                else
                    AddMessage(string.Format(_resManager.GetString("InvalidHotkey"), file.HotKey, file.KeyWord), Message.TypeOfMessage.Error);
            }
        }
        /// <summary>
        /// Регистрация горячей клавиши для програмного вызова формы помощи 
        /// </summary>
        private void RegisterF1()
        {
            // F1 is registered without modifiers and stored with a null entry, which HandleHotkey
            // treats as a fixed action instead of a config switch; a failed registration is
            // silent.
            int hotkeyID = GenerateHotkeyId(0, (int)Keys.F1, _view.Handle.ToInt32());
            if (RegisterHotKey(_view.Handle, hotkeyID, 0, (uint)Keys.F1))
                _hotkeys.Add(hotkeyID, null);
        }
        /// <summary>
        /// Регистрация горячей клавиши для вызова формы редактирования загруженного конфига 
        /// </summary>
        private void RegisterEditActualConfig()
        {
            // Modifier value 3 is ALT (0x1) plus CTRL (0x2), so this registers Ctrl+Alt+E.
            int hotkeyID = GenerateHotkeyId(3, (int)Keys.E, _view.Handle.ToInt32());
            if (RegisterHotKey(_view.Handle, hotkeyID, 3, (uint)Keys.E))
                _hotkeys.Add(hotkeyID, null);
        }
        /// <summary>
        /// Уникальный идентификатор для регистрации горячей клавиши
        /// </summary>
        /// <returns>Уникальный идентификатор</returns>
        private int GenerateHotkeyId(int modifierKeys, int key, int handle)
        {
            // The id XORs modifiers, key and the handle converted to int. On a collision the
            // modifier term is incremented and the XOR redone, so a taken 2^0x53^h leads to trying
            // 3^0x53^h; only the id changes, because the modifiers actually registered are passed
            // separately.
            int tmpID = modifierKeys ^ key ^ handle;

            if (_hotkeys.Any(x => x.Key == tmpID))
                tmpID = GenerateHotkeyId(modifierKeys + 1, key, handle);

            return tmpID;
        }
        /// <summary>
        /// Обрабатывает горячие клавиши и вызывает смену конфигурации
        /// </summary>
        internal void HandleHotkey(int hotkeyID, Keys key, int modifierKeys)
        {
            if (_hotkeys.Count == 0)
                return;
            //обработка нажатия горячей клавиши
            if (_hotkeys.Any(x => x.Key == hotkeyID))
            {
                // A config entry switches only when both its ID and its keyword differ from the
                // active config's. Otherwise control falls to the checks below, which act only for
                // F1 without modifiers or E with modifier value 3.
                ConfigFile file = _hotkeys.FirstOrDefault(x => x.Key == hotkeyID).Value;
                if (file != null && _actualConfig?.ID != file.ID && _actualConfig?.KeyWord != file.KeyWord)
                {
                    // The tray tooltip appears only after a successful switch.
                    if (ChangeConfigFile(file.ID, file.KeyWord))
                        ShowToolTipNotificationIcon(file.ID, file.KeyWord);
                }
                else if (key == Keys.F1 && modifierKeys == 0)
                {
                    // Help opens modally only when no About form is open, the main view is visible
                    // and focused, and the id belongs to a fixed entry.
                    if (Application.OpenForms.OfType<About>().Count() == 0 && _view.Visible && _view.ContainsFocus && file == null)
                    {
                        About helpForm = new About(Thread.CurrentThread.CurrentUICulture);
                        helpForm.ShowDialog(_view);
                    }
                }
                else if (key == Keys.E && modifierKeys == 3)
                {
                    // Opens the edit form for the active file; with no known active config the
                    // null ID makes ShowEditForm report an error.
                    ShowEditForm(_actualConfig?.ID, _actualConfig?.KeyWord, true);
                }
            }
        }
    }
}
