/*
 * EF discovers this DbConfiguration in the context's assembly and registers System.Data.SQLite
 * under one invariant name, both as the ADO.NET factory and as the EF provider services. The class
 * is also its own factory resolver: SQLite connections map straight to SQLiteFactory, and any
 * other connection goes through DbProviderFactories.
 */
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace complaint_traking_system.Models
{
    /// <summary>
    /// Entity Framework settings for the SQLite database that stands in for SQL Server.
    /// </summary>
    public class SQLiteConfiguration : DbConfiguration, IDbProviderFactoryResolver
    {
        public SQLiteConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderServices("System.Data.SQLite", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            SetProviderFactoryResolver(this);
        }

        public DbProviderFactory ResolveProviderFactory(DbConnection connection)
        {
            return connection is SQLiteConnection ? SQLiteFactory.Instance : DbProviderFactories.GetFactory(connection);
        }
    }
}
