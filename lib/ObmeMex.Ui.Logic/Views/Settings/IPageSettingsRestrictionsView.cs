/*
 * Contract for quantity restriction settings. Two drop-downs are filled from lists of
 * DropDownListElement, and each choice is read and set as an int.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Settings
{
    public interface IPageSettingsRestrictionsView : IView
    {
        event EventHandler SaveEvent;

        event EventHandler BackEvent;

        int QuantityControlIndividualSelected { get; set; }

        int QuantityControlWeightSelected { get; set; }

        void SetQuantityControlIndividualElements(List<DropDownListElement> elements);

        void SetQuantityControlWeightElements(List<DropDownListElement> elements);
    }
}
