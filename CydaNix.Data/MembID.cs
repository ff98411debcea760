/*
 * Carries one member's full record as settable values: personal details, marriage details, a group
 * of C-prefixed address and origin fields, and a photo. MembershipIDManager.GetMembID fills all 32
 * constructor parameters by position from one reader row, so the parameter list and its column
 * list must stay aligned. State and Lga here are plain strings, not the State and Lga classes used
 * by LgaManager.
 */
using System;

namespace CydaNix.Data
{
    public class MembID
    {
        private string _membershipid;
        private string _title;
        /// <summary>
        /// Backs the DaltetecCode property, so the field and property names differ.
        /// </summary>
        private string _trccgcode;
        private string _surname;
        private string _firstname;
        private string _middlename;
        private string _othernames;
        private string _gender;
        /// <summary>
        /// BirthDate and DateOfMarriage are non-nullable DateTime values, so a record without a
        /// marriage still needs some date here.
        /// </summary>
        private DateTime _birthdate;
        private string _maritalstatus;
        private string _nationality;
        /// <summary>
        /// Text, unlike the State object held by the Lga class.
        /// </summary>
        private string _state;
        /// <summary>
        /// Text, not an instance of the Lga class.
        /// </summary>
        private string _lga;
        private string _hometown;
        private string _designation;
        private string _telephoneno;
        private DateTime _dateofmarriage;
        private string _locationofmarriage;
        private string _typeofmarriage;
        private string _spokenlanguages;
        private string _ordained;
        private string _email;
        private string _province;
        private string _caddressline1;
        private string _caddressline2;
        private string _ccity;
        private string _chometown;
        private string _cstate;
        private string _cstateoforigin;
        private string _cnationality;
        /// <summary>
        /// Backs CCountryOfResidence; unlike its neighbours, this field name drops the c prefix.
        /// </summary>
        private string _countryofresidence;
        /// <summary>
        /// Stored by reference: the constructor and setter keep the caller's array, so later writes
        /// into that array show through Photo.
        /// </summary>
        private byte[] _photo;



        /// <summary>
        /// Nothing is validated or converted; each argument lands in its field unchanged, in the
        /// same order in which GetMembID reads its columns.
        /// </summary>
        public MembID( string MembershipID, string Title, string DaltetecCode, string Surname, string FirstName, string MiddleName,
            string OtherNames, string Gender, DateTime BirthDate, string MaritalStatus, string Nationality, string State,
            string Lga, string HomeTown, string Designation, string TelephoneNo, DateTime DateOfMarriage, string LocationOfMarriage,
            string TypeOfMarriage, string SpokenLanguages, string Ordained, string Email, string Province, 
            string CAddressLine1, string CAddressLine2, string CCity, string CHomeTown, string CState, string CStateOfOrigin,
            string CNationality, string CCountryOfResidence, byte[] Photo
        )
        {
            _membershipid		= MembershipID;
		    _title				= Title;
			_trccgcode			= DaltetecCode;
			_surname			= Surname;
		    _firstname			= FirstName;
            _middlename         = MiddleName;
			_othernames       	= OtherNames;
			_gender 		    = Gender;
		    _birthdate    	    = BirthDate;
			_maritalstatus 	    = MaritalStatus;
		    _nationality        = Nationality;
            _state              = State;
            _lga			    = Lga;
            _hometown			= HomeTown;
            _designation 	      = Designation;

		    _telephoneno 	      = TelephoneNo;
            _dateofmarriage       = DateOfMarriage;
           
			_locationofmarriage   = LocationOfMarriage;
            _typeofmarriage  = TypeOfMarriage;
            _spokenlanguages = SpokenLanguages;
            _ordained        = Ordained;
            _email           = Email;
			_province 		 = Province;

            _caddressline1   = CAddressLine1;
            _caddressline2   = CAddressLine2;
            _ccity           = CCity;
            _chometown       = CHomeTown;
            _cstate          = CState;
            _cstateoforigin  = CStateOfOrigin;
            _cnationality    = CNationality;
            _countryofresidence = CCountryOfResidence;
            _photo           = Photo;
    	}

		/// <summary>
		/// Filled by GetMembID from the MembershipID column of the returned row.
		/// </summary>
		public string MembershipID
		{
			get{ return _membershipid; }
			set{ _membershipid = value; }
		}

		public string Title
		{
			get{ return _title; }
			set{ _title = value; }
		}

		public string DaltetecCode
		{
			get{ return _trccgcode; }
			set{ _trccgcode = value; }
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

		public DateTime BirthDate
		{
			get{ return _birthdate; }
			set{ _birthdate = value; }
		}

		public string MaritalStatus
		{
			get{ return _maritalstatus; }
			set{ _maritalstatus = value; }
		}

		public string Nationality
		{
			get{ return _nationality; }
			set{ _nationality = value; }
		}

		public string State
		{
			get{ return _state; }
			set{ _state = value; }
		}
		
		public string Lga
		{
			get{ return _lga; }
			set{ _lga = value; }
		}

		public string HomeTown
		{
			get{ return _hometown; }
			set{ _hometown = value; }
		}

		public string Designation
		{
			get{ return _designation; }
			set{ _designation = value; }
		}

		public string TelephoneNo
		{
			get{ return _telephoneno; }
			set{ _telephoneno = value; }
		}

		public DateTime DateOfMarriage
		{
			get{ return _dateofmarriage; }
			set{ _dateofmarriage = value; }
		}

		public string LocationOfMarriage
		{
			get{ return _locationofmarriage; }
			set{ _locationofmarriage = value; }
		}

        public string TypeOfMarriage
        {
			get{ return _typeofmarriage; }
			set{ _typeofmarriage = value; }
        }

		public string SpokenLanguages
		{
			get{ return _spokenlanguages; }
			set{ _spokenlanguages = value; }
		}


        /// <summary>
        /// Kept as text, like every field except the two dates and Photo.
        /// </summary>
        public string Ordained
        {
			get{ return _ordained; }
			set{ _ordained = value; }            
        }

		public string Email
		{
			get{ return _email; }
			set{ _email = value; }
		}

		public string Province
		{
			get{ return _province; }
			set{ _province = value; }
		}

		/// <summary>
		/// First of eight C-prefixed properties, CAddressLine1 through CCountryOfResidence, kept
		/// separate from the similar HomeTown, State and Nationality values above.
		/// </summary>
		public string CAddressLine1
		{
			get{ return _caddressline1; }
			set{ _caddressline1 = value; }
		}

		public string CAddressLine2
		{
			get{ return _caddressline2; }
			set{ _caddressline2 = value; }
		}

		public string CCity
		{
			get{ return _ccity; }
			set{ _ccity = value; }
		}

		public string CHomeTown
		{
			get{ return _chometown; }
			set{ _chometown = value; }
		}

		public string CState
		{
			get{ return _cstate; }
			set{ _cstate = value; }
		}

		public string CStateOfOrigin
		{
			get{ return _cstateoforigin; }
			set{ _cstateoforigin = value; }
		}

		public string CNationality
		{
			get{ return _cnationality; }
			set{ _cnationality = value; }
		}

		public string CCountryOfResidence
		{
			get{ return _countryofresidence; }
			set{ _countryofresidence = value; }
		}

        /// <summary>
        /// Null is accepted; GetMembID fills this from the Photograph column, not from a column
        /// named Photo.
        /// </summary>
        public byte[] Photo
        {
            get{ return _photo; }
            set{ _photo = value; }
        }


    }
}
