/*
 * Describes one header column of the outgoing invoice list: which field, whether it is shown, and
 * its position. Name and PrefferedWidth are derived from Field on every read, so only IsUsed and
 * SortOrder are settings. Clone lets a settings editor change copies and leave the originals
 * untouched until it saves.
 */
using System;

namespace ObmeMex.Domain.Data.Outgoes
{
    /// <summary>
    /// Поле заголовка расходной накладной для вывода в списках: включено ли и на каком месте.
    /// </summary>
    public class OutgoHeaderField : ICloneable
    {
        public OutgoHeaderField(OutgoHeaderFields field, bool isUsed, int sortOrder)
        {
            Field = field;
            IsUsed = isUsed;
            SortOrder = sortOrder;
        }

        public OutgoHeaderFields Field { get; private set; }

        /// <summary>Заголовок столбца.</summary>
        public string Name
        {
            get
            {
                // An enum value without a case here falls back to its identifier as the caption.
                switch (Field)
                {
                    case OutgoHeaderFields.Num: return "Номер";
                    case OutgoHeaderFields.Date: return "Дата";
                    case OutgoHeaderFields.Supply: return "Поставщик";
                    case OutgoHeaderFields.Status: return "Статус";
                    case OutgoHeaderFields.Address: return "Получатель";
                    case OutgoHeaderFields.ContragentCode: return "Код контрагента";
                    default: return Field.ToString();
                }
            }
        }

        /// <summary>Желательная ширина столбца.</summary>
        public int PrefferedWidth
        {
            get
            {
                // Supply and Address have no case of their own and get the default width of 120.
                switch (Field)
                {
                    case OutgoHeaderFields.Num: return 60;
                    case OutgoHeaderFields.Date: return 85;
                    case OutgoHeaderFields.Status: return 55;
                    case OutgoHeaderFields.ContragentCode: return 70;
                    default: return 120;
                }
            }
        }

        public bool IsUsed { get; set; }

        /// <summary>Порядок столбца (меньше — левее).</summary>
        public int SortOrder { get; set; }

        public object Clone()
        {
            // The shallow copy is fully independent, because every property holds a value type
            // (enum, bool, int).
            return MemberwiseClone();
        }
    }
}
