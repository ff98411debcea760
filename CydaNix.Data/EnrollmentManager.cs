/*
 * Writes one enrollment record through iSqlCommand.ExecuteScalar on the "RegisterData" command.
 * When the scalar result is not -1, it returns an Enrollment built from the caller's arguments; a
 * result of -1 yields null.
 */
using System;
using System.Data.SqlClient;
using CydaNix.Data.Core.Sql;
using CydaNix.Data.Core;

namespace CydaNix.Data
{
    public class EnrollmentManager
    {
		private string _connectionString;
       	
        public EnrollmentManager( string connectionString )
        {
			_connectionString = connectionString;
        }

        public Enrollment AddBioData(
        string UserId, string OriginatingCenterID, string Title, string DaltetecCode, string Surname, string Firstname, 
        string MiddleName, string Othernames, string Gender, DateTime DateOfBirth, string Ordained, string Province, 
        string Officephone, string MobilePhone, string Homephone,string Email, DateTime RegistrationDate)
		{			
            // The using block disposes the connection when the method leaves on either return
            // path.
            using( SqlConnection con = new SqlConnection( _connectionString ) )
			{
				 
            // The scalar is unboxed straight to int, so a null or non-int result throws instead of
            // reaching the -1 test.
            int res = (int) iSqlCommand.ExecuteScalar( 
				con, 
				"RegisterData", 
				UserId, OriginatingCenterID, Title, DaltetecCode, Surname, Firstname, MiddleName, Othernames, Gender, DateOfBirth,
				Ordained, Province, Officephone, MobilePhone, Homephone, Email, RegistrationDate	
				);
			 
            if( res != -1 )
				return new Enrollment(
				UserId, OriginatingCenterID, Title, DaltetecCode, Surname, Firstname, MiddleName, Othernames, Gender, DateOfBirth,
				Ordained, Province, Officephone, MobilePhone, Homephone, Email, RegistrationDate	);
			return null;
            }
		}

        public string ConnectionString
        {
			get{ return _connectionString;  }
        }
	}
}
