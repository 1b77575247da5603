/*
 * Shows one of several name properties of an item in a target control, picked by which of three
 * radio buttons is checked, or four after Add4Param. Properties are read and written through
 * reflection, so the item's type does not need to be known here. The constructor hooks GotFocus on
 * the user control's direct children to remember the last focused one, and hooks the radio buttons
 * so that focusing one sends focus back to that control. Every CheckedChanged on the radio buttons
 * and every SetItem call re-runs ShowAssortmentName against the current item.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace ObmeMex.Views
{
    public sealed class DisplayNameHelper
    {
        readonly RadioButton _nameRb;
        readonly RadioButton _name2Rb;
        readonly RadioButton _name3Rb;
        /// <summary>
        /// Stays null until Add4Param is called; ShowAssortmentName checks for null before using
        /// it.
        /// </summary>
        RadioButton _name4Rb;
        readonly PropertyInfo _namePropertyInfo;
        readonly PropertyInfo _name2PropertyInfo;
        readonly PropertyInfo _name3PropertyInfo;
        PropertyInfo _name4PropertyInfo;
        readonly Control _targetControl;
        readonly PropertyInfo _targetControlTextPropertyInfo;

        /// <summary>
        /// Set by SetLastFocused. It is null until a hooked child has received focus, and until
        /// then focusing a radio button leaves focus where it is.
        /// </summary>
        Control _lastFocusedControl;
        object _item;

        public DisplayNameHelper(UserControl userControl, RadioButton nameRb, RadioButton name2Rb, RadioButton name3Rb, PropertyInfo namePropertyInfo, PropertyInfo name2PropertyInfo,
                                 PropertyInfo name3PropertyInfo, Control targetControl, PropertyInfo targetControlTextPropertyInfo)
        {
            if (userControl == null)
                throw new ArgumentNullException("userControl");
            if (nameRb == null)
                throw new ArgumentNullException("nameRb");
            if (name2Rb == null)
                throw new ArgumentNullException("name2Rb");
            if (name3Rb == null)
                throw new ArgumentNullException("name3Rb");
            if (namePropertyInfo == null)
                throw new ArgumentNullException("namePropertyInfo");
            if (name2PropertyInfo == null)
                throw new ArgumentNullException("name2PropertyInfo");
            if (name3PropertyInfo == null)
                throw new ArgumentNullException("name3PropertyInfo");
            if (targetControl == null)
                throw new ArgumentNullException("targetControl");
            if (targetControlTextPropertyInfo == null)
                throw new ArgumentNullException("targetControlTextPropertyInfo");

            _nameRb = nameRb;
            _name2Rb = name2Rb;
            _name3Rb = name3Rb;
            _namePropertyInfo = namePropertyInfo;
            _name2PropertyInfo = name2PropertyInfo;
            _name3PropertyInfo = name3PropertyInfo;
            _targetControl = targetControl;
            _targetControlTextPropertyInfo = targetControlTextPropertyInfo;

            // Only the immediate children of userControl are hooked; controls nested inside panels
            // or other containers never update _lastFocusedControl.
            foreach (Control control in userControl.Controls)
                control.GotFocus += SetLastFocused;

            nameRb.GotFocus += LooseFocusToPreviousControl;
            name2Rb.GotFocus += LooseFocusToPreviousControl;
            name3Rb.GotFocus += LooseFocusToPreviousControl;

            // Switching between radio buttons raises CheckedChanged on both the button being
            // unchecked and the one being checked, so the text is recomputed twice with the same
            // result.
            nameRb.CheckedChanged += ShowAssortmentName;
            name2Rb.CheckedChanged += ShowAssortmentName;
            name3Rb.CheckedChanged += ShowAssortmentName;
        }

        /// <summary>
        /// Adds a fourth choice after construction. Calling it again hooks the new button as well,
        /// while the earlier button keeps its subscriptions.
        /// </summary>
        public void Add4Param(RadioButton name4Rb, PropertyInfo name4PropertyInfo)
        {
            if (name4Rb == null)
                throw new ArgumentNullException("name34b");
            if (name4PropertyInfo == null)
                throw new ArgumentNullException("name4PropertyInfo");

            _name4Rb = name4Rb;
            _name4PropertyInfo = name4PropertyInfo;

            name4Rb.GotFocus += LooseFocusToPreviousControl;

            name4Rb.CheckedChanged += ShowAssortmentName;
        }

        void LooseFocusToPreviousControl(object sender, EventArgs eventArgs)
        {
            if (_lastFocusedControl != null)
            {
                _lastFocusedControl.Focus();
            }
        }

        public void SetItem(object item)
        {
            _item = item;
            // Refreshes the target right away so it shows the new item without waiting for a radio
            // button change.
            ShowAssortmentName(this, EventArgs.Empty);
        }

        void SetLastFocused(object sender, EventArgs eventArgs)
        {
            _lastFocusedControl = (Control) sender;
        }

        void ShowAssortmentName(object sender, EventArgs eventArgs)
        {
            // A null item clears the target by setting its text property to null.
            if (_item == null)
            {
                _targetControlTextPropertyInfo.SetValue(_targetControl, null, null);
            }
            else
            {
                // Precedence is first, second, fourth, then third, and the third property is also
                // the fallback; for example, with no radio button checked the value read through
                // name3PropertyInfo is shown.
                if (_nameRb.Checked)
                {
                    var value = _namePropertyInfo.GetValue(_item, null);
                    _targetControlTextPropertyInfo.SetValue(_targetControl, value, null);
                }
                else if (_name2Rb.Checked)
                {
                    var value = _name2PropertyInfo.GetValue(_item, null);
                    _targetControlTextPropertyInfo.SetValue(_targetControl, value, null);
                }
                else if (_name4Rb != null && _name4Rb.Checked)
                {
                    var value = _name4PropertyInfo.GetValue(_item, null);
                    _targetControlTextPropertyInfo.SetValue(_targetControl, value, null);
                }
                else
                {
                    var value = _name3PropertyInfo.GetValue(_item, null);
                    _targetControlTextPropertyInfo.SetValue(_targetControl, value, null);
                }
            }
        }
    }
}
