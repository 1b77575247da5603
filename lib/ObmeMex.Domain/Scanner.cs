using System;
using System.Reflection;
using ObmeMex.Domain.Data;

namespace ObmeMex.Domain
{
    /// <summary>
    /// Сканер штрих-кодов. Текущий сканер - Scanner.Current: NullScanner, пока драйвер (ScanDriver*.dll) не загружен
    /// через ActivateFrom; тогда штрих-коды вводятся с клавиатуры (или сканером в режиме клавиатуры).
    /// Драйвер - наследник Scanner с конструктором без параметров; его описание - IScannerDescriptor.
    /// </summary>
    public abstract class Scanner : IDisposable
    {
        private static readonly object Sync = new object();
        private static Scanner _current = new NullScanner();

        public static Scanner Current
        {
            get
            {
                lock (Sync)
                {
                    return _current;
                }
            }
        }

        /// <summary>Возвращает текущий сканер к NullScanner (прежний не освобождается: это делает вызывающий).</summary>
        public static void Reset()
        {
            lock (Sync)
            {
                _current = new NullScanner();
            }
        }

        /// <summary>
        /// Загружает драйвер сканера по описанию и делает его текущим.
        /// </summary>
        public static void ActivateFrom(ScannerDefinition scannerDefinition, TimeSpan timeout)
        {
            if (scannerDefinition == null) throw new ArgumentNullException("scannerDefinition");
            var assembly = Assembly.LoadFrom(scannerDefinition.PathToDriver);
            var type = assembly.GetType(scannerDefinition.TypeName, true);
            if (!typeof(Scanner).IsAssignableFrom(type))
                throw new InvalidOperationException(string.Format("Тип '{0}' не является сканером.", scannerDefinition.TypeName));
            var scanner = (Scanner)Activator.CreateInstance(type);
            scanner.Timeout = timeout;
            Scanner previous;
            lock (Sync)
            {
                previous = _current;
                _current = scanner;
            }
            previous.Dispose();
        }

        /// <summary>Отсканированные данные.</summary>
        public event EventHandler<ScanArgs> ScanEvent;

        /// <summary>Время ожидания штрих-кода после запроса сканирования.</summary>
        public TimeSpan Timeout { get; set; }

        /// <summary>Виртуальные коды клавиш, запускающих сканирование.</summary>
        public abstract int[] BarcodeKeys { get; }

        /// <summary>Идёт сканирование.</summary>
        public abstract bool IsBusy { get; }

        public abstract void Activate();

        public abstract void Deactivate();

        /// <summary>Запускает сканирование (по клавише сканирования).</summary>
        public abstract void ScanRequest();

        protected void OnScan(string text)
        {
            var handler = ScanEvent;
            if (handler != null)
                handler(this, new ScanArgs(text));
        }

        public virtual void Dispose()
        {
        }
    }
}
