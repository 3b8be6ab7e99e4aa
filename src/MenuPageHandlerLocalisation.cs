public partial class MenuPageHandler
{
    /// <summary>
    /// English texts, indexed by the GlobalVariables.LocalisationID values.
    /// </summary>
    static readonly string[] _localisedStrings = { "Restore", "Unlock All Levels", "Unlock All Trains" };

    string GetLocalizedString(int _id)
    {
        return _localisedStrings[_id];
    }
}
