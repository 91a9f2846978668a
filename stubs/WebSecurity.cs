// Stand-in for WebMatrix.WebData (ASP.NET Simple Membership), which no package registry here serves.
// Only what the project calls: InitializeDatabaseConnection opens the named connection and creates the
// user table with its id and name columns when asked to and when it is absent.
using System.Configuration;
using System.Data.Common;

namespace WebMatrix.WebData
{
    public static class WebSecurity
    {
        public static void InitializeDatabaseConnection(string connectionStringName, string userTableName, string userIdColumn, string userNameColumn, bool autoCreateTables)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[connectionStringName];
            DbProviderFactory factory = DbProviderFactories.GetFactory(settings.ProviderName);
            using (DbConnection connection = factory.CreateConnection())
            {
                connection.ConnectionString = settings.ConnectionString;
                connection.Open();
                if (autoCreateTables)
                {
                    DbCommand command = connection.CreateCommand();
                    command.CommandText = "CREATE TABLE IF NOT EXISTS \"" + userTableName + "\" (\"" + userIdColumn + "\" INTEGER PRIMARY KEY AUTOINCREMENT, \"" + userNameColumn + "\" TEXT NOT NULL UNIQUE)";
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
