/*
 * Provides one fixed character, a dot, through a static read-only property.
 */
namespace KillerAddIn
{
    public class KillerAddInConstants
    {
        public static char NameSeparator
        {
            get
            {
                return '.';
            }
        }
    }
}
