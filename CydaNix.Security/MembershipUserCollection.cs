using System.Collections;

namespace CydaNix.Security
{
    /// <summary>
    /// The users a provider's find and list calls return, in the order read.
    /// </summary>
    public class MembershipUserCollection : CollectionBase
    {
        public MembershipUserCollection( )
        {
        }

        public MembershipUser this[int index]
        {
            get
            {
                return (MembershipUser) List[ index ];
            }
        }

        public void Add( MembershipUser item )
        {
            List.Add( item );
        }
    }
}
