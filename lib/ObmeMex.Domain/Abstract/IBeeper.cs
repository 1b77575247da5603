namespace ObmeMex.Domain.Abstract
{
    /// <summary>
    /// Звуковые сигналы терминала.
    /// </summary>
    public interface IBeeper
    {
        void ExclamationBeep();

        void QuestionBeep();

        void StopBeep();
    }
}
