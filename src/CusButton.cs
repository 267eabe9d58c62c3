using System.Windows.Forms;

namespace ChangeConfig
{
    /// <summary>
    /// Кнопка смены подтипа.
    /// </summary>
    public class CusButton : Button
    {
        public CusButton()
        {
        }

        /// <summary>
        /// ID
        /// </summary>
        private string _id = "";

        /// <summary>
        /// ID and KeyWord identify the config this button switches to. ID starts empty and KeyWord
        /// starts null.
        /// </summary>
        public string ID { get { return _id; } set { _id = value; } }

        /// <summary>
        /// Key word
        /// </summary>
        private string _keyWord;

        public string KeyWord { get { return _keyWord; } set { _keyWord = value; } }
    }
}
