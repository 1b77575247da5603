/*
 * Maps an outgo header between the server's OutgoDto and the terminal's domain Outgo, copying the
 * key, number, date, three contractor fields, receiving division name, buyer name, ext code and
 * comment in either direction; the outgo's items are not carried.
 */
using System;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Dtos.Outgoes;

namespace ObmeMex.DAL.Assemblers.Outgoes
{
    /// <summary>Заголовок расходной накладной сервера и накладная ТСД друг из друга.</summary>
    public static class OutgoAssembler
    {
        /// <summary>
        /// Wraps dto.Id in a Key, so every outgo built here has a Key; a null dto throws
        /// ArgumentNullException instead of yielding an empty outgo.
        /// </summary>
        public static Outgo Create(OutgoDto dto)
        {
            if (dto == null) throw new ArgumentNullException("dto");
            return new Outgo
                       {
                           Key = new Key(dto.Id),
                           Number = dto.Number,
                           Date = dto.Date,
                           ContractorId = dto.ContractorId,
                           ContractorName = dto.ContractorName,
                           ContractorExtCode = dto.ContractorExtCode,
                           DivisionInName = dto.DivisionInName,
                           ContractorBuyerName = dto.ContractorBuyerName,
                           ExtCode = dto.ExtCode,
                           Comment = dto.Comment,
                       };
        }

        /// <summary>
        /// A null Key maps to Id 0, so an outgo that has no key can still be turned into a dto;
        /// every other field is copied unchanged.
        /// </summary>
        public static OutgoDto Create(Outgo outgo)
        {
            if (outgo == null) throw new ArgumentNullException("outgo");
            return new OutgoDto
                       {
                           Id = outgo.Key != null ? outgo.Key.GetLongValue() : 0,
                           Number = outgo.Number,
                           Date = outgo.Date,
                           ContractorId = outgo.ContractorId,
                           ContractorName = outgo.ContractorName,
                           ContractorExtCode = outgo.ContractorExtCode,
                           DivisionInName = outgo.DivisionInName,
                           ContractorBuyerName = outgo.ContractorBuyerName,
                           ExtCode = outgo.ExtCode,
                           Comment = outgo.Comment,
                       };
        }
    }
}
