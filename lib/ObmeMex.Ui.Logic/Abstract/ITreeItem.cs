using System.Collections;

namespace ObmeMex.Ui.Logic.Abstract
{
    /// <summary>A node of a selection tree whose children may be read on demand.</summary>
    public interface ITreeItem<T>
    {
        string Text { get; }

        T Value { get; }

        ITreeItem<T> Parent { get; }

        /// <summary>Number of children, known before they are read.</summary>
        long ChildCount { get; }

        bool ChildsFilled { get; }

        /// <summary>The children (elements are ITreeItem&lt;T&gt;); empty until filled.</summary>
        IEnumerable Childs { get; }
    }
}
