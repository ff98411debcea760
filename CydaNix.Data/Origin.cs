namespace CydaNix.Data
{
	public class Origin
	{
		private string _relation;
		private string _originPlace;
		/// <summary>
		/// Returned by LgaID, which holds a whole Lga despite its name. LgaName, StateCode and
		/// LgaCode read through it and throw NullReferenceException while it is null.
		/// </summary>
		private Lga    _lga;
		
		public Origin( string relation, string originPlace, Lga lgaID )
        {
            _relation     = relation;
            _originPlace  = originPlace;
            _lga          = lgaID;
		}

		public string Relationship
		{
			get 
			{ 
				return _relation; 
			}
			set 
			{
				_relation = value; 
			}
		}

		public string OriginPlace
		{
			get 
			{
				return _originPlace;
			}
			set 
			{
				_originPlace = value; 
			}
		}

		public Lga LgaID
		{
			get 
			{
				return _lga;
			}
			set 
			{
				_lga = value;
			}
		}
		
		public string LgaName
		{
			get 
			{ 
				return _lga.LgaName;  
			}
		}
		

		public string StateCode
		{
			get		
			{
				return _lga.StateCode; 
			}
		}

		public string LgaCode
		{
			get		
			{ 
				return _lga.LgaCode; 
			}
		}

	}
}
