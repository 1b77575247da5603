/*
 * Contract for the outgoing invoice settings page. Four drop-downs are filled through their Set
 * methods, and each choice is read back as a DropDownListElement. The maximum quantity is a raw
 * string. The header fields go in through SetOutgoHeaderFields and come back through the read-only
 * OutgoHeaderFields collection, so the caller cannot add or remove entries through that property.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Settings
{
    public interface IPageSettingsOutgoView : IView
    {
        event EventHandler SaveEvent;

        event EventHandler BackEvent;

        string MaximumQuantityForOutgoing { get; set; }

        DropDownListElement OutgoItemsShowMode { get; set; }

        DropDownListElement OutgoesShowMode { get; set; }

        DropDownListElement DefaultQtyMode { get; set; }

        DropDownListElement NewItemQty { get; set; }

        bool AllowManualInputBarcode { get; set; }

        bool AllowManualInputExtCode { get; set; }

        /// <summary>The header fields as edited on the page (copies of those set).</summary>
        ReadOnlyCollection<OutgoHeaderField> OutgoHeaderFields { get; }

        void SetOutgoItemsShowMode(IEnumerable<DropDownListElement> elements);

        void SetOutgoesShowMode(IEnumerable<DropDownListElement> elements);

        void SetDefaultQtyModes(IEnumerable<DropDownListElement> elements);

        void SetDefaultNewItemQty(IEnumerable<DropDownListElement> elements);

        void SetOutgoHeaderFields(IEnumerable<OutgoHeaderField> outgoHeaderFields);
    }
}
