/*
 * Drives the outgo settings screen. Activate fills the view's drop-down lists, flags and
 * header-field list from the current settings, and Save validates the view, then writes every
 * value back through the settings repository. Drop-down choices are matched to settings by integer
 * id, which is the enum value cast to int. Activate also takes a snapshot of the header fields,
 * and HaveSettingsChanged compares against it when the user goes back, so Activate must run before
 * Back is handled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using log4net;

using ObmeMex.Domain;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Domain.Settings;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Settings;

using ViewState = ObmeMex.Ui.Logic.ViewStates.ViewState;

namespace ObmeMex.Presenters.Settings
{
	/// <summary>
	/// Презентер экрана настроек расходов.
	/// </summary>
	public class PageSettingsOutgoPresenter : Presenter
	{
		#region Fields

		private static readonly ILog Log = LogManager.GetLogger(typeof(PageSettingsOutgoPresenter));
		/// <summary>
		/// These are fixed option lists built once in the constructor. Each element's Id is an enum
		/// value cast to int, which is how Activate picks the current item and how SaveEvent stores
		/// the choice.
		/// </summary>
		private readonly List<DropDownListElement> _outgoesShowModeElements;
		private readonly List<DropDownListElement> _outgoItemsShowModeElements;
		private readonly List<DropDownListElement> _defaultQtyModeElements;
		private readonly IPageSettingsOutgoView _currentView;
		/// <summary>
		/// Holds the header fields as loaded in Activate; HaveSettingsChanged compares the view's
		/// fields against this list. It is refilled on each activation rather than replaced.
		/// </summary>
		private readonly IList<OutgoHeaderField> _outgoHeaderFields;
		private readonly List<DropDownListElement> _defaultNewQtyElements;
		#endregion

		#region Constructors

		public PageSettingsOutgoPresenter(IPageSettingsOutgoView currentView)
			: base(currentView)
		{
			this._currentView = currentView;
			this._outgoesShowModeElements = new List<DropDownListElement>
				{
					new DropDownListElement((int)OutgoesShowMode.Select, "Список"),
					new DropDownListElement((int)OutgoesShowMode.SelectTable, "Список со столбцами")
				};
			this._outgoItemsShowModeElements = new List<DropDownListElement>
				{
					new DropDownListElement((int)OutgoItemsShowMode.Select, "Список"),
					new DropDownListElement((int)OutgoItemsShowMode.Grid, "Таблица")
				};
			this._defaultQtyModeElements = new List<DropDownListElement>
				{
					new DropDownListElement((int)OutgoDefaultQtyMode.Replace, "Замена"),
					new DropDownListElement((int)OutgoDefaultQtyMode.IncreaseByBarcodeMultiplier, "Сложение"),
					new DropDownListElement((int)OutgoDefaultQtyMode.IncreaseByBarcodeMultiplierFast, "Быстрое сложение"),
					new DropDownListElement((int)OutgoDefaultQtyMode.DecreaseByBarcodeMultiplierOnce, "Однократное вычитание"),
					new DropDownListElement((int)OutgoDefaultQtyMode.DecreaseByBarcodeMultiplier, "Постоянное вычитание")
				};
			// These ids are the OutgoItemsShowMode Select and Grid values cast to int, with the
			// labels "1" and "0". Activate and SaveEvent match OutgoItemDefaultNewQty against
			// these same ids.
			_defaultNewQtyElements = new List<DropDownListElement>
				{
					new DropDownListElement((int)OutgoItemsShowMode.Select, "1"),
					new DropDownListElement((int)OutgoItemsShowMode.Grid, "0")
				};
			_outgoHeaderFields = new List<OutgoHeaderField>();
			// Handlers are attached once per presenter instance, not on each activation.
			BindViewEvents();
		}

		#endregion

		public override string PageTitle
		{
			get { return "Настройки расходов"; }
		}

		public override ViewState ViewState
		{
			get { return ViewState.SettingsOutgo; }
		}

		public override void Activate(ViewState viewState)
		{
			this._currentView.MaximumQuantityForOutgoing =
				this.Settings.MaximimQuantityForOutgoing.ToString(CultureInfo.InvariantCulture);
			this._currentView.SetOutgoItemsShowMode(this._outgoItemsShowModeElements);
			// If a stored setting id matches no element, FirstOrDefault leaves that view selection
			// null. HaveSettingsChanged then reports a change, and for the two show modes and the
			// quantity mode ValidateView blocks saving until a value is picked.
			this._currentView.OutgoItemsShowMode = this._outgoItemsShowModeElements.FirstOrDefault(
				obj => obj.Id == (int)this.Settings.OutgoItemsShowMode);
			this._currentView.SetOutgoesShowMode(this._outgoesShowModeElements);
			this._currentView.OutgoesShowMode = this._outgoesShowModeElements.FirstOrDefault(
				obj => obj.Id == (int)this.Settings.OutgoesShowMode);
			this._currentView.SetDefaultQtyModes(this._defaultQtyModeElements);
			this._currentView.DefaultQtyMode = this._defaultQtyModeElements.FirstOrDefault(
				obj => obj.Id == (int)this.Settings.OutgoDefaultQtyMode);
			this._currentView.SetDefaultNewItemQty(this._defaultNewQtyElements);
			this._currentView.NewItemQty = this._defaultNewQtyElements.FirstOrDefault(
				obj => obj.Id == (int)this.Settings.OutgoItemDefaultNewQty);
			this._currentView.AllowManualInputBarcode = this.Settings.AllowOutgoManualInputBarcode;
			this._currentView.AllowManualInputExtCode = this.Settings.AllowOutgoManualInputExtCode;
			// The list is cleared before refilling so that repeated activations do not stack
			// duplicate entries.
			this._outgoHeaderFields.Clear();
			foreach (var outgoHeaderField in this.Settings.OutgoHeaderFields)
			{
				this._outgoHeaderFields.Add(outgoHeaderField);
			}
			this._currentView.SetOutgoHeaderFields(_outgoHeaderFields);
		}

		private void BindViewEvents()
		{
			this._currentView.SaveEvent += (s, e) =>
				{
					var repository = this.Container.ResolveSettingsRepository();
					// Validation runs before any write, so an invalid view stores nothing and the
					// screen stays open.
					if (!ValidateView())
					{
						return;
					}
					try
					{
						// Сохранение настроек.
						DataConversion.TryConvert(this._currentView.MaximumQuantityForOutgoing, out decimal maximum);
						// ValidateView has already confirmed that this text parses to a
						// non-negative decimal, so the TryConvert result is not checked again. The
						// value is written back in invariant form, such as "12.5".
						repository.SetSetting(SettingName.MaximimQuantityForOutgoing,
						                      maximum.ToString(CultureInfo.InvariantCulture));
						repository.SetSetting(SettingName.OutgoesShowMode,
						                      this._currentView.OutgoesShowMode.Id.ToString(CultureInfo.InvariantCulture));
						repository.SetSetting(SettingName.OutgoItemsShowMode,
						                      this._currentView.OutgoItemsShowMode.Id.ToString(CultureInfo.InvariantCulture));
						repository.SetSetting(SettingName.OutgoDefaultQtyMode,
						                      this._currentView.DefaultQtyMode.Id.ToString(CultureInfo.InvariantCulture));
						repository.SetSetting(SettingName.AllowOutgoManualInputBarcode,
						                      this._currentView.AllowManualInputBarcode
						                                      .ToString(CultureInfo.InvariantCulture));
						repository.SetSetting(SettingName.AllowOutgoManualInputExtCode,
						                      this._currentView.AllowManualInputExtCode
						                                      .ToString(CultureInfo.InvariantCulture));
						repository.SetSetting(SettingName.OutgoItemDefaultNewQty,
						                      this._currentView.NewItemQty.Id.ToString(CultureInfo.InvariantCulture));
						// Each header field is written as two keys, one for IsUsed and one for
						// SortOrder.
						foreach (var outgoHeaderField in _currentView.OutgoHeaderFields)
						{
							SaveOutgoHeaderField(repository, outgoHeaderField);
						}
					}
					catch (Exception ex)
					{
						// An exception during writing is shown and logged. Settings written before
						// it stay written, and control still falls through to the rebuild and
						// navigation below.
						this.DialogPresenter.ShowErrorMessage("Ошибка сохранения настроек.");
						Log.Error("Ошибка сохранения настроек.", ex);
					}
					// The state machine is rebuilt after saving, then navigation goes back with
					// GoBack.
					this.Container.ResolveViewStateMachine().Rebuild();
					this.MoveNext(Command.GoBack);
				};
			this._currentView.BackEvent += (s, e) =>
				{
					// Back leaves without a prompt only when nothing differs from the loaded
					// values; if the user declines the question, the screen stays open.
					if (HaveSettingsChanged
					    && !this.DialogPresenter.ShowQuestion("Выйти без сохранения настроек?", "Вопрос"))
					{
						return;
					}
					this.MoveNext(Command.GoBack2);
				};
		}

		public override void Deactivate(ViewState viewState)
		{
		}

		/// <summary>
		/// Compares each view value with the current Settings, and a null selection in any
		/// drop-down counts as a change. The maximum is compared as text, so a setting of 10
		/// against view text "10.0" counts as changed. Header fields are checked against the
		/// Activate snapshot one field kind at a time.
		/// </summary>
		private bool HaveSettingsChanged
		{
			get
				{
					if (this._currentView.MaximumQuantityForOutgoing
					    != this.Settings.MaximimQuantityForOutgoing.ToString(CultureInfo.InvariantCulture)
					    || this._currentView.OutgoItemsShowMode == null
					    || this._currentView.OutgoItemsShowMode.Id != (int)this.Settings.OutgoItemsShowMode
					    || this._currentView.OutgoesShowMode == null
					    || this._currentView.OutgoesShowMode.Id != (int)this.Settings.OutgoesShowMode
					    || this._currentView.DefaultQtyMode == null
					    || this._currentView.DefaultQtyMode.Id != (int)this.Settings.OutgoDefaultQtyMode
					    || this._currentView.AllowManualInputBarcode != this.Settings.AllowOutgoManualInputBarcode
					    || this._currentView.AllowManualInputExtCode != this.Settings.AllowOutgoManualInputExtCode
					    || this._currentView.NewItemQty == null
					    || this._currentView.NewItemQty.Id != (int)this.Settings.OutgoItemDefaultNewQty)
					{
						return true;
					}
					if (IsChanged(OutgoHeaderFields.Num))
					{
						return true;
					}
					if (IsChanged(OutgoHeaderFields.Date))
					{
						return true;
					}
					if (IsChanged(OutgoHeaderFields.Supply))
					{
						return true;
					}
					if (IsChanged(OutgoHeaderFields.Status))
					{
						return true;
					}
					if (IsChanged(OutgoHeaderFields.Address))
					{
						return true;
					}
					if (IsChanged(OutgoHeaderFields.ContragentCode))
					{
						return true;
					}
					return false;
				}
		}

		/// <summary>
		/// First throws InvalidOperationException if either the snapshot or the view list has no
		/// entry for this field kind. If there are duplicates, only the first entry of each list is
		/// compared, and only by IsUsed and SortOrder.
		/// </summary>
		private bool IsChanged(OutgoHeaderFields outgoHeaderFields)
		{
			return IsChanged(
				this._outgoHeaderFields.First(o => o.Field == outgoHeaderFields),
				this._currentView.OutgoHeaderFields.First(o => o.Field == outgoHeaderFields));
		}

		private bool IsChanged(OutgoHeaderField left, OutgoHeaderField right)
		{
			if (left.IsUsed != right.IsUsed)
			{
				return true;
			}
			if (left.SortOrder != right.SortOrder)
			{
				return true;
			}
			return false;
		}

		private void SaveOutgoHeaderField(ISettingsRepository repository, OutgoHeaderField outgoHeaderField)
		{
			// Keys are built from the enum name: field Num gives "OutgoHeader_Num_IsUsed" and
			// "OutgoHeader_Num_SortOrder". Booleans are stored as "True" or "False".
			repository.SetSetting(string.Format("OutgoHeader_{0}_IsUsed", outgoHeaderField.Field.ToString()),
				      outgoHeaderField.IsUsed.ToString(CultureInfo.InvariantCulture));
			repository.SetSetting(string.Format("OutgoHeader_{0}_SortOrder", outgoHeaderField.Field.ToString()),
				      outgoHeaderField.SortOrder.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Runs the checks in a fixed order and shows only the message for the first failure. The
		/// maximum quantity must parse as a decimal of at least 0, each of the three mode
		/// drop-downs must have a selection, and at least one header field must be marked used. Any
		/// exception during the checks shows the maximum-quantity message.
		/// </summary>
		private bool ValidateView()
		{
			try 
			{ 
				if (DataConversion.TryConvert(this._currentView.MaximumQuantityForOutgoing, out decimal maximum) && maximum >= 0)
				{
					if (this._currentView.OutgoesShowMode == null)
					{
						this.DialogPresenter.ShowInfoMessage("Не указан режим отображения заголовков документов.", "Ошибка");
						return false;
					}
					if (this._currentView.OutgoItemsShowMode == null)
					{
						this.DialogPresenter.ShowInfoMessage("Не указан режим отображения товарных частей расходов.",
						                                     "Ошибка");
						return false;
					}
					if (this._currentView.DefaultQtyMode == null)
					{
						this.DialogPresenter.ShowInfoMessage("Не указан режим работы с количеством по-умолчанию.",
						                                     "Ошибка");
						return false;
					}
					// An empty header-field list fails here just as one with every field unused
					// does.
					if (this._currentView.OutgoHeaderFields.Count(o => o.IsUsed) > 0)
					{
						return true;
					}
					this.DialogPresenter.ShowInfoMessage(
						"Необходимо выбрать как минимум одно поле заголовка документа для вывода.", "Ошибка");
					return false;
				}
				this.DialogPresenter.ShowInfoMessage(
					"Максимальное количество товара в накладной должно быть положительным числом, либо нулём.", "Ошибка");
				return false;
			}
			catch
			{
				this.DialogPresenter.ShowInfoMessage(
					"Максимальное количество товара в накладной должно быть положительным числом, либо нулём.", "Ошибка");
				return false;
			}
		}
	}
}
