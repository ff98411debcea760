using System;

namespace CydaNix.Data
{
	/// <summary>
	/// A state as read by ContStateManager.GetState; each Lga holds the State it belongs to.
	/// </summary>
	public class State
	{
		private Guid   _stateId;
		private string _stateCode;

		public State( Guid stateID, string stateCode )
		{
			_stateId = stateID;
			_stateCode = stateCode;
		}

		public Guid StateID
		{
			get		{ return _stateId; }
			set		{ _stateId = value; }
		}

		public string StateCode
		{
			get		{ return _stateCode; }
			set		{ _stateCode = value; }
		}
	}
}
