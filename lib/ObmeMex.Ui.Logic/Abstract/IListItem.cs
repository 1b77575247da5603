namespace ObmeMex.Ui.Logic.Abstract
{
    /// <summary>A line of a selection list: the text shown.</summary>
    public interface IListItem
    {
        string Text { get; }
    }

    /// <summary>A line of a selection list with the value it stands for.</summary>
    public interface IListItem<T> : IListItem
    {
        T Value { get; }
    }
}
