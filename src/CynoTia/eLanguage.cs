namespace CynoTia
{
    /// <summary>
    /// The languages of the UI texts, in the order the texts of ClassLanguage hold them
    /// </summary>
    public enum eLanguage
    {
        English,
        Hebrew
    }
}
