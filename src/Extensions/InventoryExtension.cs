/*
 * Extension helpers for inventories. One builds a new item from an assortment, copying its
 * identity, names and price and leaving quantities unset. Another resolves scanned barcode data to
 * an existing item by trying the assortment id, then the weight barcode's external code, then an
 * external code entered by hand. A third decides whether an item's assortment falls under the
 * inventory's assortment groups by climbing the group parent chain through the division's
 * reference data source.
 */
using System;
using System.Linq;
using ObmeMex.Contexts;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Extensions;


namespace ObmeMex.Extensions
{
    public static class InventoryExtension
    {

        public static InventoryItem  CreateInventoryItem(this Inventory inventory, Assortment assortment)
        {
            if (assortment == null)
            {
                throw new ArgumentNullException("assortment");
            }


            var result = new InventoryItem(inventory)
            {
                AssortmentId = assortment.Key.GetLongValue(),
                AssortmentExtCode = assortment.ExtCode,
                AssortmentName = assortment.Name,
                AssortmentName2 = assortment.Name2,
                AssortmentName3 = assortment.Name3,
                Price = assortment.Price

            };

            // Quantities and the total are set to null after the initializer, so none of them
            // holds a value until it is filled in later.
            result.QtyFact = null;
            result.QtyNeed = null;
            result.PriceTotal = null;
            return result;


        }

        static InventoryItem FindItem(Inventory inventory, ExtCodeBarcodeData barcode)
        {
           return barcode != null ? inventory.InventoryItems.FirstOrDefault(obj => obj.AssortmentExtCode == barcode.ExtCode) : null;
        }


        static InventoryItem FindItem(Inventory inventory, SpravBarcodeData barcode)
        {
            return barcode != null ? inventory.InventoryItems.FirstOrDefault(obj => obj.AssortmentId == barcode.AssortmentId) : null;
        }

        static InventoryItem FindItem(Inventory inventory, WeightBarcodeData barcode)
        {
            // A weight barcode is matched by its external code, through the ExtCodeBarcodeData
            // overload.
            return barcode != null ? FindItem(inventory,barcode as ExtCodeBarcodeData) : null;
        }





        public static InventoryItem FindItem(this Inventory inventory, BarcodeData barcode,bool allowManualInputExtCode)
        {
            if (barcode == null)
            {
                 return null;
            }


            // The as-casts choose an overload for the barcode's runtime type. A failed cast passes
            // null, which that overload turns into a null result, so the next kind of match is
            // tried.
            var result = FindItem(inventory, barcode as SpravBarcodeData);
            if (result != null)
            {
                return result;
            }



            result = FindItem(inventory, barcode as WeightBarcodeData);

            if (result != null)
            {
                return result;
            }

            // Matching on a plain external code runs only when manual input is allowed. A barcode
            // that matched nothing above returns null when the flag is false.
            return !allowManualInputExtCode ? null : FindItem(inventory, barcode as ExtCodeBarcodeData);
        }


        public static bool IsConformToGroups(this Inventory inventory,InventoryItem inventoryItem,   Division division)
        {
            if (inventoryItem == null)
            {
                throw new ArgumentNullException("inventoryItem");
            }

            if (division == null)
            {
                throw new ArgumentNullException("division");
            }

            // An inventory without assortment groups accepts every item.
            if (!inventory.HasAssortmentGroups)
            {
                return true;
            }

            var groups = inventory.GetAssortmentGroups().ToList();
            // If groups are flagged but the list is empty, no item conforms.
            if (groups.Count < 1)
            {
                return false;
            }

            var spravDataSource = ContainerKernel.GetContainer<DAL.Abstract.IDalContainer>().ResolveSpravDataSource(division);
            // An assortment that is missing from the reference data cannot be placed in any group.
            var assFromInventoryItem = spravDataSource.GetAssortmentById(inventoryItem.AssortmentId);
            if (assFromInventoryItem == null)
            {
                return false;
            }


            var assGroupId = assFromInventoryItem.AssortmentGroupId;

            // Each pass tests the current group and then moves to its parent. For example, an item
            // in group 7 whose parent is 3, with 3 in the list, returns true on the second pass.
            // An unknown group, or a root reached without a match, returns false.
            while (true)
            {
                if (groups.Any(obj => obj.Key.GetLongValue() == assGroupId))
                {
                    return true;
                }

                var assGroup = spravDataSource.GetAssortmentGroup(assGroupId);
                if (assGroup == null)
                {
                    return false;
                }

                if (assGroup.ParentId == null)
                {
                    return false;
                }



                assGroupId = assGroup.ParentId.GetLongValue();


            }

        }
    }
}
