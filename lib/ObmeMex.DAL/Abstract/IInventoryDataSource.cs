using System.Collections.Generic;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Domain.Data.Sprav;

namespace ObmeMex.DAL.Abstract
{
    /// <summary>
    /// Ведомости и описи подразделения (inventory.sqlite): получаются с сервера целиком, описи создаются и
    /// заполняются на терминале.
    /// </summary>
    public interface IInventoryDataSource : IDbFileDataSource
    {
        /// <summary>Все ведомости с их описями (без строк).</summary>
        IEnumerable<InventorySheet> GetInventorySheets();

        /// <summary>Заполняет строки описи и её группы товаров (группы - из справочника).</summary>
        void LoadInventory(Inventory inventory, ISpravDataSource spravDataSource);

        /// <summary>Удаляет опись с её строками, группами и штрих-кодами.</summary>
        void DeleteInventory(long inventoryId);

        /// <summary>Удаляет ведомость со всеми её описями.</summary>
        void DeleteInventorySheet(long inventorySheetId);

        /// <summary>Сумма описи: фактическое количество по цене.</summary>
        decimal GetInventoryItemSum(long inventoryId);

        /// <summary>Фактическое количество по описи.</summary>
        decimal GetInventoryItemQty(long inventoryId);

        /// <summary>Сохраняет шапку описи по её ключу.</summary>
        void UpdateInventory(Inventory inventory);

        /// <summary>Добавляет опись в её ведомость и даёт ей ключ.</summary>
        void CreateInventory(Inventory inventory);

        /// <summary>Последний номер описи, выданный на терминале.</summary>
        int GetInventoryCounter();

        void SetInventoryCounter(int value);

        void AddAssortmentGroup(Inventory inventory, AssortmentGroup assortmentGroup);

        void DeleteAssortmentGroup(Inventory inventory, AssortmentGroup assortmentGroup);

        void DeleteInventoryItem(long inventoryItemId);

        /// <summary>Штрих-код товара из данных описи, или null.</summary>
        InventoryBarcode GetBarcode(long inventoryId, string barcode);

        /// <summary>Добавляет строку в опись и даёт ей ключ.</summary>
        void CreateInventoryItem(InventoryItem inventoryItem);

        void UpdateInventoryItem(InventoryItem inventoryItem);
    }
}
