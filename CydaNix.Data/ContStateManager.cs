/*
 * Fetches one state by id by running "GetState" through iSqlCommand with the stored connection
 * string, and turns the first returned row into a State.
 */
using System;
using System.Data.SqlClient;
using CydaNix.Data.Core.Sql;

namespace CydaNix.Data
{
	public class ContStateManager
	{
		private string _connectionString;

		public ContStateManager( string connectionString )
		{
			_connectionString = connectionString;
		}

		/// <summary>
		/// Returns null when no state has the given id.
		/// </summary>
		public State GetState( Guid StateID )
		{
			using( SqlDataReader sqlReader = iSqlCommand.ExecuteReader( _connectionString,
						"GetState",
						StateID
					) )
			{
				// Only the first row is used. A DBNull in either column makes its cast throw.
				if( sqlReader.Read() )
					return new State( (Guid)sqlReader["StateID"], (string)sqlReader["StateCode"] );
				return null;
			}
		}

		public string ConnectionString
		{
			get{ return _connectionString;  }
		}
	}
}
