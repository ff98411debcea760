/*
 * Holds one next-of-kin entry as settable strings: a MembershipID followed by N-prefixed name, two
 * address lines, town, relationship and telephone. NextOfKinManager.AddBioData builds it from the
 * same nine values it sends to "ProcNextOfKin".
 */
namespace CydaNix.Data
{
	public class NextOfKin
	{
        private string _membershipid;
        private string _nsurname;
        private string _nfirstname;
        private string _nmiddlename;
        private string _naddressline1;
        private string _naddressline2;
        private string _ntown;
        private string _nrelationship;
        /// <summary>
        /// The telephone number is text, so leading zeros and symbols such as + are kept.
        /// </summary>
        private string _ntelephoneno;

        /// <summary>
        /// No checks: nulls and empty strings are stored as passed.
        /// </summary>
        public NextOfKin( string MembershipID, string NSurname, string NFirstName, string NMiddleName, string NAddressLine1, string NAddressLine2,
            string NTown, string NRelationship,string NTelephoneNo)
        {
            _membershipid = MembershipID;
            _nsurname = NSurname; 
		    _nfirstname = NFirstName;
            _nmiddlename = NMiddleName;
            _naddressline1 = NAddressLine1;
            _naddressline2 = NAddressLine2;
            _ntown = NTown;
            _nrelationship = NRelationship;
			_ntelephoneno = NTelephoneNo;
        }


		public string MembershipID
		{
			get{ return _membershipid; }
			set{ _membershipid = value; }
		}

		public string NSurname
		{
			get{ return _nsurname; }
			set{ _nsurname = value; }
		}

		public string NFirstName
		{
			get{ return _nfirstname; }
			set{ _nfirstname = value; }
		}

		public string NMiddleName
		{
			get{ return _nmiddlename; }
			set{ _nmiddlename = value; }
		}

		public string NAddressLine1
		{
			get{ return _naddressline1; }
			set{ _naddressline1 = value; }
		}

		public string NAddressLine2
		{
			get{ return _naddressline2; }
			set{ _naddressline2 = value; }
		}

		public string NTown
		{
			get{ return _ntown; }
			set{ _ntown = value; }
		}

		public string NRelationship
		{
			get{ return _nrelationship; }
			set{ _nrelationship = value; }
		}		
		
        public string NTelephoneNo
		{
			get{ return _ntelephoneno; }
			set{ _ntelephoneno = value; }
		}

	}
}
