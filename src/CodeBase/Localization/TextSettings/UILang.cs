/*
 * UI languages, with None (0) as the default and the languages at 1 to 7. The padded literals are
 * decimal.
 */
namespace CodeBase.Localization.TextSettings
{
    public enum UILang
    {
        None = 000,
        En = 001,
        Uk = 002,
        Fr = 003,
        De = 004,
        Es = 005,
        Pt = 006,
        Zh = 007
    }
}
