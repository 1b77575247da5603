using System;
using System.Collections.Generic;
using log4net;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Settings;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Extensions;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.Ui.Logic.Views.Inventories;
using ObmeMex.Domain.Extensions;

namespace ObmeMex.Presenters.Inventories
{
	/// <summary>
	/// Вью для заполнения инвентаризации.
	/// </summary>
	public class PagePersistentInventoryItemPresenter : Presenter
	{
    private static readonly ILog Log = LogManager.GetLogger(typeof(PagePersistentInventoryItemPresenter));

    private readonly IPagePersistentInventoryItemView _currentView;

    /// <summary>
    /// Set while the presenter fills the view itself, so QtyChanged does not take those writes as
    /// user input and save the item.
    /// </summary>
    private bool _ignoreQtyChanged;

    private InventoryItem _inventoryItem;

    private InventoryContext _context;

    /// <summary>
    /// Вызывается для установки фокуса на подходящем вью.
    /// </summary>
    private Action _onFocus;

    private InventoryBarcodeHelper _barcodeHelper;

    /// <summary>
    /// Quantity the item held before the current entry. Box edits are applied to this base, not to
    /// the running QtyFact: with base 5, typing 2 and then 3 stores 7 and then 8, not 10.
    /// </summary>
    private decimal _baseQty;

    /// <summary>
    /// Chooses the starting box value for a newly selected item: 0 when true, 1 when false. It is
    /// set only in the constructor and the two mode handlers, so it survives between activations.
    /// </summary>
    private bool _isPlusZero;

    /// <summary>
    /// Команда для выхода назад.
    /// </summary>
    public Command BackCommand
    {
      get; private set;
    }

    private IInventoryDataSource InventoryDataSource
    {
      // Resolved through the container on each access for the context's division, so it needs
      // _context, which Deactivate sets to null.
      get { return Container.ResolveInventoryDataSource(_context.Division); }
    }

    /// <summary>
    /// Reset only in the constructor, so the mode chosen by the user carries over to the next
    /// activation.
    /// </summary>
    private bool IsInSearchMode
    {
      get; set;
    }

    /// <values>
    /// Для текстового заголовка страницы.
    /// </values>
    public override string PageTitle
    {
      get { return "Ввод товаров"; }
    }

    private ISpravDataSource SpravDataSource
    {
      get { return Container.ResolveSpravDataSource(_context.Division); }
    }

    public override ObmeMex.Ui.Logic.ViewStates.ViewState ViewState
    {
      get { return ObmeMex.Ui.Logic.ViewStates.ViewState.PagePersistentInventoryItem; }
    }

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="currentView">текущая вью</param>
    public PagePersistentInventoryItemPresenter(IPagePersistentInventoryItemView currentView)
			:base(currentView)
    {
      if (currentView == null)
      {
        throw new ArgumentNullException("currentView");
      }

      _currentView = currentView;

      _baseQty      = 0;
      IsInSearchMode = false;
      _isPlusZero = true;

      BindViewEvents();
    }

