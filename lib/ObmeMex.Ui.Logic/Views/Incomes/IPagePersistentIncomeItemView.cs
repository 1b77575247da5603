/*
 * Defines the income entry page with a search field. The view raises barcode, quantity, price and
 * sum change, VAT choice, subtract and replace events. The presenter reads the entered values and
 * writes back the item, quantities, price, sum, VAT, expected price and needed quantity. The
 * outcomes of comparisons and warnings reach the view only through dedicated setters.
 */
using System;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Incomes
{
    /// <summary>
    /// Страница ввода товаров накладной (поиск по ШК, количество, цена, сумма, НДС).
    /// </summary>
    public interface IPagePersistentIncomeItemView : IView
    {
        event EventHandler<EventArgs> BackEvent;
        event EventHandler<EventArgs> Substruct;
        event EventHandler<EventArgs> Replace;
        event EventHandler<EventArgs> QtyChanged;
        event EventHandler<EventArgs> PriceChanged;
        event EventHandler<EventArgs> SumChanged;
        event EventHandler<EventArgs> ChooseVatEvent;
        event EventHandler<BarcodeEnteredEventArgs> BarcodeEntered;

        string Barcode { get; set; }
        decimal? Qty { get; }
        decimal? Multiplier { get; }
        decimal? Price { get; }
        decimal? Sum { get; }
        decimal? SumQty { get; }
        decimal Vat { get; }

        void SetItem(IncomeItem incomeItem);
        void ClearSearchField();
        void FocusOnSearchField();
        void FocusOnQty();
        void SetMultiplier(decimal? multiplier);
        void SetQty(decimal? qty);
        void SetSummQty(decimal? qty);
        void SetPositionQty(decimal? qty);
        void SetTotalQty(decimal? qty);
        void SetPrice(decimal? price);
        void SetSumm(decimal? sum);
        void SetVat(decimal vat);
        /// <summary>
        /// Shows the expected price; the three ExpectedPrice setters below report which of three
        /// outcomes the comparison of price against it gave.
        /// </summary>
        void SetExpectedPrice(decimal? price);
        void SetQtyNeed(decimal? qty);
        /// <summary>
        /// The position quantity has its own visibility pair, separate from the price and sum
        /// controls.
        /// </summary>
        void SetPositionQtyVisible();
        void SetPositionQtyInvisible();
        void SetSumEnabled();
        void SetSumDisabled();
        void SetPriceEnabled();
        void SetPriceDisabled();
        void SetPriceVisible();
        void SetPriceInvisible();
        /// <summary>
        /// An on and off pair for a quantity warning; the condition that triggers it is decided by
        /// the caller.
        /// </summary>
        void SetQtyWarningOn();
        void SetQtyWarningOff();
        void SetExpectedPriceEquals();
        void SetExpectedPriceSmaller();
        void SetExpectedPriceBigger();
        /// <summary>
        /// The same three-way outcome applied to the total quantity, mirroring the price setters
        /// above.
        /// </summary>
        void SetTotalQtyEquals();
        void SetTotalQtySmaller();
        void SetTotalQtyBigger();
    }
}
