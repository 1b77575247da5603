/*
 * Runs the barcode template settings page, where templates are added, removed and saved. Activate
 * copies the stored templates into a working list and shows it. The view's Add, Delete, Save and
 * Back events all act on that list. Add checks the prefix, builds a template, rejects a prefix
 * already in use and keeps the list sorted. Save writes the whole list as one setting string. Back
 * asks for confirmation only when _settingsChanged is set, and the handlers need Activate to have
 * run first, because only Activate creates _templates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Extensions;
using ObmeMex.Domain.Settings;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Presenters.Settings
{
    /// <summary>
    /// Страница настройки шаблонов ШК. 
    /// </summary>
    public class PageSettingsTemplatesPresenter : Presenter
    {
        private readonly IPageSettingsTemplatesView _currentView;
        /// <summary>
        /// Working list that the handlers edit; it stays separate from the stored settings until
        /// Save writes it out.
        /// </summary>
        private List<BarcodeTemplate> _templates;

        private static readonly ILog Log = LogManager.GetLogger(typeof (PageSettingsTemplatesPresenter));

        /// <summary>
        /// Set by a successful add or delete and cleared by Activate; Back reads it to decide
        /// whether to ask before leaving.
        /// </summary>
        private bool _settingsChanged;

        public override string PageTitle
        {
            get { return "Шаблоны ШК"; }
        }

        public override ObmeMex.Ui.Logic.ViewStates.ViewState ViewState
        {
            get { return ObmeMex.Ui.Logic.ViewStates.ViewState.PageSettingsTemplates; }
        }

        public PageSettingsTemplatesPresenter(IPageSettingsTemplatesView currentView)
            : base(currentView)
        {
            _currentView = currentView;

            // Handlers are bound once, here, and read _templates when they fire, so Activate has
            // to have filled it by then.
            BindViewEvents();
        }

        public override void Activate(ObmeMex.Ui.Logic.ViewStates.ViewState viewState)
        {
            // A new list is filled from Settings.BarcodeTemplates, so adding to it or removing
            // from it leaves the source collection unchanged.
            _templates = new List<BarcodeTemplate>();
            _templates.AddRange(Settings.BarcodeTemplates);
            _currentView.SetBarcodeTemplates(_templates);
            // The input fields go back to defaults on each activation: an empty prefix and a
            // five-digit code length.
            _currentView.NewTemplatePrefix = string.Empty;
            _currentView.NewTemplateCodeLength = AssortmentCodeLengths.FiveDigits;

            // Cleared after the reload, so pressing Back right after opening the page leaves
            // without a question.
            _settingsChanged = false;
        }

        private void BindViewEvents()
        {
            // Save serializes the full working list with AsString, stores it under
            // SettingName.BarcodeTemplates and then navigates with Command.SettingsCanceled.
            _currentView.SaveEvent += delegate
                                          {
                                              ((IDomainContainer)Container).ResolveSettingsRepository().SetSetting(SettingName.BarcodeTemplates, _templates.AsString());

                                              MoveNext(Command.SettingsCanceled);
                                          };


            _currentView.BackEvent += delegate
                                          {
                                              // есть ли несохраненные данные настроек?
                                              if (_settingsChanged)
                                              {
                                                  const string question = "Выйти без сохранения настроек?";
                                                  const string caption = "Вопрос";

                                                  if (!DialogPresenter.ShowQuestion(question, caption))
                                                      return;
                                              }

                                              MoveNext(Command.ToPreviousView);
                                          };


            _currentView.AddEvent += delegate
                                         {
                                             // The raw text is kept, and this string, not the
                                             // parsed number, is what the new template is built
                                             // from.
                                             string newPrefixStr = _currentView.NewTemplatePrefix;

                                             #region Проверка префикса ШК

                                             const string checkMethodCaption = "Ошибка";
                                             // Only the empty string is caught here; a null value
                                             // goes on to int.Parse, which throws, and the catch
                                             // below handles it.
                                             if (newPrefixStr == string.Empty)
                                             {
                                                 const string checkMethodMessage = "Укажите префикс ШК.";

                                                 DialogPresenter.ShowInfoMessage(checkMethodMessage, checkMethodCaption);
                                                 return;
                                             }

                                             int newPrefixInt;
                                             // A parse failure of any kind, such as letters or a
                                             // value too large for int, ends in the "not a number"
                                             // message.
                                             try
                                             {
                                                 newPrefixInt = int.Parse(_currentView.NewTemplatePrefix);
                                                 // The bounds are inclusive: "9" and "100" are
                                                 // rejected, while "10", "42" and "99" pass.
                                                 if (newPrefixInt < 10 || newPrefixInt > 99)
                                                 {
                                                     const string checkMethodMessage = "Префикс ШК должен быть числом " +
                                                                                       "в диапазоне от 10 до 99 включительно.";

                                                     DialogPresenter.ShowInfoMessage(checkMethodMessage, checkMethodCaption);
                                                     return;
                                                 }
                                             }
                                             catch
                                             {
                                                 const string checkMethodMessage = "В поле префикса ШК не число.";

                                                 DialogPresenter.ShowInfoMessage(checkMethodMessage, checkMethodCaption);
                                                 return;
                                             }

                                             int newBarcodeLength = 0;
                                             // FiveDigits maps to 5 and SixDigits to 6; any other
                                             // enum value leaves the length at 0.
                                             switch (_currentView.NewTemplateCodeLength)
                                             {
                                                 case AssortmentCodeLengths.FiveDigits:
                                                     newBarcodeLength = 5;
                                                     break;
                                                 case AssortmentCodeLengths.SixDigits:
                                                     newBarcodeLength = 6;
                                                     break;
                                             }

                                             #endregion

                                             // Exceptions from building the template or from the
                                             // steps after it are logged and reported instead of
                                             // escaping the handler.
                                             try
                                             {
                                                 var barcodeTemplate = new BarcodeTemplate(newBarcodeLength, newPrefixStr);

                                                 #region Проверка по заданному префиксу ШК

                                                 const string checkPrefixCaption = "Ошибка";

                                                 // Duplicates are found by comparing Prefix values;
                                                 // for example, adding prefix 42 when 42 is already
                                                 // listed only shows the message and leaves the list
                                                 // as it was.
                                                 if (!_templates.Any(obj => obj.Prefix == barcodeTemplate.Prefix))
                                                 {
                                                     _templates.Add(barcodeTemplate);
                                                     // Sorting by TemplateStr with an invariant-culture
                                                     // comparison keeps the shown order the same whatever
                                                     // the current culture.
                                                     _templates.Sort(
                                                         (t1, t2) =>
                                                         string.Compare(t1.TemplateStr, t2.TemplateStr, StringComparison.InvariantCulture));
                                                     // The prefix field is cleared only after a
                                                     // successful add, and the chosen code length is kept
                                                     // for the next entry.
                                                     _currentView.NewTemplatePrefix = string.Empty;
                                                     _currentView.SetBarcodeTemplates(_templates);

                                                     // Marked as changed only after a template was really
                                                     // added, so rejected input does not trigger the exit
                                                     // question.
                                                     _settingsChanged = true;
                                                 }
                                                 else
                                                 {
                                                     const string checkPrefixMessage = "Заданный префикс ШК уже используется, повторно его добавить нельзя.";

                                                     DialogPresenter.ShowInfoMessage(checkPrefixMessage, checkPrefixCaption);
                                                 }
                                                 #endregion

                                             }
                                             catch (Exception ex)
                                             {
                                                 const string message = "Ошибка добавления нового шаблона.";
                                                 // The exception is written to the log together with
                                                 // the message text.
                                                 Log.Error(message, ex);

                                                 const string caption = "Ошибка";
                                                 DialogPresenter.ShowInfoMessage("В поле префикса ШК не число.", caption);
                                             }
                                         };

            _currentView.DeleteEvent += delegate
                                            {
                                                BarcodeTemplate barcodeTemplate = _currentView.SelectedBarcodeTemplate;
                                                // With nothing selected the handler does nothing, so
                                                // there is no question and no change.
                                                if (barcodeTemplate == null)
                                                    return;

                                                var question = string.Format("Вы действительно хотите удалить шаблон '{0}'?", barcodeTemplate.TemplateStr);
                                                const string caption = "Вопрос";

                                                // The question names the template by its
                                                // TemplateStr; declining it leaves the list
                                                // untouched.
                                                if (!DialogPresenter.ShowQuestion(question, caption))
                                                    return;

                                                // The selected item is removed from the working
                                                // list, the view is refreshed, and the page is
                                                // marked changed; nothing is stored until Save.
                                                _templates.Remove(barcodeTemplate);
                                                _currentView.SetBarcodeTemplates(_templates);

                                                _settingsChanged = true;
                                            };
        }

        /// <summary>
        /// Nothing happens on deactivation; the working list and the flag stay as they are until
        /// the next Activate replaces them.
        /// </summary>
        public override void Deactivate(ObmeMex.Ui.Logic.ViewStates.ViewState viewState)
        {
        }
    }
}
