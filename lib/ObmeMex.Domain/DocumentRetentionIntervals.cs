namespace ObmeMex.Domain
{
    /// <summary>
    /// Срок хранения документов на терминале (в днях; Never - не удалять).
    /// </summary>
    public enum DocumentRetentionIntervals
    {
        Never = 0,
        Day = 1,
        Week = 7,
        Month = 30
    }
}
