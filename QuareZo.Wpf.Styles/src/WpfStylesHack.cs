using System.Windows;

namespace QuareZo.Wpf.Styles
{
    /// <summary>
    /// Приём для обеспечения использования данной библиотеки в проекте.
    /// Осталось на случай, если кто-то не поймёт, почему стили не работают.
    /// Хэк предложен: https://stackoverflow.com/a/29469642.
    /// </summary>
    public class WpfStylesHack
    {
        /// <summary>
        /// Referencing this type makes the runtime load this assembly; the created instance is
        /// thrown away.
        /// </summary>
        public static void Load()
        {
            new WpfStylesHack();
        }

    }
}
