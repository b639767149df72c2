/*
 * A list of single-line strings built on ListBase, with its own fixed-size and read-only flags.
 * Add and AddRange split text into lines, while the indexer, Insert, Contains, IndexOf and Remove
 * reject any value that holds a carriage return or line feed; AddOne adds a value without
 * splitting or checking. ToString joins the items back together with a CRLF after each one, and
 * Freeze locks the list once it is filled.
 */
using System;
using System.IO;
using Xceed.Utils.Collections;
using System.Text;

namespace Xceed.Ftp
{
    public class StringList : ListBase
    {
        #region Private Fields

        private bool m_fixedSize;
        private bool m_readOnly;

        #endregion

        #region Constructors

        internal StringList()
        {
        }

        internal StringList( bool fixedSize, bool readOnly )
        {
            m_fixedSize = fixedSize;
            m_readOnly = readOnly;
        }

        /// <summary>
        /// The value is added before the flags are set, so it goes in before the list reports
        /// itself fixed-size or read-only.
        /// </summary>
        internal StringList( string value, bool fixedSize, bool readOnly )
        {
            Add( value );

            m_fixedSize = fixedSize;
            m_readOnly = readOnly;
        }

        /// <summary>
        /// The one-value form produces a fixed-size, read-only list.
        /// </summary>
        internal StringList( string value )
            : this( value, true, true )
        {
        }

        internal StringList( string[] values, bool fixedSize, bool readOnly )
        {
            AddRange( values );

            m_fixedSize = fixedSize;
            m_readOnly = readOnly;
        }

        internal StringList( string[] values )
            : this( values, true, true )
        {
        }

        /// <summary>
        /// Items are copied through ListBase, but the flags are not passed, so the copy starts with
        /// both flags false.
        /// </summary>
        internal StringList( StringList template )
            : base( ( ListBase )template )
        {
        }

        #endregion

        #region Public Properties

        public override bool IsFixedSize
        {
            get
            {
                return m_fixedSize;
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                return m_readOnly;
            }
        }

        new public string this[ int index ]
        {
            get
            {
                return (string)ListGetItem( index );
            }

            set
            {
                // Null passes this check and is left to ListSetItem and OnValidate.
                if( value != null )
                {
                    if( value.IndexOfAny( new char[] { '\r', '\n' } ) != -1 )
                        throw new ArgumentException( "The value cannot contain a line feed or carriage return." );
                }

                ListSetItem( index, value );
            }
        }

        #endregion

        #region Public Methods

        public bool Contains( string value )
        {
            if( value != null )
            {
                if( value.IndexOfAny( new char[] { '\r', '\n' } ) != -1 )
                    throw new ArgumentException( "The value cannot contain a line feed or carriage return." );
            }

            return ListContains( value );
        }

        public int IndexOf( string value )
        {
            if( value != null )
            {
                if( value.IndexOfAny( new char[] { '\r', '\n' } ) != -1 )
                    throw new ArgumentException( "The value cannot contain a line feed or carriage return." );
            }

            return ListIndexOf( value );
        }

        new public void RemoveAt( int index )
        {
            ListRemoveAt( index );
        }

        new public void Insert( int index, string value )
        {
            if( value != null )
            {
                if( value.IndexOfAny( new char[] { '\r', '\n' } ) != -1 )
                    throw new ArgumentException( "The value cannot contain a line feed or carriage return." );
            }

            ListInsert( index, value );
        }

        new public void Remove( string value )
        {
            if( value != null )
            {
                if( value.IndexOfAny( new char[] { '\r', '\n' } ) != -1 )
                    throw new ArgumentException( "The value cannot contain a line feed or carriage return." );
            }

            ListRemove( value );
        }

        new public void Clear()
        {
            // A fixed-size list cannot shrink, so Clear blanks each item instead. For example,
            // ["a","b"] becomes ["",""] and Count stays 2.
            if( IsFixedSize )
            {
                for( int i = 0; i < Count; i++ )
                {
                    this[ i ] = string.Empty;
                }
            }
            else
            {
                ListClear();
            }
        }

        /// <summary>
        /// Adds the value as a single item, with no line splitting and no CR/LF check.
        /// </summary>
        internal int AddOne( string value )
        {
            return ListAdd( value );
        }

        public int Add( string value )
        {
            int index = -1;

            // ReadLine splits on CR, LF or CRLF, so "a\r\nb" adds "a" and "b" and returns the
            // index of "a". An empty string adds nothing and returns -1, and a null value makes
            // the StringReader constructor throw.
            using( StringReader reader = new StringReader( value ) )
            {
                string line = null;

                while( ( line = reader.ReadLine() ) != null )
                {
                    int pos = ListAdd( line );

                    if( index == -1 )
                        index = pos;
                }
            }

            return index;
        }

        public void AddRange( string[] values )
        {
            // Each value goes through Add, so every value is split into lines as well.
            foreach( string value in values )
            {
                Add( value );
            }
        }

        public override string ToString()
        {
            // The capacity is the total text length plus 2 per item for the CRLF. For ["ab","c"]
            // that is 4 + 3 = 7, giving "ab\r\nc\r\n".
            int capacity = 0;
            object[] objArray = (object[])(object)Array;

            for( int i = 0; i < Count; i++ )
            {
                capacity += ( (string)objArray[ i ] ).Length + 2;
            }

            StringBuilder result = new StringBuilder( capacity );

            for( int i = 0; i < Count; i++ )
            {
                result.Append( (string)objArray[ i ] );
                result.Append( '\r' );
                result.Append( '\n' );
            }

            return result.ToString();
        }

        internal void Freeze()
        {
            // Sets both flags, so the list reports itself fixed-size and read-only from then on.
            m_fixedSize = true;
            m_readOnly = true;
        }

        protected override void OnValidate( object value )
        {
            base.OnValidate( value );

            // Null also fails the is-string test and is rejected here.
            if( !( value is string ) )
                throw new ArgumentException( "Only string types can be added to a StringList.", "value" );
        }

        #endregion
    }
}
