/*
 * The Enums names some scripts use for the global theme type: the same values.
 */
namespace Enums
{
    public static class CRThemeType
    {
        public const global::CRThemeType ThemeNormal = global::CRThemeType.ThemeNormal;
        public const global::CRThemeType ThemeChristmas = global::CRThemeType.ThemeChristmas;
    }
}
