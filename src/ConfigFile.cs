using System;

namespace ChangeConfig
{
    /// <summary>
    /// One config variant from settings.xml: its ID, the keyword in its file name, its button and hotkey.
    /// </summary>
    public class ConfigFile
    {
        public string ID { get; set; } = "";

        public string KeyWord { get; set; } = "";

        public string ButtonName { get; set; } = "";

        public string HotKey { get; set; } = "";

        /// <summary>
        /// A placeholder entry added in the settings window and not yet edited.
        /// </summary>
        public bool IsNew { get; set; } = false;

        /// <summary>
        /// Tells entries apart while their texts are edited.
        /// </summary>
        public Guid Guid { get; } = Guid.NewGuid();

        /// <summary>
        /// Text of the entry in the settings list.
        /// </summary>
        public string Name { get { return $"{ID} ({KeyWord})"; } }
    }
}
