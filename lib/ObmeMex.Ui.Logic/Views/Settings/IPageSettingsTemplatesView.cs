/*
 * Contract for barcode template settings. NewTemplatePrefix and NewTemplateCodeLength hold the
 * fields for a new template. SelectedBarcodeTemplate is read-only and reports the list's current
 * row, and SetBarcodeTemplates fills that list.
 */
using System;
using System.Collections.Generic;
using ObmeMex.Domain;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic.Views.Settings
{
    public interface IPageSettingsTemplatesView : IView
    {
        event EventHandler AddEvent;

        event EventHandler BackEvent;

        event EventHandler DeleteEvent;

        event EventHandler SaveEvent;

        string NewTemplatePrefix { get; set; }

        AssortmentCodeLengths NewTemplateCodeLength { get; set; }

        BarcodeTemplate SelectedBarcodeTemplate { get; }

        void SetBarcodeTemplates(List<BarcodeTemplate> barcodeTemplates);
    }
}
