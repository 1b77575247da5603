namespace ObmeMex.Ui.Logic
{
    /// <summary>What a selection dialog returns: whether the user confirmed, and the value chosen.</summary>
    public class SelectResult<T>
    {
        public SelectResult(bool result, T value)
        {
            Result = result;
            Value = value;
        }

        public bool Result { get; private set; }

        public T Value { get; private set; }
    }
}
