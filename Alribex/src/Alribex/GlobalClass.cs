namespace Alribex
{
    /// <summary>
    /// State shared by the menu handlers: the language package in use, and whether the normal
    /// tracking mode carries the check mark.
    /// </summary>
    static class GlobalClass
    {
        public static Language language;
        public static bool isdefaultmodel = true;
    }

    /// <summary>
    /// The values are what Setting.language_setting stores.
    /// </summary>
    enum enum_Language
    {
        Chinese_Simple = 0,
        English = 1
    }

    /// <summary>
    /// The values are what Setting.riftcat_setting stores.
    /// </summary>
    enum enum_RiftcatGear
    {
        Gear = 0,
        CardBoard = 1
    }
}
