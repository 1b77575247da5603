using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using ObmeMex.Ui.Logic;
using Xunit;

namespace ObmeMex.Tests.UiLogic
{
    /// <summary>The quantity/price boxes of the goods-input pages, as their views use them through the behaviour.</summary>
    [Collection("ContainerKernel")] // a tap sets Mono's mouse state, and Mono's text boxes aren't made on two threads at once
    public class TextBoxBehaviourTests : IDisposable
    {
        private sealed class Box : TextBox
        {
            /// <summary>Types text as a keyboard (or a keyboard-wedge scanner) does, over the text if it is selected, ending with Enter.</summary>
            public void Type(string text, bool enter = true)
            {
                // A key-down precedes the text change, as with a real key; D1 is sent whatever
                // text is typed.
                OnKeyDown(new KeyEventArgs(Keys.D1));
                // The text is replaced only when all of it is selected; with no selection or only
                // part selected, the typed text is appended.
                Text = SelectionLength > 0 && SelectionLength == TextLength ? text : Text + text;
                if (!enter)
                    return;
                // Enter's down and up end the entry, the way a scanner ends its code.
                OnKeyDown(new KeyEventArgs(Keys.Enter));
                OnKeyUp(new KeyEventArgs(Keys.Enter));
            }

            public void LoseFocus()
            {
                OnLostFocus(EventArgs.Empty);
            }

            /// <summary>Loses the focus to a tap: under Mono the focus moves at mouse-down, before the tapped button's click.</summary>
            public void LoseFocusToTap()
            {
                // The type and field are looked up by name in the Windows Forms assembly; where
                // either is absent, a null is returned and this line throws.
                var mouse = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("MouseState", BindingFlags.Static | BindingFlags.NonPublic);
                // The left button is held while the focus is lost, as at a tap's mouse-down.
                mouse.SetValue(null, MouseButtons.Left);
                try
                {
                    LoseFocus();
                }
                finally
                {
                    // Reset in finally so later tests never see a pressed button.
                    mouse.SetValue(null, MouseButtons.None);
                }
            }
        }

        private readonly Box _box = new Box();
        private readonly List<string> _changes = new List<string>();
        private readonly List<string> _barcodes = new List<string>();
        private TextBoxBehaviour _behaviour;

        private void Create(bool scanner)
        {
            _behaviour = scanner
                             ? new ScannerTextBoxBehaviourFactory().Create(_box)
                             : new DefaultTextBoxBehaviourFactory().Create(_box);
            _behaviour.TextChanged += (s, e) => _changes.Add(_behaviour.Text);
            _behaviour.Barcode += (s, e) => _barcodes.Add(e.Barcode);
        }

        public void Dispose()
        {
            // Null when a test never called Create.
            if (_behaviour != null)
                _behaviour.Dispose();
            _box.Dispose();
        }

        [Fact]
        public void Scanner_BarcodeTypedOverTheQuantity_IsReportedWholeAfterTheViewsEnterAndQuantityKept()
        {
            Create(true);
            _behaviour.Text = "1";
            // The view's own KeyUp handler logs into the same list, so the assert checks that the
            // barcode is reported after it.
            _box.KeyUp += (s, e) => _barcodes.Add("the view's Enter");

            // With all selected, the scanned code replaces "1" in the box.
            _box.SelectAll();
            _box.Type("1460123400009");

            Assert.Equal(new[] { "the view's Enter", "1460123400009" }, _barcodes);
            Assert.Empty(_changes);
            // The scan leaves the quantity it was typed over unchanged and unreported.
            Assert.Equal("1", _behaviour.Text);
        }

        [Fact]
        public void Scanner_BarcodeAppendedToQuantity_OnlyTheAppendedPartIsTheBarcode()
        {
            Create(true);
            _behaviour.Text = "15";
            _changes.Clear();

            _box.Type("46070012");

            Assert.Equal(new[] { "46070012" }, _barcodes);
            Assert.Empty(_changes);
            // The appended digits are not left in the box; it shows the quantity again.
            Assert.Equal("15", _box.Text);
        }

        [Fact]
        public void Scanner_QuantityTyped_IsTakenOnlyWhenFinished()
        {
            Create(true);

            // Without Enter or focus loss, typed text is not taken.
            _box.Type("12", false);
            Assert.Empty(_changes);

            _box.Type("5");
            _box.Type(".75", false);
            _box.LoseFocus();

            // "125" is taken at Enter; "125.75" is taken when the focus is lost.
            Assert.Equal(new[] { "125", "125.75" }, _changes);
            Assert.Empty(_barcodes);
        }

        [Theory]
        [InlineData("1234567")]      // shorter than any barcode
        [InlineData("12345.678")]    // a long number with its separator
        [InlineData("1 234 567 8")]
        public void Scanner_TextThatIsNoBarcode_IsAQuantity(string typed)
        {
            Create(true);

            _box.Type(typed);

            Assert.Equal(new[] { typed }, _changes);
            Assert.Empty(_barcodes);
        }

        [Fact]
        public void Scanner_TextSetOrReadByTheView_IsNotReportedNorTakenAgain()
        {
            Create(true);

            // Text set or read through the behaviour is never reported as a change.
            _behaviour.Text = "3";
            _box.Type(string.Empty);
            _box.LoseFocus();
            _behaviour.Text = string.Empty;
            _box.Type("5", false); // read by a button of the page (Вычесть) before the box lost the focus
            Assert.Equal("5", _behaviour.Text);
            _box.LoseFocus();

            Assert.Empty(_changes);
        }

        [Fact]
        public void Scanner_TextLeftByATap_IsTakenBeforeTheButtonsClickUsesAnotherBoxUnlessTheClickReadIt()
        {
            Create(true);
            using (var qtyBox = new Box())
            using (var qty = new ScannerTextBoxBehaviourFactory().Create(qtyBox))
            {
                _behaviour.Text = "80";
                _box.SelectAll();
                _box.Type("75", false); // a price, then a tap on Заменить, whose click reads and sets the quantity box
                _box.LoseFocusToTap();
                Assert.Empty(_changes);
                Assert.Equal(string.Empty, qty.Text);
                Assert.Equal(new[] { "75" }, _changes);

                _box.SelectAll();
                _box.Type("5", false); // read by the click (Вычесть), as the quantity box is
                _box.LoseFocusToTap();
                Assert.Equal("5", _behaviour.Text);
                qty.Text = "2";
                Assert.Equal(new[] { "75" }, _changes);
            }
        }

        [Fact]
        public void Default_EveryChangeTheUserMakesIsReportedAndNoBarcodeIsLookedFor()
        {
            Create(false);

            // The default behaviour reports each change at once, with or without Enter, and the
            // whole text each time.
            _box.Type("4", false);
            _box.Type("607001234567");
            // Text set through the behaviour is not reported here either.
            _behaviour.Text = "1";

            Assert.Equal(new[] { "4", "4607001234567" }, _changes);
            Assert.Empty(_barcodes);
        }

        [Fact]
        public void Disposed_BehaviourNoLongerReports()
        {
            Create(true);
            // After Dispose, neither typing nor Enter raises any event.
            _behaviour.Dispose();

            _box.Type("4607001234567");
            _box.Type("1");

            Assert.Empty(_barcodes);
            Assert.Empty(_changes);
        }
    }
}