    /// <summary>
    /// Активация формы.
    /// </summary>
    public override void Activate(ObmeMex.Ui.Logic.ViewStates.ViewState viewState)
    {
      #region Активация формы

      _ignoreQtyChanged = false;

      var isRepeatInventory = false;
      // BackCommand is chosen before the context is created, because the failure path below calls
      // MoveBack, which navigates with it.
      switch (viewState)
      {
        case ObmeMex.Ui.Logic.ViewStates.ViewState.ShowPagePersistentInventoryItem:
          BackCommand = Command.BackFromPagePersistentInventoryItem;
          break;
        case ObmeMex.Ui.Logic.ViewStates.ViewState.ShowPagePersistentInventoryRepeatItem:
          isRepeatInventory = true;
          BackCommand = Command.BackFromPagePersistentInventoryRepeatItem;
          break;
        default:
          BackCommand = Command.BackFromPagePersistentInventoryItem;
          break;
      }

      try
      {
        _context = InventoryContext.Create(State);
        _barcodeHelper = new InventoryBarcodeHelper(_context.Division);
      }
      catch (Exception ex)
      {
        Log.Error(ex.Message, ex);
        DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
        MoveBack();

        return;
      }

      // Must run before the item is read from State. In input mode it clears the current item,
      // which would otherwise drop the one just loaded.
      SetSearchMode();
      _inventoryItem = State.GetOrDefault<InventoryItem>("InventoryItem", null);

      _ignoreQtyChanged = true;

      _currentView.ClearView();
      _currentView.SetItem(_inventoryItem);
      // для последнего введённого ШК, если вьюха вернулась на данный слой страницы
      _currentView.Barcode = string.Empty;

      _ignoreQtyChanged = false;

      if (!isRepeatInventory || _inventoryItem == null)
      {
        _onFocus = () => _currentView.FocusOnSearchField();
      }
      else
      {
        // Repeat inventory: the box shows the stored QtyFact (null as 0) and the base is 0, so
        // editing the box replaces the stored amount instead of adding to it. Stored 7, box edited
        // to 5, gives QtyFact 5.
        _currentView.SetQty(_inventoryItem.QtyFact != null ? _inventoryItem.QtyFact.GetValueOrDefault() : 0);
        _baseQty = 0;
        _onFocus = () =>
                   {
                     if(IsInSearchMode)
                     {
                       _currentView.FocusOnSearchField();
                     }
                     else _currentView.FocusOnQty();
                   };
      }

      _currentView.SetMultiplier(1);
      _currentView.SetSummQty(_currentView.Qty.GetValueOrDefault()*(_currentView.Multiplier.GetValueOrDefault()));

      // Visibility changes only for OnlyShown and NotShown; any other mode leaves the view as it
      // is.
      if (Settings.PriceDisplayInventory == SettingsObject.PriceDisplayModesWithNoEdit.OnlyShown)
      {
        _currentView.SetPriceVisible();
      }

      if (Settings.PriceDisplayInventory == SettingsObject.PriceDisplayModesWithNoEdit.NotShown)
      {
        _currentView.SetPriceNotVisible();
      }

      if (_isPlusZero == false)
      {
        _currentView.SetPlusOne();
      } else
      {
        _currentView.SetPlusZero();
      }

      #endregion
    }

    /// <summary>
    /// Добавление к данным позиции инвентаризации фактического количества, 
    /// которое было введено в контрол на вью (значения поля Qty множитель учитывается) и сохранение позиции.
    /// </summary>
    /// <returns>если информация по позиции успешно добавлена и сохранена,
    /// то true, а если было какое-то исключение или данную операцию нельзя выполнять - false</returns>
    private bool AddToInventoryItem()
    {
      if (_inventoryItem == null)
      {
        DialogPresenter.ShowInfoMessage(
          "Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");

        return false;
      }

      decimal? qty;
      decimal? multiplier;
      decimal totalQty;
      if(!TryGetItemParts(out qty, out multiplier, out totalQty))
      {
         return false;                     
      }
      if (!ValidateInventoryItem(qty, multiplier, totalQty, (arg1, arg2) => arg1 + arg2))
      {
        return false;
      }

      if (!_inventoryItem.QtyFact.HasValue)
      {
        _inventoryItem.QtyFact = 0;
      }

      // Example: base 5, box 2, multiplier 6 gives 5 + 12 = 17. Every QtyChanged recomputes from
      // the same base, so the box holds this entry's whole amount, not an increment.
      _inventoryItem.QtyFact = _baseQty + totalQty;

      return SaveItem();
    }

