using System.Collections.Generic;
using ObmeMex.Domain.Data.Sprav;

namespace ObmeMex.DAL.Abstract
{
    public interface IDivisionDataSource : IDbFileDataSource
    {
        /// <summary>The divisions of the file, by name; empty when the file has not been received yet.</summary>
        IList<Division> GetDivisions();

        void DeleteDivision(long divisionId);
    }
}
