/*
 * Holds a DefaultCrud and takes its schema version from it, so both report the same version.
 */
using System;
using ObmeMex.DatabaseCreation.SQLite.Abstract;

namespace ObmeMex.DatabaseCreation.SQLite
{
    public class SqLiteDbCommands : IDbCommands
    {
        public SqLiteDbCommands(DefaultCrud crud)
        {
            if (crud == null) throw new ArgumentNullException("crud");
            Crud = crud;
        }

        public DefaultCrud Crud { get; private set; }

        public Version Version
        {
            get { return Crud.Version; }
        }
    }
}
