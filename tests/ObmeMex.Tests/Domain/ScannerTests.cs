/*
 * Checks that a scanner driver is loaded from a ScannerDefinition by assembly path and type name,
 * becomes Scanner.Current with the given timeout, and that Reset returns Current to the
 * NullScanner. The driver used is TestDriverScanner, which lives in the test assembly and raises a
 * fixed barcode synchronously on ScanRequest.
 */
using System;
using ObmeMex.Domain;
using ObmeMex.Domain.Data;
using Xunit;

namespace ObmeMex.Tests.CoreDomain
{
    /// <summary>A driver as a ScanDriver*.dll holds it: a Scanner with a parameterless constructor.</summary>
    public class TestDriverScanner : Scanner
    {
        public override int[] BarcodeKeys
        {
            get { return new[] { 0xC1 }; }
        }

        public override bool IsBusy
        {
            get { return false; }
        }

        public override void Activate()
        {
        }

        public override void Deactivate()
        {
        }

        public override void ScanRequest()
        {
            // OnScan raises ScanEvent before ScanRequest returns, so the test can check the
            // captured text straight after the call.
            OnScan("4600000000017");
        }
    }

    /// <summary>Tests that set Scanner.Current (or ContainerKernel: the program's tests reset the scanner) belong to this
    /// collection, so that they do not run together.</summary>
    [Collection("ContainerKernel")]
    public class ScannerTests
    {
        [Fact]
        public void ADriverIsLoadedFromItsDefinitionAndResetBringsBackTheNullScanner()
        {
            var definition = new ScannerDefinition("Тест|сканер", "", typeof(TestDriverScanner).Assembly.Location, typeof(TestDriverScanner).FullName);
            ScannerDefinition parsed;
            // Save and TryParse must round-trip the definition, including a name that contains
            // "|".
            Assert.True(ScannerDefinition.TryParse(ScannerDefinition.Save(definition), out parsed));
            try
            {
                Scanner.ActivateFrom(parsed, TimeSpan.FromSeconds(3));
                var scanner = Scanner.Current;
                string scanned = null;
                scanner.ScanEvent += (s, e) => scanned = e.ScanData.Text;
                scanner.ScanRequest();

                Assert.IsType<TestDriverScanner>(scanner);
                Assert.Equal(TimeSpan.FromSeconds(3), scanner.Timeout);
                Assert.Equal("4600000000017", scanned);
            }
            finally
            {
                // Reset runs in finally so that a failed assertion does not leave the test driver
                // as Current for other tests in the collection.
                Scanner.Reset();
            }
            Assert.IsType<NullScanner>(Scanner.Current);
            Assert.Empty(Scanner.Current.BarcodeKeys);
        }

        [Fact]
        public void ADefinitionOfAMissingTypeIsNotActivated()
        {
            var definition = new ScannerDefinition("x", "", typeof(TestDriverScanner).Assembly.Location, "No.Such.Scanner");
            // A type name missing from the assembly must throw and leave Current as the
            // NullScanner. Text not in the saved form must fail TryParse.
            Assert.ThrowsAny<Exception>(() => Scanner.ActivateFrom(definition, TimeSpan.FromSeconds(1)));
            Assert.IsType<NullScanner>(Scanner.Current);
            ScannerDefinition parsed;
            Assert.False(ScannerDefinition.TryParse("not a definition", out parsed));
        }
    }
}
