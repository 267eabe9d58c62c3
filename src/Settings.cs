/*
 * Loads and stores program settings in a settings.xml file in the working directory, keeping them
 * in one SettingsObject instance. SetController must be called first: ReadSettings and
 * SaveSettings throw without a controller, and they mostly report problems through it as messages
 * rather than stopping. ReadSettings fills the object from the configsPath element, the root's
 * attributes and the keyword elements, and it rejects incomplete or duplicate keywords.
 * SaveSettings loads the file again, overwrites the same nodes from a given object and writes the
 * whole document back. Each method opens the file with no sharing and closes it again before it
 * returns normally.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.ComponentModel;
using System.Windows;
using System.Text;

namespace ChangeConfig
{
    public class Settings : ILocalized
    {
        private CultureInfo _culture;
        private ComponentResourceManager _resManager;
        /// <summary>
        /// Same rule as in Message: a different culture reapplies the "$this" resources before it
        /// is stored.
        /// </summary>
        public CultureInfo Culture
        {
            get { return _culture; }
            set
            {
                if (_culture != value)
                {
                    _resManager.ApplyResources(this, "$this", value);
                    _culture = value;
                }
            }
        }
        private Controller _controller = null;
        /// <summary>
        /// Held only while one method is using settings.xml; FileShare.None keeps any other handle
        /// from opening the file meanwhile.
        /// </summary>
        private FileStream _lockFile = null;

        /// <summary>
        /// Exposes the single instance that ReadSettings refills in place, so references taken
        /// earlier also see later reads.
        /// </summary>
        public SettingsObject SettingsObject => _settingsObject;
        private SettingsObject _settingsObject = new SettingsObject();

        public Settings()
        {
            _resManager = new ComponentResourceManager(GetType());
            _culture = CultureInfo.CurrentUICulture;
        }

        internal void SetController(Controller controller)
        {
            _controller = controller;
        }

        internal void ReadSettings()
        {
            // Called before SetController, the method throws at once.
            if(_controller == null)
                throw new Exception("Controller doesn't exists.");

            // FileMode.Open requires the file to exist, so a missing file throws here before any
            // message is added; the relative name resolves against the current working directory.
            _lockFile = new FileStream("settings.xml", FileMode.Open, FileAccess.Read, FileShare.None);
            if (_lockFile == null)
                throw new Exception("Cannot open settings.xml");
            // The reset happens before loading, so a failed load leaves empty strings and no
            // keywords, while IsValidPath, the two flags and LanguageIndex keep their earlier
            // values.
            SettingsObject.ConfigFileList.Clear();
            SettingsObject.Path = "";
            SettingsObject.FileName = "";
            SettingsObject.FileExtension = "";
            _lockFile.Position = 0;

            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(_lockFile);
            }
            catch (Exception ex)
            {
                _controller.AddMessage(_resManager.GetString("FailLoadSettingsXml"), Message.TypeOfMessage.Error);
                _controller.AddMessage(ex.Message, Message.TypeOfMessage.Error);
                return;
            }
            finally
            {
                if (_lockFile != null)
                    _lockFile.Close();
                _lockFile = null;
            }


            // The absolute XPath matches only when the root element is named settings; with any
            // other root, every query below finds nothing.
            XmlNodeList paths = document.DocumentElement.SelectNodes("/settings/configsPath");
            if (paths.Count > 1)
            {
                _controller.AddMessage(_resManager.GetString("DefineMorePaths"), Message.TypeOfMessage.Error);
                _controller.AddMessage(_resManager.GetString("DeletePaths"), Message.TypeOfMessage.Info);
                for (int i = 1; i < paths.Count; i++)
                {
                    // Extra configsPath nodes are removed only from the in-memory document; this
                    // method never saves, so the file keeps them. The first one is then used.
                    document.DocumentElement.RemoveChild(paths[i]);
                }
                paths = document.DocumentElement.SelectNodes("/settings/configsPath");
            }
            // A path naming a missing directory marks the object invalid and ends the read, so
            // fileName, fileExtension, the root flags and all keywords are skipped. A missing path
            // attribute only warns and leaves IsValidPath as it was.
            if (paths.Count == 1)
            {
                if (paths[0].Attributes["path"] != null)
                {
                    _settingsObject.Path = paths[0].Attributes["path"].InnerText.Trim();
                    if (!Directory.Exists(_settingsObject.Path))
                    {
                        _settingsObject.IsValidPath = false;
                        _controller.AddMessage(_resManager.GetString("InvalidPath"), Message.TypeOfMessage.Error);
                        return;
                    }
                    else
                        _settingsObject.IsValidPath = true;
                }
                else
                    _controller.AddMessage(_resManager.GetString("UnknowPath"), Message.TypeOfMessage.Warning);
                if (paths[0].Attributes["fileName"] != null)
                    _settingsObject.FileName = paths[0].Attributes["fileName"].InnerText.Trim();
                else
                    _controller.AddMessage(_resManager.GetString("FileNameDidntFind"), Message.TypeOfMessage.Warning);
                if (paths[0].Attributes["fileExtension"] != null)
                    _settingsObject.FileExtension = paths[0].Attributes["fileExtension"].InnerText.Trim();
                else
                    _controller.AddMessage(_resManager.GetString("FileExtensionDidntFind"), Message.TypeOfMessage.Warning);
            }
            else
            {
                // A missing configsPath element is reported as an error, but reading continues
                // with the flags and keywords.
                _controller.AddMessage(_resManager.GetString("UnknowPath"), Message.TypeOfMessage.Error);
            }

            // Convert.ToBoolean and Convert.ToInt32 throw FormatException on text they cannot
            // parse; it is reported, and the flags after the bad one keep their values.
            try
            {
                if (document.DocumentElement.Attributes["minimizedToSystemTray"] != null)
                    _settingsObject.Minimized = Convert.ToBoolean(document.DocumentElement.Attributes["minimizedToSystemTray"].InnerText.Trim());
                if (document.DocumentElement.Attributes["startMinimized"] != null)
                    _settingsObject.StartMinimized = Convert.ToBoolean(document.DocumentElement.Attributes["startMinimized"].InnerText.Trim());
                if (document.DocumentElement.Attributes["languageIndex"] != null)
                    _settingsObject.LanguageIndex = Convert.ToInt32(document.DocumentElement.Attributes["languageIndex"].InnerText.Trim());
            }
            catch (FormatException ex)
            {
                _controller.AddMessage(ex.Message, Message.TypeOfMessage.Error);
            }


            // The elements in the first keyWords element; comments are skipped, and without a
            // keyWords element no keyword is read.
            XmlNodeList keyWords = document.DocumentElement.SelectNodes("/settings/keyWords[1]/*");
            // An element is added only with both a non-blank id and non-blank text. One without
            // the other is reported as info and dropped, and one with both blank is dropped
            // silently. Ids and keywords must be unique under ordinal, case-sensitive comparison,
            // and the first one read wins: after id "1" with "A", an element with id "1" and text
            // "B" is refused for its id, and one with id "2" and text "A" for its keyword.
            foreach (XmlNode keyWord in keyWords)
            {
                var id = keyWord.Attributes["id"] != null ? keyWord.Attributes["id"].InnerText.Trim() : "";
                var kW = keyWord.InnerText.Trim();
                var nameOfButton = keyWord.Attributes["nameOfButton"] != null ? keyWord.Attributes["nameOfButton"].InnerText.Trim() : "";
                var hotKey = keyWord.Attributes["hotKey"] != null ? keyWord.Attributes["hotKey"].InnerText.Trim() : "";
                if (string.IsNullOrWhiteSpace(id) && !string.IsNullOrWhiteSpace(kW))
                {
                    _controller.AddMessage(string.Format(_resManager.GetString("DidntFindKeyWord"), kW), Message.TypeOfMessage.Info);
                }
                else if (!string.IsNullOrWhiteSpace(id) && string.IsNullOrWhiteSpace(kW))
                {
                    _controller.AddMessage(string.Format(_resManager.GetString("DidntDefinedKeyWord"), id), Message.TypeOfMessage.Info);
                }
                else if (string.IsNullOrWhiteSpace(id) && string.IsNullOrWhiteSpace(kW))
                    continue;
                else if (_settingsObject.ConfigFileList.Any(file => file.ID == id))
                {
                    // The message carries the rejected keyword, its id and the keyword already
                    // held under that id.
                    _controller.AddMessage(String.Format(_resManager.GetString("CantAddKeyWord"), 
                        kW, id, SettingsObject.ConfigFileList.FirstOrDefault(file => file.ID == id).KeyWord), Message.TypeOfMessage.Warning);
                    continue;
                }
                else if (_settingsObject.ConfigFileList.Any(file => file.KeyWord == kW))
                {
                    _controller.AddMessage(String.Format(_resManager.GetString("CantAddKeyWord2"),
                        kW, SettingsObject.ConfigFileList.FirstOrDefault(file => file.KeyWord == kW).ID), Message.TypeOfMessage.Warning);
                    continue;
                }
                else
                {
                    try
                    {
                        ConfigFile file = new ConfigFile();
                        file.ID = id;
                        file.KeyWord = kW;
                        file.ButtonName = nameOfButton;
                        file.HotKey = hotKey;
                        _settingsObject.ConfigFileList.Add(file);
                    }
                    catch (Exception ex)
                    {
                        _controller.AddMessage(ex.ToString(), Message.TypeOfMessage.Warning);
                    }
                }
            }
            // Warns when nothing usable was read, which includes the case where every element was
            // rejected.
            if (SettingsObject.ConfigFileList.Count == 0)
            {
                _controller.AddMessage(_resManager.GetString("CantReadAnykeyWord"), 
                    Message.TypeOfMessage.Warning);
            }
        }
        /// <summary>
        /// Writes the flags, the path attributes and the keywords from the given object into the
        /// file's current content; other nodes and attributes in the file are kept as they are.
        /// </summary>
        internal void SaveSettings(SettingsObject settings)
        {
            if (_controller == null)
                throw new Exception("Controller doesn't exists.");

            // Opened for reading and writing with no sharing, so the document is loaded and saved
            // back through the same handle.
            _lockFile = new FileStream("settings.xml", FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            if (_lockFile == null)
                throw new Exception("Cannot open settings.xml");
            _lockFile.Position = 0;

            var document = new XmlDocument();
            try
            {
                document.Load(_lockFile);
            }
            catch (Exception ex)
            {
                _controller.AddMessage(_resManager.GetString("FailLoadSettingsXml"), Message.TypeOfMessage.Error);
                _controller.AddMessage(ex.Message, Message.TypeOfMessage.Error);
                // After a load failure, the file is closed unchanged.
                if (_lockFile != null)
                    _lockFile.Close();
                return;
            }

            XmlAttribute atr = null;
            if (document.DocumentElement.Attributes["minimizedToSystemTray"] == null)
            {
                atr = document.CreateAttribute("minimizedToSystemTray");
                // bool.ToString gives "True" or "False", which Convert.ToBoolean in ReadSettings
                // accepts back.
                atr.Value = settings.Minimized.ToString();
                document.DocumentElement.Attributes.Append(atr);
            }
            else
                document.DocumentElement.Attributes["minimizedToSystemTray"].InnerText = settings.Minimized.ToString();

            if (document.DocumentElement.Attributes["startMinimized"] == null)
            {
                atr = document.CreateAttribute("startMinimized");
                atr.Value = settings.StartMinimized.ToString();
                document.DocumentElement.Attributes.Append(atr);
            }
            else
                document.DocumentElement.Attributes["startMinimized"].InnerText = settings.StartMinimized.ToString();

            if (document.DocumentElement.Attributes["languageIndex"] == null)
            {
                atr = document.CreateAttribute("languageIndex");
                atr.Value = settings.LanguageIndex.ToString();
                document.DocumentElement.Attributes.Append(atr);
            }
            else
                document.DocumentElement.Attributes["languageIndex"].InnerText = settings.LanguageIndex.ToString();

            // Unlike in ReadSettings, the extra configsPath nodes removed here are saved, so the
            // file ends up with only the first one.
            XmlNodeList paths = document.DocumentElement.SelectNodes("/settings/configsPath");
            if (paths.Count > 1)
            {
                for (int i = 1; i < paths.Count; i++)
                {
                    document.DocumentElement.RemoveChild(paths[i]);
                }
                paths = document.DocumentElement.SelectNodes("/settings/configsPath");
            }
            // The path attributes are written only when a configsPath node exists. Otherwise they
            // are left unwritten, while the flags above and the keywords below are still saved.
            if (paths.Count == 1)
            {
                // A missing directory stops the whole save before anything is written, so the
                // changed flags and keywords are not stored either. The check uses the untrimmed
                // path, while the trimmed value is what gets stored.
                if (!Directory.Exists(settings.Path))  
                {
                    _controller.AddMessage(_resManager.GetString("TrySaveInvalidPath"), 
                        Message.TypeOfMessage.Warning);
                    if (_lockFile != null)
                        _lockFile.Close();
                    return;
                }
                if (paths[0].Attributes["path"] == null)
                {
                    atr = document.CreateAttribute("path");
                    atr.Value = settings.Path.Trim();
                    paths[0].Attributes.Append(atr);
                }
                else
                    paths[0].Attributes["path"].InnerText = settings.Path.Trim();

                if (paths[0].Attributes["fileName"] == null)
                {
                    atr = document.CreateAttribute("fileName");
                    atr.Value = settings.FileName.Trim();
                    paths[0].Attributes.Append(atr);
                }
                else
                    paths[0].Attributes["fileName"].InnerText = settings.FileName.Trim();

                if (paths[0].Attributes["fileExtension"] == null)
                {
                    atr = document.CreateAttribute("fileExtension");
                    atr.Value = settings.FileExtension.Trim();
                    paths[0].Attributes.Append(atr);
                }
                else
                    paths[0].Attributes["fileExtension"].InnerText = settings.FileExtension.Trim();
            }

            // Only children named keyWord are removed. Other child elements stay, and
            // ReadSettings, which reads every child of the first keyWords element, will read them
            // again together with the new ones.
            XmlNodeList keyWords = document.DocumentElement.SelectNodes("/settings/keyWords/keyWord");
            XmlNode keyWordsNode = document.DocumentElement.SelectSingleNode("/settings/keyWords");

            for (int i = 0; i < keyWords.Count; i++)
            {
                keyWordsNode.RemoveChild(keyWords[i]);
            }

            // Without a keyWords element, one with no namespace is appended to the root to receive
            // the keywords.
            if (keyWordsNode == null)
            {
                var keyWordsElement = document.CreateNode("element", "keyWords", "");
                document.DocumentElement.AppendChild(keyWordsElement);
                keyWordsNode = document.DocumentElement.SelectSingleNode("/settings/keyWords");
            }
            // Every entry is written in list order with trimmed text and all three attributes,
            // empty ones included. Duplicates are not checked here, but ReadSettings drops them on
            // the next read.
            foreach (ConfigFile keyWord in settings.ConfigFileList)
            {
                XmlNode keyWordElement = document.CreateNode("element", "keyWord", "");
                keyWordElement.InnerText = keyWord.KeyWord.Trim();
                XmlAttribute attribute = document.CreateAttribute("id");
                attribute.InnerText = keyWord.ID.Trim();
                keyWordElement.Attributes.Append(attribute);
                attribute = document.CreateAttribute("nameOfButton");
                attribute.InnerText = keyWord.ButtonName.Trim();
                keyWordElement.Attributes.Append(attribute);
                attribute = document.CreateAttribute("hotKey");
                attribute.InnerText = keyWord.HotKey.Trim();
                keyWordElement.Attributes.Append(attribute);

                keyWordsNode.AppendChild(keyWordElement);
            }
            // Truncating before the save keeps a shorter document from leaving old bytes at the
            // end; from this point, a failed save leaves the file empty or partly written.
            _lockFile.SetLength(0);
            try
            {
                document.Save(_lockFile);
            }
            catch (Exception ex)
            {
                _controller.AddMessage(
                    _resManager.GetString("FailSaveSettingsXml"), Message.TypeOfMessage.Error);
                _controller.AddMessage(ex.Message, Message.TypeOfMessage.Error);
                return;
            }
            finally
            {

                // The file is closed whether the save succeeds or fails.
                if (_lockFile != null)
                    _lockFile.Close();
            }
        }
    }

    /// <summary>
    /// Plain data holder that ReadSettings fills and SaveSettings receives. The strings start as
    /// null until a read sets them, while ConfigFileList starts as an empty list.
    /// </summary>
    public class SettingsObject
    {
        /// <summary>
        /// Path to folder where you keep your config files
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// File name of what you are looking for.
        /// …filename.txt…
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// File extension of what you are looking for.
        /// …filename.txt…
        /// </summary>
        public string FileExtension { get; set; }
        /// <summary>
        /// Whether the configured path exists.
        /// </summary>
        public bool IsValidPath { get; set; }
        /// <summary>
        /// Minimize to system tray or not
        /// </summary>
        public bool Minimized { get; set; }
        /// <summary>
        /// Program should start minimized
        /// </summary>
        public bool StartMinimized { get; set; }
        /// <summary>
        /// Keywords for finding config files and changing their content
        /// </summary>
        public List<ConfigFile> ConfigFileList { get; set; } = new List<ConfigFile>();
        /// <summary>
        /// Which language is selected.
        /// </summary>
        public int LanguageIndex { get; set; }
    }
}
