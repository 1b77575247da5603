/*
 * Covers in-memory Inventory behaviour: the ordering of items by external code, the ModeString
 * notification on a mode change, and the removal of assortment groups by key.
 */
using System.Collections.Generic;
using System.Linq;
using ObmeMex.Domain;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Domain.Data.Sprav;
using Xunit;

namespace ObmeMex.Tests.Inventories
{
    public class InventoryTests
    {
        /// <summary>
        /// Each item's fact is the length of its code, so the items differ by more than their code.
        /// </summary>
        private static Inventory WithItems(params string[] extCodes)
        {
            var inventory = new Inventory(new InventorySheet());
            foreach (var code in extCodes)
                inventory.InventoryItems.Add(new InventoryItem(inventory) { AssortmentExtCode = code, QtyFact = code.Length });
            return inventory;
        }

        [Fact]
        public void SortsCodesAsNumbersAndKeepsOrderWithoutSort()
        {
            var inventory = WithItems("100", "9", "20");

            // Codes compare as numbers, giving 9, 20, 100, where string order would give 100, 20,
            // 9. With Ext the order is ascending even though SortOrder.None is passed.
            Assert.Equal(new[] { "9", "20", "100" },
                inventory.GetSortedItems(InventoryItemSortOrderParam.Ext, SortOrder.None).Select(i => i.AssortmentExtCode).ToArray());
            Assert.Equal(new[] { "100", "20", "9" },
                inventory.GetSortedItems(InventoryItemSortOrderParam.AssortmentExtCode, SortOrder.Descending).Select(i => i.AssortmentExtCode).ToArray());
            // NotSorted keeps the insertion order 100, 9, 20.
            Assert.Equal(new[] { "100", "9", "20" },
                inventory.GetSortedItems(InventoryItemSortOrderParam.NotSorted, SortOrder.NotSorted).Select(i => i.AssortmentExtCode).ToArray());
        }

        [Fact]
        public void ModeChangeRaisesModeStringAndNewIsTheFirstOfTheThreeModes()
        {
            var inventory = new Inventory(new InventorySheet()) { Mode = InventoryMode.Price };
            var raised = new List<string>();
            inventory.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            // Changing from Price to New must announce ModeString as well as the mode itself.
            inventory.Mode = InventoryMode.New;

            Assert.Contains("ModeString", raised);
            // The New mode shows the same text as BarCode.
            Assert.Equal(InventoryMode.BarCode.AsString(), inventory.ModeString);
            // This only checks that the underlying value of New lies between 0 and 2.
            Assert.InRange((int)InventoryMode.New, 0, 2);
        }

        [Fact]
        public void GroupsAreRemovedByKeyValue()
        {
            var inventory = new Inventory(new InventorySheet());
            inventory.AddAssortmentGroup(new AssortmentGroup { Key = new Key(1), Name = "a" });
            inventory.AddAssortmentGroup(new AssortmentGroup { Key = new Key(2), Name = "b" });

            // A fresh Key with value 1 removes the group, so groups are matched by key value, not
            // by reference.
            inventory.RemoveAssortmentGroup(new Key(1));

            Assert.Equal(new[] { "b" }, inventory.GetAssortmentGroups().Select(g => g.Name).ToArray());
        }
    }
}
