namespace CydaNix.Data
{
	public class Origin
	{
		private string _relation;
		private string _originPlace;
		/// <summary>
		/// Holds a whole Lga despite the name. LgaName, StateCode and LgaCode read through it and
		/// throw NullReferenceException while it is null.
		/// </summary>
		private Lga    _lgaId;
		
		public Origin( string relation, string originPlace, Lga lgaID )
        {
            _relation     = relation;
            _originPlace  = originPlace;
            _lgaId        = lgaID;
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
				return _lgaId;
			}
			set 
			{
				_lgaId = value;
			}
		}
		
		public string LgaName
		{
			get 
			{ 
				return _lgaId.LgaName;  
			}
		}
		

		public string StateCode
		{
			get		
			{
				return _lgaId.StateCode; 
			}
		}

		public string LgaCode
		{
			get		
			{ 
				return _lgaId.LgaCode; 
			}
		}

	}
}
