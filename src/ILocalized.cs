using System.Globalization;

namespace ChangeConfig
{
    /// <summary>
    /// A class whose texts follow the culture it is given.
    /// </summary>
    public interface ILocalized
    {
        CultureInfo Culture { get; set; }
    }
}
