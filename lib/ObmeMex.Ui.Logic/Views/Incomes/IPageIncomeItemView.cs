/*
 * Defines the goods entry page for an income. The view raises barcode, quantity, price and sum
 * change, VAT choice, save and quantity-mode events. The presenter reads quantity, multiplier,
 * price, sum and VAT back, then writes the item, values, totals and field states. The presenter
 * sets one of four quantity modes: replace, add, subtract or continuous subtract.
 */
using System;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Incomes
{
    /// <summary>
    /// Страница ввода товаров с режимами количества (замена, сложение, вычитание).
    /// </summary>
    public interface IPageIncomeItemView : IView
    {
        event EventHandler<EventArgs> BackEvent;
        event EventHandler<EventArgs> SaveEvent;
        /// <summary>
        /// The same mode control has a short and a long variant, so the presenter gets two separate
        /// handlers.
        /// </summary>
        event EventHandler<EventArgs> ChangeQuantityModeEvent;
        event EventHandler<EventArgs> ChangeQuantityModeLongEvent;
        event EventHandler<EventArgs> QtyChanged;
        event EventHandler<EventArgs> PriceChanged;
        event EventHandler<EventArgs> SumChanged;
        event EventHandler<EventArgs> ChooseVatEvent;
        event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        string Barcode { get; set; }
        /// <summary>
        /// Null stands for no value in the field; Vat alone is non-nullable, so it always yields a
        /// number.
        /// </summary>
        decimal? Qty { get; }
        decimal? Multiplier { get; }
        decimal? Price { get; }
        decimal? Sum { get; }
        decimal? SumQty { get; }
        decimal Vat { get; }

        void SetReplaceMode();
        void SetAdditionMode();
        void SetSubstructionMode();
        void SetContinuousSubstructionMode();
        void SetItem(IncomeItem incomeItem);
        void FocusOnBarcode();
        void FocusOnQty();
        void SetQty(decimal? qty);
        void SetMultiplier(decimal? multiplier);
        void SetPrice(decimal? price);
        void SetSumm(decimal? sum);
        void SetSummQty(decimal? qty);
        void SetTotalQty(decimal? qty);
        void SetVat(decimal vat);
        /// <summary>
        /// Enabled state and visibility are set by separate calls, so price or sum can be shown yet
        /// not editable.
        /// </summary>
        void SetSumEnabled();
        void SetSumDisabled();
        void SetPriceEnabled();
        void SetPriceDisabled();
        void SetPriceVisible();
        void SetPriceInvisible();
    }
}
