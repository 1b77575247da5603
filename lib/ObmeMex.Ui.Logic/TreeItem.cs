/*
 * Holds a selection tree node whose children are read lazily. The node starts with an empty child
 * list and a ChildCount given by its creator. FillChilds calls the getter once and records that
 * the children are read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic
{
    /// <summary>A tree node whose children are read by childsGetter when the node is first opened.</summary>
    public class TreeItem<T> : ITreeItem<T>
    {
        private readonly Func<ITreeItem<T>, IEnumerable<ITreeItem<T>>> _childsGetter;
        private readonly List<ITreeItem<T>> _childs = new List<ITreeItem<T>>();

        /// <summary>
        /// childCount is only the number known before reading. parent and childsGetter may be null.
        /// </summary>
        public TreeItem(string text, T value, long childCount, ITreeItem<T> parent,
                        Func<ITreeItem<T>, IEnumerable<ITreeItem<T>>> childsGetter)
        {
            Text = text;
            Value = value;
            ChildCount = childCount;
            Parent = parent;
            _childsGetter = childsGetter;
        }

        public string Text { get; private set; }

        public T Value { get; private set; }

        public ITreeItem<T> Parent { get; private set; }

        public long ChildCount { get; private set; }

        public bool ChildsFilled { get; private set; }

        public IEnumerable Childs
        {
            get { return _childs; }
        }

        /// <summary>
        /// Clears first, so a second call reads the children again instead of appending. A null
        /// getter or a null result leaves the node filled with no children.
        /// </summary>
        public void FillChilds()
        {
            _childs.Clear();
            if (_childsGetter != null)
            {
                var childs = _childsGetter(this);
                if (childs != null)
                    _childs.AddRange(childs);
            }
            // The real count replaces the one given. A node built with childCount 5 whose getter
            // returns 3 items ends with ChildCount 3.
            ChildCount = _childs.Count;
            ChildsFilled = true;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
