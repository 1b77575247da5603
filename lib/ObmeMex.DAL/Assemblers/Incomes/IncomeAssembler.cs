/*
 * Converts an income header between the server's IncomeDto and the terminal's domain Income,
 * copying the same nine header fields in either direction (key and id, number, date, three
 * contractor fields, ext code, comment and barcode); the income's items are not carried by either
 * method.
 */
using System;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Dtos.Incomes;

namespace ObmeMex.DAL.Assemblers.Incomes
{
    /// <summary>Заголовок накладной сервера и накладная ТСД друг из друга.</summary>
    public static class IncomeAssembler
    {
        /// <summary>
        /// The dto's Id is wrapped in a Key, so every income built here has a Key; a null dto
        /// throws ArgumentNullException rather than giving an empty income.
        /// </summary>
        public static Income Create(IncomeDto dto)
        {
            if (dto == null) throw new ArgumentNullException("dto");
            return new Income
                       {
                           Key = new Key(dto.Id),
                           Number = dto.Number,
                           Date = dto.Date,
                           ContractorId = dto.ContractorId,
                           ContractorName = dto.ContractorName,
                           ContractorExtCode = dto.ContractorExtCode,
                           ExtCode = dto.ExtCode,
                           Comment = dto.Comment,
                           Barcode = dto.Barcode,
                       };
        }

        /// <summary>
        /// An income whose Key is null maps to Id 0; otherwise the key's long value is used. The
        /// other fields are copied as they are.
        /// </summary>
        public static IncomeDto Create(Income income)
        {
            if (income == null) throw new ArgumentNullException("income");
            return new IncomeDto
                       {
                           Id = income.Key != null ? income.Key.GetLongValue() : 0,
                           Number = income.Number,
                           Date = income.Date,
                           ContractorId = income.ContractorId,
                           ContractorName = income.ContractorName,
                           ContractorExtCode = income.ContractorExtCode,
                           ExtCode = income.ExtCode,
                           Comment = income.Comment,
                           Barcode = income.Barcode,
                       };
        }
    }
}
