using System;
using System.Data;
using System.Data.SqlClient;

namespace CydaNix.Data.Core.Sql
{
	/// <summary>
	/// Runs a stored procedure with its input parameters given by position. The parameter list is
	/// asked from the server (SqlCommandBuilder.DeriveParameters), and the values fill its input
	/// parameters in the procedure's own order.
	/// </summary>
	public class iSqlCommand
	{
		/// <summary>
		/// Opens the connection if it is closed; the caller keeps it and closes it.
		/// </summary>
		public static object ExecuteScalar( SqlConnection connection, string procedure, params object[] values )
		{
			if( connection.State == ConnectionState.Closed )
				connection.Open();
			using( SqlCommand cmd = CreateCommand( connection, procedure, values ) )
				return cmd.ExecuteScalar();
		}

		/// <summary>
		/// Opens a connection of its own, which closes when the reader is closed.
		/// </summary>
		public static SqlDataReader ExecuteReader( string connectionString, string procedure, params object[] values )
		{
			SqlConnection connection = new SqlConnection( connectionString );
			try
			{
				connection.Open();
				return CreateCommand( connection, procedure, values ).ExecuteReader( CommandBehavior.CloseConnection );
			}
			catch
			{
				connection.Close();
				throw;
			}
		}

		private static SqlCommand CreateCommand( SqlConnection connection, string procedure, object[] values )
		{
			SqlCommand cmd = new SqlCommand( procedure, connection );
			cmd.CommandType = CommandType.StoredProcedure;
			SqlCommandBuilder.DeriveParameters( cmd );

			int i = 0;
			foreach( SqlParameter p in cmd.Parameters )
			{
				if( p.Direction == ParameterDirection.Input || p.Direction == ParameterDirection.InputOutput )
					p.Value = values[ i++ ] ?? DBNull.Value;
			}
			return cmd;
		}
	}
}
