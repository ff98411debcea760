/*
 * Follows the same pattern as EnrollmentManager. AddBioData sends nine strings to the
 * "ProcNextOfKin" command through ExecuteScalar and returns a NextOfKin built from those
 * arguments, or null when the int result is -1.
 */
using System.Data.SqlClient;
using CydaNix.Data.Core.Sql;
using CydaNix.Data.Core;

namespace CydaNix.Data
{
	public class NextOfKinManager
	{
        private string _connectionString;

        public NextOfKinManager( string connectionString )
        {
			_connectionString = connectionString;
        }

        public NextOfKin AddBioData (
    string MembershipID, string NSurname, string NFirstName, string NMiddleName, string NAddressLine1, 
    string NAddressLine2, string NTown, string NRelationship, string NTelephoneNo)
		{			
            using( SqlConnection con = new SqlConnection( _connectionString ) )
			{
				 
            // A null or non-int scalar throws on the unboxing cast before the -1 test is reached.
            int res = (int) iSqlCommand.ExecuteScalar( 
				con, 
				"ProcNextOfKin", 
				MembershipID, NSurname, NFirstName, NMiddleName, NAddressLine1, NAddressLine2, 
				NTown, NRelationship, NTelephoneNo	
				);
			 
            if( res != -1 )
				return new NextOfKin(
				MembershipID, NSurname, NFirstName, NMiddleName, NAddressLine1, NAddressLine2, 
				NTown, NRelationship, NTelephoneNo	);
			return null;
            }
		}

        public string ConnectionString
        {
			get{ return _connectionString;  }
        }

	}
}