    private void BindViewEvents()
    {
      _currentView.BackEvent += (s, e) =>
                                {
                                  // Set before leaving, so no QtyChanged raised after the back
                                  // request saves the item.
                                  _ignoreQtyChanged = true;
                                  MoveBack();
                                };

      _currentView.Substruct += (s, e) =>
                                {
                                  if (_inventoryItem == null)
                                  {
                                    DialogPresenter.ShowInfoMessage(
                                      "Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
                                  }
                                  else
                                  {
                                    if (SubstructFromInventoryItem())
                                    {
                                      // The base moves to the new QtyFact only after a successful
                                      // save, so later box edits add to the reduced amount. On
                                      // failure the base is kept.
                                      _baseQty = _inventoryItem.QtyFact.HasValue
                                                   ? _inventoryItem.QtyFact.GetValueOrDefault()
                                                   : 0;
                                    }
                                    _currentView.FocusOnSearchField();
                                  }
                                };

      _currentView.Replace += (s, e) =>
                              {
                                if (_inventoryItem == null)
                                {
                                  DialogPresenter.ShowInfoMessage(
                                    "Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
                                }
                                else
                                {
                                  if (ReplaceAtInventoryItem())
                                  {
                                    _baseQty = _inventoryItem.QtyFact.HasValue
                                                 ? _inventoryItem.QtyFact.GetValueOrDefault()
                                                 : 0;
                                  }
                                  _currentView.FocusOnSearchField();
                                }
                              };

      _currentView.BarcodeEntered += (s, e) => 
                                     {
                                          // Passes how long the entry took, in milliseconds, to
                                          // the manual-barcode check; scans pass 0 instead. The
                                          // cast drops fractions of a millisecond.
                                          if (!SelectInventoryItem(e.Barcode, (long)e.EnterPeriod.TotalMilliseconds))
                                          {
                                            _currentView.ClearSearchField();
                                            return;
                                          }

                                          // сразу попадаем в поле ввода кол-ва? только если не в режиме поиска
                                          if (!IsInSearchMode)
                                          {
                                            _currentView.FocusOnQty();
                                          }
                                        else _currentView.FocusOnSearchField();
                                     };

      _currentView.QtyChanged += (s, e) =>
                                 {
                                   if (_ignoreQtyChanged) return;

                                   // An empty quantity only zeroes the sum and then counts as 0,
                                   // which stores the base unchanged. An empty multiplier stops
                                   // here and nothing is saved.
                                   if (!_currentView.Qty.HasValue)
                                   {
                                     _currentView.SetSummQty(0);
                                   }

                                   if (!_currentView.Multiplier.HasValue)
                                   {
                                     _currentView.SetSummQty(0);
                                     return;
                                   }

                                   decimal qty = _currentView.Qty.HasValue ? _currentView.Qty.GetValueOrDefault() : 0;
                                   var multiplier = _currentView.Multiplier.HasValue ? _currentView.Multiplier.GetValueOrDefault() : 0;
                                   _currentView.SetSummQty(qty * multiplier);

                                   AddToInventoryItem();
                                 };

      _currentView.InputModeChanged += (s, e) =>
                                       {
                                         IsInSearchMode = !IsInSearchMode;
                                         SetSearchMode();
                                       };

      _currentView.PlusOneMode += (s, e) =>
      {
        _isPlusZero = false;
        _currentView.SetPlusOne();
      };

      _currentView.PlusZeroMode += (s, e) =>
      {
        _isPlusZero = true;
        _currentView.SetPlusZero();
      };
    }

    /// <summary>
    /// Признак разрешения добавлять незапланированные товары.
    /// </summary>
    /// <returns>True - разрешено добавлять незапланированные товары, иначе - false.</returns>
    private bool CanAddAssortments()
    {
      return _context.Inventory.CanAddAssortments;
    }

    /// <summary>
    /// Сканирование допустимо.
    /// </summary>
    /// <returns>True - сканирование допустимо, иначе - false.</returns>
    public override bool CanScan()
    {
      return true;
    }

    /// <summary>
    /// Очищает данные позиции инвентаризации в данном вью.
    /// </summary>
    private void ClearInventoryItem()
    {
      _ignoreQtyChanged = true;

      _inventoryItem = null;

      _currentView.SetItem(_inventoryItem);
      _currentView.SetMultiplier(1);
      _currentView.ClearView();
      _currentView.FocusOnSearchField();

      _ignoreQtyChanged = false;
    }

    /// <summary>
    /// Создаёт новую динамическую позицию инвентаризации, но не добавляет её в контекст текущей инвентаризации. 
    /// </summary>
    /// <param name="barcode">найденный ШК</param>
    /// <returns>InventoryItem - найденная или созданная позиция инвентаризации, null - по баркоду ничего не найдено</returns>
    private InventoryItem CreateInventoryItem(BarcodeData barcode)
    {
      // Kinds are tried in this order: reference-book barcode by assortment id, then weight
      // barcode by ext code, then plain ext code only when manual ext code input is allowed.
      // Weight barcodes come before that setting is checked, so they still create items when it is
      // off.
      if (barcode == null) return null;

      var item = CreateInventoryItem(barcode as SpravBarcodeData);
      if (item != null)
      {
        return item;
      }

      item = CreateInventoryItem(barcode as WeightBarcodeData);
      if (item != null)
      {
        return item;
      }

      if (!Settings.AllowInventoryManualInputExtCode)
        return null;

      return CreateInventoryItem(barcode as ExtCodeBarcodeData);
    }

    /// <summary>
    /// Создаёт новую динамическую позицию инвентаризации, но не добавляет её в контекст текущей инвентаризации.
    /// </summary>
    private InventoryItem CreateInventoryItem(SpravBarcodeData barcode)
    {
      if (barcode == null) return null;

      var assortment = SpravDataSource.GetAssortmentById(barcode.AssortmentId);
      if (assortment == null)
      {
        return null;
      }

      return _context.Inventory.CreateInventoryItem(assortment);
    }

    /// <summary>
    /// Создаёт новую динамическую позицию инвентаризации, но не добавляет её в контекст текущей инвентаризации.
    /// </summary>
    private InventoryItem CreateInventoryItem(WeightBarcodeData barcode)
    {
      if (barcode == null) return null;

      return CreateInventoryItem((ExtCodeBarcodeData)barcode);
    }

    /// <summary>
    /// Создаёт новую динамическую позицию инвентаризации, но не добавляет её в контекст текущей инвентаризации.
    /// </summary>
    private InventoryItem CreateInventoryItem(ExtCodeBarcodeData barcode)
    {
      if (barcode == null) return null;

      var assortment = SpravDataSource.GetAssortmentByExtCode(barcode.ExtCode);
      if (assortment == null)
      {
        return null;
      }

      return _context.Inventory.CreateInventoryItem(assortment);
    }

    /// <summary>
    /// Деактивация формы.
    /// </summary>
    public override void Deactivate(ObmeMex.Ui.Logic.ViewStates.ViewState viewState)
    {
      // Set first so ClearView cannot trigger a save. It stays set until the next Activate.
      _ignoreQtyChanged = true;
      _currentView.ClearView();

      _context = null;
      _inventoryItem = null;
    }

    /// <summary>
    /// Переход к странице по команде на выход через кнопку Назад.
    /// </summary>
    private void MoveBack()
    {
      State.Remove("InventoryItem");

      MoveNext(BackCommand);
    }

    protected override void OnScanEvent(ScanArgs e)
    {
      if (e.ScanData.Text != null && e.ScanData.Text.Length > 0)
      {
        _currentView.Barcode = e.ScanData.Text;
        if (!SelectInventoryItem(e.ScanData.Text, 0))
        {
          _currentView.ClearSearchField();
          return;
        }

        if (!IsInSearchMode)
        {
          _currentView.FocusOnQty();
        }
        else _currentView.FocusOnSearchField();
      }
    }

    /// <summary>
    /// Замещение существующей позиции инвентаризации суммой, которая была введена в контрол на вью,
    /// с учётом множителя из этого же контрола и сохранение позиции.
    /// </summary>
    /// <returns>если информация по позиции успешно добавлена и сохранена,
    /// то true, а если было какое-то исключение или данную операцию нельзя выполнять - false</returns>
    private bool ReplaceAtInventoryItem()
    {
      if (_inventoryItem == null)
      {
        DialogPresenter.ShowInfoMessage(
          "Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");

        return false;
      }

      decimal? qty;
      decimal? multiplier;
      decimal totalQty;
      if (!TryGetItemParts(out qty,out multiplier,out totalQty))
      {
        return false;
      }

      if (!ValidateInventoryItem(qty, multiplier, totalQty, (arg1, arg2) => arg2))
      {
        return false;
      }

      if (!_inventoryItem.QtyFact.HasValue)
      {
        _inventoryItem.QtyFact = 0;
      }

      // Example: stored 40, box 3 × multiplier 10 stores 30, whatever the base was.
      _inventoryItem.QtyFact = totalQty;

      return SaveItem();
    }

    /// <summary>
    /// Сохранение изменений текущей позиции инвентаризации.
    /// </summary>
    /// <returns>Возвращает true, если изменения позиции прошли успешно. В противном случае - false.</returns>
    private bool SaveItem()
    {
      if (_inventoryItem == null)
      {
        DialogPresenter.ShowInfoMessage(
          "Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
        _currentView.FocusOnSearchField();

        return false;
      }

      try
      {
        // A null Key means the item is not stored yet. It is inserted and then appended to the
        // inventory's list, so a failed insert leaves the list as it was.
        if (_inventoryItem.Key != null)
        {
          InventoryDataSource.UpdateInventoryItem(_inventoryItem);
        }
        else
        {
          InventoryDataSource.CreateInventoryItem(_inventoryItem);
          _context.Inventory.InventoryItems.Add(_inventoryItem);
        }
      }
      catch (Exception ex)
      {
        Log.Error("Ошибка сохранения инвентаризационной позиции.", ex);
        DialogPresenter.ShowErrorMessage("Ошибка сохранения инвентаризационной позиции.", "Внутренняя ошибка.");

        return false;
      }

      return true;
    }

    /// <summary>
    /// Выбор товара инвентаризации по введённой в режиме поиска строке.
    /// </summary>
    /// <param name="barcodeText">сам ШК в строковом представлении.</param>
    /// <param name="enterPeriodTotalMilliseconds">период ввода (сканирования) в миллисекундах. Для штрихкодов может быть 0(кроме сканирования)</param>
    /// <returns>возвращает признак того, выполнено ли действие успешно или нет</returns>
    private bool SelectInventoryItem(string barcodeText, long enterPeriodTotalMilliseconds)
    {
      bool manualBarcodeDisallowed;
      BarcodeData barcode;
      try
      {
        _baseQty = 0;
        InventoryItem item = null;
        using (new WaitCursor())
        {
          barcode = _barcodeHelper.FindBarcode(barcodeText, str => InventoryDataSource.GetBarcode(_context.Inventory.Key.GetLongValue(), str));  // извлекаем и анализируем первоначальные данные из строки
          manualBarcodeDisallowed = Settings.IsDisallowedInventoryManualBarcode(barcode, enterPeriodTotalMilliseconds);
          if (!manualBarcodeDisallowed)
          {
            item = _context.Inventory.FindItem(barcode, Settings.AllowInventoryManualInputExtCode);  // ищем позицию инвентаризации

            if (item == null && CanAddAssortments())
            {
              item = CreateInventoryItem(barcode);
            }            
          }
        }

        // Checked first, so an ext-code-only result with manual ext code input off reports this
        // reason even when manual barcode entry is refused as well.
        if (barcode.IsOnlyExtCodeData() && !Settings.AllowInventoryManualInputExtCode)
        {
          DialogPresenter.ShowErrorMessage("Товар не найден по ШК, а ручной ввод локального кода запрещён.");
          ClearInventoryItem();

          return false;
        }
        else if (manualBarcodeDisallowed)
        {
          DialogPresenter.ShowErrorMessage("Ручной ввод ШК запрещён.");
          ClearInventoryItem();

          return false;
        }

        if (item == null && !CanAddAssortments())
        {
          DialogPresenter.ShowInfoMessage(string.Format("Для строки '{0}' не удалось подобрать товар в этой описи, а добавление других товаров в эту опись запрещено.", barcode.Barcode));
          ClearInventoryItem();

          return false;
        }

        if (item == null && CanAddAssortments())
        {
          DialogPresenter.ShowInfoMessage(string.Format("Не удалось найти товар по ШК '{0}'.", barcode.Barcode));
          ClearInventoryItem();

          return false;
        }

        if (item == null || _context.Inventory.IsConformToGroups(item, _context.Division))
        {
          SetInventoryItem(barcode, item);
          if (_inventoryItem == null)
          {
            return false;
          }

          // In input mode the starting box value times the multiplier is added and saved at once,
          // so in plus-one mode a scan with multiplier 1 counts one more. In search mode the item
          // is only shown.
          if(!IsInSearchMode)
          {
            _baseQty = _inventoryItem.QtyFact.HasValue
                         ? _inventoryItem.QtyFact.GetValueOrDefault()
                         : 0;
            AddToInventoryItem();
            return true;
          } else
          {
            return true;
          }
        }

        DialogPresenter.ShowErrorMessage(
          string.Format(
            "Введённый товар '{0}' не принадлежит ни одной группе товаров, разрешённых для ввода в этой описи.",
            item.AssortmentName), "Нарушение ограничения");

        return false;
      }
      catch (Exception ex)
      {
        Log.Error("Ошибка поиска товара.", ex);
        DialogPresenter.ShowErrorMessage("Ошибка поиска товара.", "Внутренняя ошибка.");
        ClearInventoryItem();

        return false;
      }
    }

    /// <summary>
    /// Устанавливает фокус в поле поиска или в поле ввода количества по ситуации.
    /// </summary>
    public override void SetFocus()
    {
      if (_onFocus != null)
      {
        _onFocus();
      }
    }

    /// <summary>
    /// Задаёт текущую позицию инвентаризации в данном вью.
    /// </summary>
    /// <param name="barcode">в тексте найденный ШК</param>
    /// <param name="item">найденная или новая позиция инвентаризации, null - позиция не найдена переданными средствами</param>
    private void SetInventoryItem(BarcodeData barcode, InventoryItem item)
    {
      _inventoryItem = item;

      if (_inventoryItem == null)
      {
        ClearInventoryItem();
        return;
      }

      _baseQty = _inventoryItem.QtyFact.HasValue
                   ? _inventoryItem.QtyFact.GetValueOrDefault()
                   : 0;

      // Starting box value is 0 in plus-zero mode and 1 in plus-one mode; weight and supplier
      // barcodes replace it with their weight. Example: plus-one with multiplier 12 shows 1 and a
      // sum of 12.
      decimal qty = _isPlusZero ? 0 : 1;
      decimal multiplier = barcode.Multiplier;
      var weightBarcodeData = barcode as WeightBarcodeData;
      if (weightBarcodeData != null)
      {
        qty = weightBarcodeData.Weight;
      }
      var supplierBarcodeData = barcode as SupplierBarcodeData;
      if (supplierBarcodeData != null)
      {
        qty = supplierBarcodeData.Weight;
      }

      _currentView.SetItem(_inventoryItem);
      _currentView.Barcode = barcode.Barcode;

      _ignoreQtyChanged = true;
      // The finally restores the flag even if the view throws; otherwise every later box edit
      // would be ignored.
      try
      {        
        _currentView.SetQty(qty);
      }
      finally
      {
        _ignoreQtyChanged = false;
      }

      _currentView.SetMultiplier(multiplier);
      _currentView.SetSummQty(qty * multiplier);
    }

    private void SetSearchMode()
    {
      // Search mode hides the input fields. Entering input mode clears the item, so nothing is
      // added to one picked while searching. Both branches end in the search field.
      if (IsInSearchMode)
      {
        _currentView.SetInputModeText("ПОИСК");
        _currentView.SetInputNotVisible();
        _currentView.FocusOnSearchField();
      }
      else
      {
        _currentView.SetInputModeText("ВВОД");
        _currentView.SetInputVisible();
        ClearInventoryItem();
        _currentView.FocusOnSearchField();
      }
    }

    /// <summary>
    /// Вычитание от существующей позиции инвентаризации суммы, которая была введена в контрол на вью,
    /// с учётом множителя из этого же контрола и сохранение позиции.
    /// </summary>
    /// <returns>если информация по позиции успешно добавлена и сохранена,
    /// то true, а если было какое-то исключение или данную операцию нельзя выполнять - false</returns>
    private bool SubstructFromInventoryItem()
    {
      if (_inventoryItem == null)
      {
        DialogPresenter.ShowInfoMessage(
          "Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");

        return false;
      }

      decimal? qty;
      decimal? multiplier;
      decimal totalQty;
      if (!TryGetItemParts(out qty, out multiplier, out totalQty))
      {
        return false;
      }

      if (!ValidateInventoryItem(qty, multiplier, totalQty, (arg1, arg2) => arg1 - arg2))
      {
        return false;
      }
      // A result below zero is not stored. The box is set to 0 and added, so QtyFact is saved
      // equal to the base: base 3 with box 5 keeps 3. False is returned, so the caller keeps its
      // base.
      if (_baseQty - totalQty < 0)
      {
        DialogPresenter.ShowErrorMessage(
          string.Format(
            "Введённое количество {0} с учётом множителя {1} будучи вычтенным из уже имеющегося количества {2} меньше нуля. Выставлен ноль.",
            qty, multiplier, _baseQty), "Нарушение ограничения");

        _currentView.SetQty(0);
        AddToInventoryItem(); // the box's new value is taken as if typed: the view's own writes are not reported

        return false;
      }

      if (!_inventoryItem.QtyFact.HasValue)
      {
        _inventoryItem.QtyFact = 0;
      }

      _inventoryItem.QtyFact = _baseQty - totalQty;

      return SaveItem();
    }

    private bool TryGetItemParts(out decimal? qty, out decimal? multiplier, out decimal totalQty)
    {
      // Empty boxes read as 0, so an empty quantity gives a total of 0, which is accepted.
      qty = _currentView.Qty.HasValue ? _currentView.Qty.GetValueOrDefault() : 0;
      multiplier = _currentView.Multiplier.HasValue ? _currentView.Multiplier.GetValueOrDefault() : 0;
      totalQty = 0;

      try
      {
        // An overflowing decimal product throws and is caught below, and totalQty then stays 0.
        totalQty = qty.Value*multiplier.Value;
        _currentView.SetSummQty(totalQty); // the box as it is taken: a correction of it is not reported as typed
        if(totalQty >= 0)
        {
          return true;
        }
        DialogPresenter.ShowInfoMessage("Суммарное количество должно быть числом больше или равным нулю.");
        _currentView.FocusOnQty();

        return false;
      }
      catch (Exception ex)
      {
        Log.Error(string.Format("Не удалось получить произведение '{0}' и '{1}'.", qty.Value, multiplier.Value), ex);
        DialogPresenter.ShowErrorMessage(string.Format("Не удалось получить произведение '{0}' и '{1}'.", qty.Value, multiplier.Value), ex);
        _currentView.FocusOnQty();

        return false;
      }
    }

    /// <summary>
    /// Сканер используется.
    /// </summary>
    /// <returns>True, иначе - false.</returns>
    public override bool UsesScanner()
    {
      return true;
    }

    /// <summary>
    /// Валидация данных позиции инвентаризации, введённых в данный вью.
    /// </summary>
    /// <param name="qty">из поля Qty</param>
    /// <param name="multiplier">из поля Multiplier</param>
    /// <param name="totalQty">из общего кол-ва</param>
    /// <param name="additionFunc">можно использовать Add-сложение или Replace - замещение</param>
    /// <returns>True - успешная валидация. Иначе - false.</returns>
    private bool ValidateInventoryItem(decimal? qty, decimal? multiplier, decimal totalQty, Func<decimal, decimal, decimal> additionFunc)
    {
      // A maximum of 0 or less turns this check off. On overflow the box is rewritten so the
      // stored amount comes out exactly at the maximum. Example with the add rule: max 100, base
      // 90, box 3 × multiplier 6 = 18 gives 108. The box becomes 10 at multiplier 1, and QtyFact
      // is stored as 100.
      if (Settings.MaximumQuantityForInventory > 0 &&
          additionFunc(_baseQty,totalQty) > Settings.MaximumQuantityForInventory)
      {
        DialogPresenter.ShowErrorMessage(
          string.Format(
            "Введённое количество {0} с учётом множителя {1} будучи скомпонованным с уже имеющимся количеством {2} больше максимально разрешённого к вводу {3}. Выставлено максимально допустимое значение.",
            qty, multiplier, _baseQty, Settings.MaximumQuantityForInventory), "Нарушение ограничения");

        _baseQty = additionFunc(_baseQty, 0); // what the box is added to: nothing for Заменить
        _currentView.SetQty(Settings.MaximumQuantityForInventory - _baseQty);
        _currentView.SetMultiplier(1); // the box in pieces: times a packing's multiplier it overshot the maximum again, with an error each time
        AddToInventoryItem(); // the box's new value is taken as if typed: the view's own writes are not reported

        // The capped value was already saved above; false keeps the caller from saving its own
        // value.
        return false;
      }

      return true;
    }
	}
}
