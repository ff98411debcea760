/*
 * Reads and writes local areas through iSqlCommand using the stored connection string. It attaches
 * State objects fetched from a ContStateManager built on the same string. GetLgas and GetLga turn
 * reader rows into Lga objects; AddLGA and RemoveLGA run a scalar command and turn its int result
 * into an Lga or a bool.
 */
using System;
using System.Data.SqlClient;
using CydaNix.Data.Core.Sql;
using CydaNix.Data.Core;

namespace CydaNix.Data
{
	public class LgaManager
	{
		private string _connectionString;
		private ContStateManager _stateManager;

        public LgaManager( string connectionString )
		{
			_connectionString = connectionString;
			_stateManager = new ContStateManager( connectionString );
		}

		public LgaList GetLgas( Guid StateID )
		{			
        	using( SqlDataReader sqlReader = iSqlCommand.ExecuteReader( _connectionString,
						"GetLgas",
						StateID
						) )
			{
        			
					// An empty result gives an empty list, never null.
					LgaList lgaList = new LgaList();
					
					if ( sqlReader.HasRows )
					{
						// The state is looked up once, and only when rows exist; the same State
						// instance is shared by every Lga in the list.
						State state = _stateManager.GetState( StateID );

						while( sqlReader.Read() )
						{
							Lga lga = new Lga( 
								(Guid)sqlReader["LgaID"],
								(string)sqlReader["LgaName"],
								(string)sqlReader["LgaCode"],
								state,
								(DateTime)sqlReader["ModifiedDate"]
								);		
						
							// Add throws if the reader returns two rows with the same LgaID.
							lgaList.Add( lga );
						}
					}

        			return lgaList;
			}
		}

		public Lga GetLga( Guid LgaID )
		{			
        	using( SqlDataReader sqlReader = iSqlCommand.ExecuteReader( _connectionString,
						"GetLga",
						LgaID
					) )
			{
					
					if( sqlReader.HasRows )	
					{
						// Only the first row is read; any further rows are ignored.
						if( sqlReader.Read() )
							{
								// Unlike GetLgas, the state comes from the row's own StateID
								// column rather than from a caller argument.
								State state = _stateManager.GetState( (Guid)sqlReader["StateID"] );
								Lga lga = new Lga( 
									(Guid)sqlReader["LgaID"],
									(string)sqlReader["LgaName"],
									(string)sqlReader["LgaCode"],
									state,
									(DateTime)sqlReader["ModifiedDate"]
									);		
								return lga;
							}
					}
					return null;
			}
		}

		public Lga AddLGA( Guid LgaID, string LgaName, string LgaCode, Guid StateID, DateTime ModifiedDate )
		{
            using( SqlConnection con = new SqlConnection( _connectionString ) )
			{
                int res = (int) iSqlCommand.ExecuteScalar( 
                                        con, 
                                        "RegisterLga", 
                                        LgaID, LgaName, LgaCode, StateID, ModifiedDate
                                        );

				// Any result except -1 counts as success. The returned Lga is built from the
				// arguments plus a freshly looked-up State, not from what the database stored.
				if( res != -1 )
				{
					State state = _stateManager.GetState( StateID );
					return new Lga( LgaID, LgaName, LgaCode, state, ModifiedDate );
				}

				return null; 
			}
		}
		
        public bool RemoveLGA( Guid LgaID )
        {
            using( SqlConnection con = new SqlConnection(_connectionString) )
            {
                int res = (int)iSqlCommand.ExecuteScalar(
                                                        con, 
                                                        "RemoveLGA", 
                                                        LgaID
                                                        );
                // Success here means a result of exactly 0, unlike AddLGA, which treats everything
                // but -1 as success.
                return res == 0;
            }
        }

        public string ConnectionString
        {
			get{ return _connectionString;  }
        }
	}
}
