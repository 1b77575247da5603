/*
 * Builds a working context from application state: the division and sheet from the base context
 * plus the selected inventory. Each part is read from state, and a missing inventory throws rather
 * than yielding a partial context.
 */
using System;

using ObmeMex.Domain.Data.Inventories;

namespace ObmeMex.Contexts
{
	/// <summary>
	/// Контекст работы с описью: подразделение, ведомость и опись.
	/// </summary>
	public class InventoryContext : InventorySheetContext
	{
		/// <summary>
		/// Hides the base Create so callers get the inventory as well.
		/// </summary>
		public static new InventoryContext Create(Domain.Abstract.IState state)
		{
			if (state == null)
			{
				throw new ArgumentNullException("state");
			}
			return new InventoryContext
			{
				Division = GetDivision(state),
				InventorySheet = GetInventorySheet(state),
				Inventory = GetInventory(state)
			};
		}

		protected static Inventory GetInventory(Domain.Abstract.IState state)
		{
			if (state == null)
			{
				throw new ArgumentNullException("state");
			}
			// The inventory is stored under the "Inventory" key; an absent entry yields null and
			// becomes the error below.
			var inventory = state.GetOrDefault("Inventory", (Inventory)null);
			if (inventory == null)
			{
				throw new InvalidOperationException("Не выбрана опись с которой ведётся работа.");
			}
			return inventory;
		}

		public Inventory Inventory { get; protected set; }
	}
}
