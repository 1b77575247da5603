using System.Collections.Generic;

namespace ObmeMex.Ui.Logic.Abstract
{
    /// <summary>A line of the income table selection: one text per column and the value it stands for.</summary>
    public interface IIncomeTableListItem<T>
    {
        IList<string> Columns { get; }

        T Value { get; }
    }
}
