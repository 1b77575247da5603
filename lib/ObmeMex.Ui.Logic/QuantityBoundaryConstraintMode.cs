namespace ObmeMex.Ui.Logic
{
    /// <summary>The choices of the Restrictions settings page for countable goods; the page stores the number, which
    /// SettingsObject reads as OnOffmodes (Off, On = warning, OnAndShowErrorMessage = refusal).</summary>
    public enum QuantityBoundaryConstraintMode
    {
        DoNotShow = 0,
        ShowWarning = 1,
        DoNotAllow = 2
    }

    /// <summary>As QuantityBoundaryConstraintMode, for weighed goods.</summary>
    public enum QuantityWeightBoundaryConstraintMode
    {
        DoNotShow = 0,
        ShowWarning = 1,
        DoNotAllow = 2
    }
}
