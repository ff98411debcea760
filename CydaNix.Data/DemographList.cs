using System.Collections;

namespace CydaNix.Data
{
	public class DemographList : CollectionBase
	{
		public DemographList( )
		{
		}
	}
}
