/*
 * Collects error, warning and information texts in three separate lists and later joins them into
 * one sectioned text that an InfoPopup shows. Callers add entries with AddMessage in any order.
 * ShowMessages builds the text under localized headings, and ClearMessages empties the lists,
 * which ShowMessages itself never does. The constructor hands this instance to the popup, so the
 * two refer to each other from the start. ShowMessage passes one ready-made text straight to the
 * same popup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using System.Globalization;

namespace ChangeConfig
{
    public class Message : ILocalized
    {
        private CultureInfo _culture;
        private ComponentResourceManager _resManager;
        /// <summary>
        /// Changing the culture first reapplies the "$this" resources for the new culture and then
        /// stores it; assigning the current culture again does nothing.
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
        private InfoPopup _infoP = null;
        private Controller _controller = null;
        private List<string> _errors = new List<string>();
        private List<string> _info = new List<string>();
        private List<string> _warnings = new List<string>();

        public Message(InfoPopup info)
        {
            // Resources are looked up by the runtime type, and the culture starts as the thread's
            // UI culture; the section headings in ShowMessages come from this manager.
            _resManager = new ComponentResourceManager(GetType());
            _culture = CultureInfo.CurrentUICulture;
            _infoP = info;
            // Registers this instance with the popup; a null popup makes this call throw.
            _infoP.SetMessage(this);
        }

        /// <summary>
        /// Registers <see cref="Controller"/>
        /// </summary>
        /// <param name="controller"><see cref="Controller"/></param>
        public void SetController(Controller controller)
        {
            _controller = controller;
        }

        /// <summary>
        /// Adds a typed message.
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="type">Type of message</param>
        public void AddMessage(string message, TypeOfMessage type)
        {
            // Any value outside the three named types falls into the info list through the default
            // branch; duplicate texts are kept.
            switch (type)
            {
                case TypeOfMessage.Error:
                    _errors.Add(message);
                    break;
                case TypeOfMessage.Warning:
                    _warnings.Add(message);
                    break;
                case TypeOfMessage.Info:
                default:
                    _info.Add(message);
                    break;
            }
        }

        /// <summary>
        /// Deletes all messages
        /// </summary>
        public void ClearMessages()
        {
            _errors.Clear();
            _info.Clear();
            _warnings.Clear();
        }

        /// <summary>
        /// Preparings all messages to be displayed in window
        /// </summary>
        /// <param name="parent"><see cref="View"/></param>
        public void ShowMessages(View parent)
        {
            // Each list is joined one entry per line, skipping null, empty and whitespace-only
            // entries, so a list holding only blanks yields an empty section that is left out.
            var errorsWithNewLines = "";
            if (_errors.Count > 0)
            {
                foreach (var error in _errors)
                {
                    if (string.IsNullOrWhiteSpace(error))
                        continue;
                    errorsWithNewLines += error + Environment.NewLine;
                }
            }
            var warningsWithNewLines = "";
            if (_warnings.Count > 0)
            {
                foreach (var warning in _warnings)
                {
                    if (string.IsNullOrWhiteSpace(warning))
                        continue;
                    warningsWithNewLines += warning + Environment.NewLine;
                }
            }
            var infoWithNewLines = "";
            if (_info.Count > 0)
            {
                foreach (var info in _info)
                {
                    if (string.IsNullOrWhiteSpace(info))
                        continue;
                    infoWithNewLines += info + Environment.NewLine;
                }
            }
            // Sections follow in the fixed order errors, warnings, information, each under its
            // heading and separated by one blank line. For example, errors ["a", " "] and info
            // ["b"] give the Errors heading, "a", a blank line, the Informations heading and "b",
            // each ending in a newline.
            var toPrint = "";

            if (!string.IsNullOrWhiteSpace(errorsWithNewLines))
            {
                toPrint = _resManager.GetString("Errors") + Environment.NewLine;
                toPrint += errorsWithNewLines;
            }
            if (!string.IsNullOrWhiteSpace(warningsWithNewLines))
            {
                if (!string.IsNullOrWhiteSpace(toPrint))
                    toPrint += Environment.NewLine;
                toPrint += _resManager.GetString("Warnings") + Environment.NewLine;
                toPrint += warningsWithNewLines;
            }
            if (!string.IsNullOrWhiteSpace(infoWithNewLines))
            {
                if (!string.IsNullOrWhiteSpace(toPrint))
                    toPrint += Environment.NewLine;
                toPrint += _resManager.GetString("Informations") + Environment.NewLine;
                toPrint += infoWithNewLines;
            }
            // Nothing is shown when every list is empty or blank; the lists are not cleared, so a
            // second call shows the same text again.
            if (!string.IsNullOrWhiteSpace(toPrint))
                _infoP.ShowMessage(parent, toPrint, "Info");
        }

        public void ShowMessage(View parent, string message, string title)
        {
            // Without a popup the message is dropped silently.
            if (_infoP == null)
                return;
            _infoP.ShowMessage(parent, message, title);
        }

        public enum TypeOfMessage
        {
            Error,
            Warning,
            Info
        }
    }
}
