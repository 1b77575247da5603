/*
 * Builds a division context that also carries the inventory sheet currently being worked on,
 * reading both from the shared state; creation fails instead of producing a context without a
 * sheet.
 */
using System;

using ObmeMex.Domain.Data.Inventories;

namespace ObmeMex.Contexts
{
	public class InventorySheetContext : DivisionContext
	{
		public static InventorySheetContext Create(Domain.Abstract.IState state)
		{
			if (state == null)
			{
				throw new ArgumentNullException("state");
			}
			return new InventorySheetContext
			{
				Division = GetDivision(state),
				InventorySheet = GetInventorySheet(state)
			};
		}

		protected static InventorySheet GetInventorySheet(Domain.Abstract.IState state)
		{
			if (state == null)
			{
				throw new ArgumentNullException("state");
			}
			var inventorySheet = state.GetOrDefault("InventorySheet", (InventorySheet)null);
			// A missing entry under the "InventorySheet" key, or a null stored there, throws
			// InvalidOperationException, so callers never get a context with a null sheet.
			if (inventorySheet == null)
			{
				throw new InvalidOperationException("Не выбрана ведомость с которой ведётся работа.");
			}
			return inventorySheet;
		}

		public InventorySheet InventorySheet { get; protected set; }
	}
}
