/*
 * Follows the same pattern as DocumentList but is keyed on LgaID. Add, Insert and the indexer
 * setter throw when another stored Lga has the same Guid, and Contains and Remove match by LgaID
 * rather than by reference.
 */
using System;
using System.Collections;

namespace CydaNix.Data
{
	public class LgaList : CollectionBase
	{
		public LgaList( )
		{
		}

		public int IndexOf( Lga item )
		{
			return List.IndexOf( item );
		}

		public void Insert( int index, Lga item )
		{
			foreach( Lga l in List )
				if( l.LgaID == item.LgaID )
					throw new Exception( "Duplicate Unique Identifier Found!" );
			List.Insert( index, item );
		}

		public Lga this[int index]
		{
			get 
			{
				return (Lga) List[ index ];
			}
			set
			{
				// The reference test l != List[index] lets a slot be overwritten by an Lga that
				// shares the LgaID of the one it replaces.
				foreach( Lga l in List )
					if( l.LgaID == value.LgaID && l != List[ index ] )
						throw new Exception( "Duplicate Unique Identifier Found!" );
				List[ index ] = value;
			}
		}

		public void Add( Lga item )
		{
			foreach( Lga l in List )
			{
				if( l.LgaID == item.LgaID )
					throw new Exception( "Duplicate Unique Identifier Found!" );
			}
			List.Add( item );
		}
        

		public bool Contains( Lga item )
		{
			foreach( Lga l in List )
			{
				if( l.LgaID == item.LgaID )
					return true;
			}
			return false;
		}

		public void CopyTo( Lga[] array, int arrayIndex )
		{
			List.CopyTo( array, arrayIndex );
		}

		
		public bool IsReadOnly
		{
			get { return false; }
		}


		public bool Remove( Lga item )
		{
			foreach( Lga l in List )
			{
				if( l.LgaID == item.LgaID )
				{
					// Returning right after the removal keeps the foreach from moving on over the
					// modified list.
					List.Remove( l );
					return true;
				}
			}
			return false;
		}

	}
}
