/*
 * Holds a relative's name, two address lines, postal code, town and relation, tied by Guid to a
 * person and an Lga. The first constructor keeps an identifier supplied by the caller; the second
 * makes a fresh one with Guid.NewGuid. KinID and PersonID have only getters, so both are fixed
 * once constructed, while LgaID and the text fields can be changed later.
 */
using System;

namespace CydaNix.Data
{
	public class Kin
	{
		private Guid   _kinID;
		private Guid   _personID;
		private Guid   _lgaID;
        private string _surname;
        /// <summary>
        /// Backs FirstName; the field name is spelled without the t.
        /// </summary>
        private string _firsname;
        private string _middlename;
        private string _addressLine1;
        private string _addressLine2;
        private string _postalCode;
        private string _town;
        private string _relation;

        /// <summary>
        /// lgaID comes last in the parameter list, after relation, even though its field is
        /// declared with the other Guids.
        /// </summary>
        public Kin( Guid kinID, Guid personID, string surname, string firstName, string middleName, string addressLine1, 
			string addressLine2, string postalCode, string town, string relation, Guid lgaID )
        {
			_kinID		  = kinID;
			_personID     = personID;
            _surname      = surname;
            _firsname     = firstName;
            _middlename   = middleName;
            _addressLine1 = addressLine1;
            _addressLine2 = addressLine2;
            _postalCode   = postalCode;
            _town         = town;
            _relation     = relation;
            _lgaID        = lgaID;
    	}

        public Kin( Guid personID, string surname, string firstName, string middleName, string addressLine1, 
			string addressLine2, string postalCode, string town, string relation, Guid lgaID )
        {
			// Each call gets a new random Guid, so two Kin built from identical arguments still
			// have different KinID values.
			_kinID		  = Guid.NewGuid();
			_personID     = personID;
            _surname      = surname;
            _firsname     = firstName;
            _middlename   = middleName;
            _addressLine1 = addressLine1;
            _addressLine2 = addressLine2;
            _postalCode   = postalCode;
            _town         = town;
            _relation     = relation;
            _lgaID        = lgaID;
    	}

		public Guid KinID
		{
			get 
			{ 
				return _kinID; 
			}
		}
		
		public Guid PersonID
		{
			get 
			{ 
				return _personID; 
			}
		}
		
		public string Surname
		{
			get { return _surname;  }
			set { _surname = value; }
		}

		public string FirstName
		{
			get { return _firsname; }
			set { _firsname = value; }
		}

		public string MiddleName
		{
			get { return _middlename;  }
			set { _middlename = value; }
		}

		public string AddressLine1
		{
			get { return _addressLine1; }
			set { _addressLine1 = value; }
		}

		public string AddressLine2
		{
			get { return _addressLine2; }
			set { _addressLine2 = value; }
		}

		public string PostalCode
		{
			get { return _postalCode;  }
			set { _postalCode = value; }
		}

		public string Town
		{
			get { return _town; }
			set { _town = value; }
		}

		public string Relation
		{
			get { return _relation;  }
			set { _relation = value; }
		}

		public Guid LgaID
		{
			get 
			{
				return _lgaID;
			}
			set 
			{
				_lgaID = value;
			}
		}
	}
}
