// Stand-in for Microsoft.ApplicationBlocks.Data's SqlHelper: the two calls the module makes,
// run as stored procedures through System.Data.SqlClient with positional parameters.
using System;
using System.Data;
using System.Data.SqlClient;

namespace Microsoft.ApplicationBlocks.Data
{
    public static class SqlHelper
    {
        /// <summary>Runs the procedure; closing the reader closes its connection.</summary>
        public static SqlDataReader ExecuteReader(string connectionString, string spName, params object[] parameterValues)
        {
            var connection = new SqlConnection(connectionString);
            try
            {
                connection.Open();
                return CreateCommand(connection, spName, parameterValues).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        public static int ExecuteNonQuery(string connectionString, string spName, params object[] parameterValues)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                return CreateCommand(connection, spName, parameterValues).ExecuteNonQuery();
            }
        }

        private static SqlCommand CreateCommand(SqlConnection connection, string spName, object[] parameterValues)
        {
            var command = new SqlCommand(spName, connection) { CommandType = CommandType.StoredProcedure };
            foreach (var value in parameterValues)
                command.Parameters.Add(new SqlParameter { Value = value ?? DBNull.Value });
            return command;
        }
    }
}
