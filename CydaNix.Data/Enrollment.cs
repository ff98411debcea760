/*
 * Holds one person's enrollment details as mutable values: the constructor copies all seventeen
 * arguments into private fields, and each property then reads or replaces one of them.
 * EnrollmentManager.AddBioData builds an instance from the same arguments it sends to the
 * "RegisterData" command, so the object reflects the caller's input rather than values read back
 * from the database.
 */
using System;
using System.Data.SqlClient;
using CydaNix.Data.Core.Sql;

namespace CydaNix.Data
{
	public class Enrollment
	{
		private string _userId;
		private string _originatingCenterId;
		private string _title;
		private string _daltetecCode;
		private string _surname;
		private string _firstname;
		private string _middlename;
		private string _othernames;
		private string _gender;
		/// <summary>
		/// DateTime is a value type, so this is never null; a missing birth date still has to be
		/// some date value.
		/// </summary>
		private DateTime _dateofbirth;
		private string _ordained;
		private string _province;
		private string _officephone;
		private string _mobilephone;
		private string _homephone;
		private string _email;
		/// <summary>
		/// Backs RegistrationDate; the field name has an extra d.
		/// </summary>
		private DateTime _registrationdDate;

		/// <summary>
		/// No argument is checked, so null strings are stored as given. AddBioData passes its
		/// values by position in this order, so a new field has to be added at the same position in
		/// both places.
		/// </summary>
		public Enrollment( string UserId,  string OriginatingCenterId, string Title, string DaltetecCode, string Surname, string FirstName, string MiddleName, string OtherNames, string Gender, DateTime DateOfBirth,
					string Ordained, string Province, string Officephone, string MobilePhone, string HomePhone, string Email, DateTime RegistrationDate)		
		{
				_userId         = UserId;
				_originatingCenterId = OriginatingCenterId;
				_title  	    = Title;
				_daltetecCode      = DaltetecCode;
				_surname        = Surname;
				_firstname	    = FirstName;
				_middlename     = MiddleName;
				_othernames     = OtherNames;

				_gender         = Gender;
				_dateofbirth    = DateOfBirth;
				_ordained       = Ordained;
				_province       = Province;
				_officephone    = Officephone;
				_mobilephone    = MobilePhone;
				_homephone      = HomePhone;
				_email		    = Email;
				_registrationdDate  = RegistrationDate;
		}


		public string UserId
		{
			get{ return _userId; }
			set{ _userId = value; }
		}

		public string OriginatingCenterId
		{
			get{ return _originatingCenterId; }
			set{ _originatingCenterId = value; }
		}		
		
		public string DaltetecCode
		{
			get{ return _daltetecCode; }
			set{ _daltetecCode = value; }
		}
		
		public string Surname
		{
			get{ return _surname; }
			set{ _surname = value; }
		}
		
		public string FirstName
		{
			get{ return _firstname; }
			set{ _firstname = value; }
		}

		public string MiddleName
		{
			get{ return _middlename; }
			set{ _middlename = value; }
		}		
		
		public string OtherNames
		{
			get{ return _othernames; }
			set{ _othernames = value; }
		}

		public string Gender
		{
			get{ return _gender; }
			set{ _gender = value; }
		}	
		
		public DateTime DateOfBirth
		{
			get{ return _dateofbirth; }
			set{ _dateofbirth = value; }
		}
		
		public string Ordained
		{
			get{ return _ordained; }
			set{ _ordained = value; }
		}		
		
		public string Province
		{
			get{ return _province; }
			set{ _province = value; }
		}		
		
		public string Officephone
		{
			get{ return _officephone; }
			set{ _officephone = value; }
		}		
		
		public string MobilePhone
		{
			get{ return _mobilephone; }
			set{ _mobilephone = value; }
		}
		
		public string HomePhone
		{
			get{ return _homephone; }
			set{ _homephone = value; }
		}

		public string Email
		{
			get{ return _email; }
			set{ _email = value; }
		}		
		
		public DateTime RegistrationDate
		{
			get{ return _registrationdDate; }
			set{ _registrationdDate = value; }
		}

	}
}
