namespace ObmeMex.Domain
{
    /// <summary>
    /// Сканера нет: нет клавиш сканирования, запрос сканирования ничего не делает.
    /// </summary>
    public class NullScanner : Scanner
    {
        public override int[] BarcodeKeys
        {
            get { return new int[0]; }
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
        }
    }
}
