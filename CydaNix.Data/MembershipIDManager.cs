/*
 * Looks up one member record with iSqlCommand.ExecuteReader on the "GetMembershipID" command. It
 * maps the first returned row into a MembID, or returns null when nothing comes back.
 */
using System;
using System.Data.SqlClient;
using CydaNix.Data.Core.Sql;
using CydaNix.Data.Core;

namespace CydaNix.Data
{
	public class MembershipIDManager
	{
     private string _connectionString;

	  public string mess;

	  public MembershipIDManager(string connectionString)
      {
			_connectionString = connectionString;
        }


	  public MembID GetMembID ( string MembershipID )
        {
			using( SqlDataReader sqlReader = iSqlCommand.ExecuteReader( _connectionString,
						"GetMembershipID",
						MembershipID
					) )
			{

						// HasRows is checked first, so an empty result returns null without
						// building anything.
						if(sqlReader.HasRows)	
						{
						  	if(sqlReader.Read())
								{
									// Every column is cast directly, so a DBNull in any of them,
									// such as a missing marriage date or photo, throws
									// InvalidCastException. The arguments follow MembID's
									// constructor order.
									MembID membid = new MembID(

								    (string)sqlReader["MembershipID"],
								    (string)sqlReader["Title"],
								    (string)sqlReader["DaltetecCode"],
								    (string)sqlReader["Surname"],
						  		    (string)sqlReader["FirstName"],
								    (string)sqlReader["MiddleName"],
								    (string)sqlReader["OtherNames"],
								    (string)sqlReader["Gender"],
								    (DateTime)sqlReader["BirthDate"],
								    (string)sqlReader["MaritalStatus"],
								    (string)sqlReader["Nationality"],
								    (string)sqlReader["State"],
								    (string)sqlReader["Lga"],
								    (string)sqlReader["HomeTown"],
								    (string)sqlReader["Designation"],
								    (string)sqlReader["TelephoneNo"],
								    (DateTime)sqlReader["DateOfMarriage"],
								    (string)sqlReader["LocationOfMarriage"],
								    (string)sqlReader["TypeOfMarriage"],
								    (string)sqlReader["SpokenLanguages"],
								    (string)sqlReader["Ordained"],
								    (string)sqlReader["Email"],
								    (string)sqlReader["Province"],
								    (string)sqlReader["CAddressLine1"],
								    (string)sqlReader["CAddressLine2"],
								    (string)sqlReader["CCity"],
								    (string)sqlReader["CHomeTown"],
								    (string)sqlReader["CState"],
								    (string)sqlReader["CStateOfOrigin"],
								    (string)sqlReader["CNationality"],
								    (string)sqlReader["CCountryOfResidence"],
								    (byte[])sqlReader["Photograph"]
							   );

							// Returning from inside the using block still disposes the reader;
							// rows after the first are never read.
							return membid;
							}
					  }
				
				    return null;

			}
		}

        public string ConnectionString
        {
			get{ return _connectionString;  }
        }
    }
}
