/*
 * Describes one local area by Guid, name and code, holding its State object and a modification
 * date. StateID and StateCode read through that State, so they throw NullReferenceException when a
 * null State was passed in.
 */
using System;

namespace CydaNix.Data
{
	public class Lga
	{
		private Guid   _lgaId;
		private State  _state;
		private string _lgaName;
		private string _lgaCode;
		private DateTime _modifiedDate;
		
		public Lga( Guid lgaID, string lgaName, string lgaCode, State state, DateTime modifiedDate )
		{
			_lgaId  = lgaID;
			_lgaName  = lgaName;
			_lgaCode = lgaCode;
			_state = state;
			_modifiedDate = modifiedDate;
		}

		public Lga( string lgaName, string lgaCode, State state, DateTime modifiedDate )
		{
			// A fresh Guid per call; the other constructor keeps the identifier supplied by the
			// caller, as LgaManager does with values read from the database.
			_lgaId  = Guid.NewGuid();
			_lgaName  = lgaName;
			_lgaCode = lgaCode;
			_state = state;
			_modifiedDate = modifiedDate;
		}

		public Guid LgaID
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
			get		{ return _lgaName; }
			set		{ _lgaName = value; }
		}

		public string LgaCode
		{
			get		{ return _lgaCode; }
			set		{ _lgaCode = value; }
		}

		public Guid StateID
		{
			get		
			{ 
				return _state.StateID; 
			}
		}

		public string StateCode
		{
			get		
			{ 
				return _state.StateCode; 
			}
		}

		public State State
		{
			get		{ return _state; }
			set		{ _state = value; }
		}

		public DateTime ModifiedDate
		{
			get		{ return _modifiedDate; }
			set		{ _modifiedDate = value; }
		}

	}
}
