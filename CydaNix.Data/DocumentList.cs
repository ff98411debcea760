/*
 * Keeps Document objects in CollectionBase's inner List, with at most one entry per DocumentType
 * string. Add and Insert scan every stored item and throw before storing a second item of the same
 * type. The indexer setter does the same check but ignores the slot it overwrites. Contains and
 * Remove(Document) also match by DocumentType, while IndexOf and CopyTo pass straight to the inner
 * list.
 */
using System;
using System.Collections;

namespace CydaNix.Data
{
    public class DocumentList : CollectionBase
    {
        public DocumentList()
        {
        }

        public int IndexOf( Document item )
        {
            return List.IndexOf( item );
        }

        public void Insert( int index, Document item )
        {
            // The duplicate check runs before List.Insert, so a rejected item leaves the list
            // unchanged.
            foreach( Document d in List )
                if( d.DocumentType == item.DocumentType )
                    throw new Exception( "Duplicate Unique Identifier Found!" );
            List.Insert( index, item );
        }

        public Document this[int index]
        {
            get 
            {
                return (Document) List[ index ];
            }
            set
            {
                // d != List[index] compares references, so a slot may be overwritten by an item
                // with its own DocumentType. With [A "X", B "Y"], setting [0] to C "X" succeeds,
                // while setting [1] to C "X" throws.
                foreach( Document d in List )
                    if( d.DocumentType == value.DocumentType && d != List[ index ] )
                        throw new Exception( "Duplicate Unique Identifier Found!" );
                List[ index ] = value;
             }
        }

        public void Add( Document item )
        {
            foreach( Document d in List )
            {
                if( d.DocumentType == item.DocumentType )
                    throw new Exception( "Duplicate Unique Identifier Found!" );
            }
            List.Add( item );
        }
        

        /// <summary>
        /// True for any stored item of the same DocumentType, even a different instance; IndexOf
        /// instead uses the inner list's own equality check.
        /// </summary>
        public bool Contains( Document item )
        {
            foreach( Document d in List )
            {
                if( d.DocumentType == item.DocumentType )
                    return true;
            }
            return false;
        }

        public void CopyTo( Document[] array, int arrayIndex )
        {
            List.CopyTo( array, arrayIndex );
        }


        public bool IsReadOnly
        {
            get { return false; }
        }


        public bool Remove( Document item )
        {
            foreach( Document d in List )
            {
                if( d.DocumentType == item.DocumentType )
                {
                    // Returning right after the removal keeps the foreach from advancing over a
                    // list it has just changed.
                    List.Remove( d );
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes only the first item whose DocumentType equals the string; nothing happens when
        /// none matches.
        /// </summary>
        public void Remove( string documentType )
        {
            foreach( Document d in List )
            {
                if( d.DocumentType == documentType )
                {
                    List.Remove( d );
                    return;
                }
            }
         }
     }
 }
