/*
 * Checks that TreeItem reads its children lazily. The children function isn't called when the node
 * is built. It runs once on FillChilds with the node itself, and every item it returns takes that
 * node as its parent.
 */
using System.Collections.Generic;
using System.Linq;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using Xunit;

namespace ObmeMex.Tests.UiLogic
{
    public class TreeItemTests
    {
        // As PageInventoryGroupPresenter builds the group tree: children are read when the node is opened.
        [Fact]
        public void ChildrenAreReadOnlyWhenFilled_WithTheNodeAsTheirParent()
        {
            var reads = new List<string>();
            IEnumerable<ITreeItem<string>> Children(ITreeItem<string> parent)
            {
                reads.Add(parent.Value);
                return new[] { "a", "b" }.Select(v => (ITreeItem<string>)new TreeItem<string>(v, parent.Value + v, 0, parent, Children));
            }

            // The root's Value is "r", so the Children function builds children with the values
            // "ra" and "rb".
            var root = new TreeItem<string>("Root", "r", 2, null, Children);
            Assert.False(root.ChildsFilled);
            Assert.Empty(root.Childs.Cast<object>());
            Assert.Empty(reads);

            root.FillChilds();

            Assert.True(root.ChildsFilled);
            Assert.Equal(new[] { "r" }, reads);
            var childs = root.Childs.Cast<ITreeItem<string>>().ToList();
            Assert.Equal(new[] { "ra", "rb" }, childs.Select(c => c.Value));
            Assert.All(childs, c => Assert.Same(root, c.Parent));
        }
    }
}
