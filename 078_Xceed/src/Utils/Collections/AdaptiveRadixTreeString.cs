/*
 * Maps string keys to values using an adaptive radix tree whose inner nodes change between four
 * capacities (4, 16, 48 and 256 children) as they fill and empty. The tree is walked by key bytes:
 * each character is upper-cased in the invariant culture and split into a high and a low byte, and
 * the end of the key reads as 0xFF. Each inner node also stores up to MAX_PREFIX_LEN bytes of a
 * compressed path. Leaves keep the full key as given, and the supplied comparer makes the final
 * equality decision. Insert and delete recurse with a reference to the parent's slot, so a node
 * that grows, shrinks, splits or collapses can put its replacement into that slot. The IDictionary
 * members, callback iteration and the stack-based enumerators all share the same root and size
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Xceed.Utils.Collections
{
  public class AdaptiveRadixTreeString<ValueType> : IDictionary<string, ValueType>
  {
    /// <summary>
    /// These values equal the matching NodeType members; the node code itself switches on NodeType.
    /// </summary>
    public const int NODE4 = 1;
    public const int NODE16 = 2;
    public const int NODE48 = 3;
    public const int NODE256 = 4;
    /// <summary>
    /// Number of path bytes a node keeps in partial. A longer compressed path keeps only its full
    /// length in partial_len, and prefix_mismatch and recursive_insert read the remaining bytes
    /// from a leaf under the node.
    /// </summary>
    public const int MAX_PREFIX_LEN = 9;

    /// <summary>
    /// Lookup table for __builtin_ctz, indexed by the top five bits of the product of an isolated
    /// lowest bit and the multiplier.
    /// </summary>
    static readonly int[] MultiplyDeBruijnBitPosition =
    {
      0, 1, 28, 2, 29, 14, 24, 3, 30, 22, 20, 15, 25, 17, 4, 8,
      31, 27, 13, 23, 21, 19, 16, 7, 26, 12, 18, 6, 11, 5, 10, 9
    };

    // x = (x & -(size_t)x) = isolate lowest 1 bit in x;
    static int __builtin_ctz( uint bitfield )
    {
      // Negating a uint widens it to long, so the AND keeps only the lowest set bit. The product
      // is cut back to 32 bits before the shift, which leaves a 5-bit table index. An input of 0
      // gives 0, so callers test bitfield != 0 first. For example, 12 (binary 1100) gives 2.
      return MultiplyDeBruijnBitPosition[ (int)( (uint)( ( bitfield & -bitfield ) * 0x07C4ACDDU ) >> 27 ) ];
    }

    /// <summary>
    /// Created once in the constructor. These views read the tree directly, so they reflect every
    /// later insert and delete.
    /// </summary>
    AdaptiveRadixTreeString<ValueType>.KeyCollection m_keyCollection;
    AdaptiveRadixTreeString<ValueType>.ValueCollection m_valueCollection;
    /// <summary>
    /// Read by the indexer setter and by IDictionary.Add, which throw NotSupportedException when it
    /// is true.
    /// </summary>
    bool m_readOnly;
    bool m_log;
    /// <summary>
    /// Decides final key equality in leaf_matches and leaf_prefix_matches. The byte path used to
    /// reach a leaf is upper-cased no matter which comparer is used.
    /// </summary>
    IComparer<string> m_comparer;
    System.Globalization.CultureInfo m_culture;
    /// <summary>
    /// Null, a single art_leaf, or an art_node. Insert and delete pass it by ref so that a
    /// replacement root can be written into it.
    /// </summary>
    Item root;
    /// <summary>
    /// Number of stored keys. art_insert raises it only when no existing leaf was updated, and
    /// art_delete lowers it only when a leaf was removed.
    /// </summary>
    ulong size;

    /// <summary>
    /// Backs m_log, which only the DEBUG-conditional Log reads.
    /// </summary>
    public bool Trace
    {
      get { return m_log; }
      set { m_log = value; }
    }

    /// <summary>
    /// The key and value views are built before art_tree_init leaves the tree empty with a size of
    /// 0.
    /// </summary>
    public AdaptiveRadixTreeString( IComparer<string> comparer )
    {
      m_keyCollection = new KeyCollection( this );
      m_valueCollection = new ValueCollection( this );
      m_comparer = comparer;
      m_culture = System.Globalization.CultureInfo.InvariantCulture;

      art_tree_init();
    }

    /// <summary>
    /// Two bytes per character, with the 0xFF terminator left out. "ab" gives 4, while GetKeyByte
    /// still accepts indexes 4 and 5. The checked multiply throws OverflowException instead of
    /// wrapping.
    /// </summary>
    static int ComputeKeyByteLength( string key )
    {
      return checked( key.Length * 2 );
    }

    /// <summary>
    /// Used by art_node.ToString: printable ASCII bytes (32 to 126) appear as characters and all
    /// others as numbers.
    /// </summary>
    static object DisplayKeyByte( byte c )
    {
      if( ( c >= 32 ) && ( c < 127 ) )
        return (char)c;
      else
        return c;
    }

    /// <summary>
    /// Returns byte number index of the key's byte sequence: character index&gt;&gt;1, upper-cased,
    /// high byte at even indexes and low byte at odd ones. For "ab", indexes 0 to 3 give 0x00,
    /// 0x41, 0x00, 0x42. Indexes 4 and 5 both give 0xFF, and index 6 throws.
    /// </summary>
    byte GetKeyByte( string key, int index )
    {
      int stringIndex = checked( index >> 1 );

      byte b;

      if( stringIndex < key.Length )
      {
        char c = key[ stringIndex ];
        // Upper-casing makes keys that differ only in letter case follow the same path, so the
        // comparer alone tells them apart at the leaf.
        c = char.ToUpper( c, m_culture );

        // Even byte indexes take the character's high byte and odd ones take its low byte, so the
        // byte order follows the character's numeric value.
        if( ( index & 1 ) == 0 )
        {
          // high byte
          b = checked( (byte)( (uint)c >> 8 ) );
        }
        else
        {
          // The unchecked cast keeps only the low 8 bits.
          b = (byte)c;
        }
      }
      else if( stringIndex == key.Length )
      {
        // Both byte positions just past the last character (2·Length and 2·Length+1) read as the
        // terminator. This lets a key that is a prefix of a longer one branch off at that point.
        b = 0xFF; // terminating string
      }
      else
      {
        // Indexes beyond 2·Length+1 are rejected. Callers compare depth against
        // ComputeKeyByteLength(key)+1 so that they stop first.
        throw new ArgumentOutOfRangeException( "stringIndex", stringIndex, "Key byte index" );
      }

      return b;
    }

    /// <summary>
    /// Copies count key bytes, starting at byte sourceIndex, into destination starting at
    /// destinationIndex, working from the last byte back to the first. A count of zero or less
    /// copies nothing.
    /// </summary>
    void CopyKeyBytes( string source, int sourceIndex, byte[] destination, int destinationIndex, int count )
    {
      if( count <= 0 )
        return;

      checked
      {
        // Both indexes now point at the last byte. For example, sourceIndex 2 and count 3 copy key
        // bytes 4, 3 and 2 into destination slots 2, 1 and 0.
        sourceIndex += count - 1;
        destinationIndex += count - 1;
      }

      if( destinationIndex == destination.Length )
        destination.ToString();

      do
      {
        // Post-decrement moves both cursors back one byte per pass until count reaches zero.
        byte b = GetKeyByte( source, sourceIndex-- );
        destination[ destinationIndex-- ] = b;
      } while( --count > 0 );
    }

    /// <summary>
    /// Leaves and inner nodes share the Item base, so a type test tells them apart.
    /// </summary>
    bool IS_LEAF( Item x )
    {
      return x is art_leaf;
    }

    /// <summary>
    /// Like LEAF_RAW, this is a plain cast and throws InvalidCastException if given an inner node.
    /// </summary>
    art_leaf SET_LEAF( Item x )
    {
      return (art_leaf)x;
    }

    art_leaf LEAF_RAW( Item x )
    {
      return (art_leaf)x;
    }

    /// <summary>
    /// Creates an empty node of the requested kind with arrays sized for it. It sets type so that
    /// later switches on type agree with the runtime class, and an unknown kind throws.
    /// </summary>
    art_node alloc_node( NodeType type )
    {
      art_node node;
      switch( type )
      {
        case NodeType.Node4:
          node = new art_node4();
          break;
        case NodeType.Node16:
          node = new art_node16();
          break;
        case NodeType.Node48:
          node = new art_node48();
          break;
        case NodeType.Node256:
          node = new art_node256();
          break;
        default:
          throw new Exception();
      }

      node.type = type;
      return node;
    }

    /// <summary>
    /// Used by the constructor and by Clear. Dropping the root detaches every node at once, and the
    /// method returns 0 in every case.
    /// </summary>
    public int art_tree_init()
    {
      this.root = null;
      this.size = 0;
      return 0;
    }

    /// <summary>
    /// Recursively visits every inner node under node. It assigns no field, so root and size stay
    /// as they are.
    /// </summary>
    void destroy_node( Item node )
    {
      // Break if null
      if( node == null )
        return;

      // Break if leaf
      if( IS_LEAF( node ) )
        return;

      art_node n = (art_node)node;

      int childIndex;
      NodeType type = n.type;
      switch( type )
      {
        case NodeType.Node4:
          art_node4 n4 = (art_node4)node;
          // Node4 and Node16 keep their children packed in the first num_children slots.
          for( childIndex = 0; childIndex < n.num_children; childIndex = checked( childIndex + 1 ) ) {
            destroy_node( n4.children[ childIndex ] );
          }
          break;

        case NodeType.Node16:
          art_node16 n16 = (art_node16)node;
          for( childIndex = 0; childIndex < n.num_children; childIndex = checked( childIndex + 1 ) ) {
            destroy_node( n16.children[ childIndex ] );
          }
          break;

        case NodeType.Node48:
          art_node48 n48 = (art_node48)node;
          // Any null slot met here returns at the top of the recursive call.
          for( childIndex = 0; childIndex < n.num_children; childIndex = checked( childIndex + 1 ) ) {
            destroy_node( n48.children[ childIndex ] );
          }
          break;

        case NodeType.Node256:
          art_node256 n256 = (art_node256)node;
          // Node256 children sit at their key byte, so all 256 slots are scanned and empty ones
          // skipped.
          for( childIndex = 0; childIndex < 256; childIndex = checked( childIndex + 1 ) ) {
            if( n256.children[ childIndex ] != null )
              destroy_node( n256.children[ childIndex ] );
          }
          break;

        default:
          throw new Exception();
      }
    }

    public void art_tree_destroy()
    {
      destroy_node( this.root );
    }

    /// <summary>
    /// The member order matters: TreeTraversalGetNextLeaf uses type &gt;= Node48 to pick the two
    /// kinds whose children array can have gaps.
    /// </summary>
    public enum NodeType : byte
    {
      Node4 = 1,
      Node16,
      Node48,
      Node256,
    };

    /// <summary>
    /// Common base that lets any child slot, and the root, hold either a leaf or an inner node.
    /// </summary>
    public class Item
    {
    }

    public class art_node : Item
    {
      /// <summary>
      /// Must match the concrete class; alloc_node sets it, and copy_header leaves it alone.
      /// </summary>
      public NodeType type;
      public byte num_children;
      /// <summary>
      /// Full length in bytes of the node's compressed path. It can exceed MAX_PREFIX_LEN, and then
      /// only the first MAX_PREFIX_LEN bytes are stored in partial.
      /// </summary>
      public int partial_len;
      public byte[] partial = new byte[ MAX_PREFIX_LEN ];
      /// <summary>
      /// Allocated by each subclass with that node's capacity.
      /// </summary>
      public Item[] children;

      /// <summary>
      /// Debug text such as "Node4:2(0 A)" for a node with two children and a stored path of 0x00,
      /// 0x41.
      /// </summary>
      public override string ToString()
      {
        var builder = new System.Text.StringBuilder();

        builder.Append( this.type );
        builder.Append( ':' );
        builder.Append( this.num_children );
        builder.Append( "(" );
        int num = Math.Min( MAX_PREFIX_LEN, this.partial_len );
        for( int i = 0; i < num; i = checked( i + 1 ) )
        {
          if( i > 0 ) { builder.Append( ' ' ); }
          builder.Append( DisplayKeyByte( this.partial[ i ] ) );
        }
        builder.Append( ')' );

        return builder.ToString();
      }
    }

    /* Small node with only 4 children */
    public class art_node4 : art_node
    {
      /// <summary>
      /// Kept in ascending order, parallel to children, by add_child4. minimum and maximum rely on
      /// this order when they take the first and last slots.
      /// </summary>
      public byte[] keys;
      public art_node4()
      {
        this.keys = new byte[ 4 ];
        this.children = new Item[ 4 ];
      }
    }

    /* Node with 16 children */
    public class art_node16 : art_node
    {
      /// <summary>
      /// Kept in ascending order like Node4, with matching children in the same slots. Slots at or
      /// beyond num_children may still hold old bytes.
      /// </summary>
      public byte[] keys;
      public art_node16()
      {
        this.keys = new byte[ 16 ];
        this.children = new Item[ 16 ];
      }
    }

    /* Node with 48 children, but 256 keys */
    public class art_node48 : art_node
    {
      /// <summary>
      /// Indexed by key byte; each entry holds the child's slot plus one, and 0 means no child. For
      /// example, a child in slot 3 under byte 0x41 gives keys[0x41] = 4.
      /// </summary>
      public byte[] keys;
      public art_node48()
      {
        this.keys = new byte[ 256 ];
        this.children = new Item[ 48 ];
      }
    }

    /* Full node with 256 children */
    public class art_node256 : art_node
    {
      /// <summary>
      /// Each child sits at the index equal to its key byte, so no separate key array is needed.
      /// </summary>
      public art_node256()
      {
        this.children = new Item[ 256 ];
      }
    }

    /// <summary>
    /// Keeps the key exactly as given, without upper-casing, so enumeration and the comparer see
    /// the original text.
    /// </summary>
    public class art_leaf : Item
    {
      public ValueType value;
      public string key;

      public override string ToString()
      {
        return string.Format( "leaf:'{0}'", this.key );
      }
    }

    /// <summary>
    /// Returning 0 lets iteration continue. Any other value stops it and becomes the return value
    /// of art_iter or art_iter_prefix.
    /// </summary>
    public delegate int art_callback( object userData, string key, ValueType value );

    /// <summary>
    /// Key view over the tree. Add and Clear throw, while Contains and Remove go to the dictionary
    /// members.
    /// </summary>
    class KeyCollection : ICollection<string>
    {
      AdaptiveRadixTreeString<ValueType> m_tree;

      public KeyCollection( AdaptiveRadixTreeString<ValueType> tree )
      {
        m_tree = tree;
      }

      void ICollection<string>.Add( string item )
      {
        throw new NotSupportedException();
      }

      void ICollection<string>.Clear()
      {
        throw new NotSupportedException();
      }

      bool ICollection<string>.Contains( string item )
      {
        return ( (IDictionary<string, ValueType>)m_tree ).ContainsKey( item );
      }

      void ICollection<string>.CopyTo( string[] array, int arrayIndex )
      {
        // The lambda captures arrayIndex and advances it for each key in tree order. A too-short
        // array raises IndexOutOfRangeException after the earlier slots have been written.
        m_tree.art_iter( (userData, key, value) => { array[ arrayIndex++ ] = key; return 0; }, null );
      }

      int ICollection<string>.Count
      {
        // size is a ulong, so this checked cast throws OverflowException above int.MaxValue.
        get { return checked( (int)m_tree.size ); }
      }

      bool ICollection<string>.IsReadOnly
      {
        get { return true; }
      }

      bool ICollection<string>.Remove( string item )
      {
        return ( (IDictionary<string, ValueType>)m_tree ).Remove( item );
      }

      IEnumerator<string> IEnumerable<string>.GetEnumerator()
      {
        return new EnumeratorKey( m_tree );
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
        return new EnumeratorKey( m_tree );
      }
    }

    /// <summary>
    /// Value view over the tree. Add, Clear and Remove throw because values do not identify
    /// entries.
    /// </summary>
    class ValueCollection : ICollection<ValueType>
    {
      AdaptiveRadixTreeString<ValueType> m_tree;

      public ValueCollection( AdaptiveRadixTreeString<ValueType> tree )
      {
        m_tree = tree;
      }

      void ICollection<ValueType>.Add( ValueType item )
      {
        throw new NotSupportedException();
      }

      void ICollection<ValueType>.Clear()
      {
        throw new NotSupportedException();
      }

      bool ICollection<ValueType>.Contains( ValueType item )
      {
        bool found = false;
        // Linear scan using the default equality comparer. The callback returns 1 at the first
        // match, which ends art_iter early.
        m_tree.art_iter( (userData, key, value) => { if( EqualityComparer<ValueType>.Default.Equals( value, item ) ) { found = true; return 1; } return 0; }, null );
        return found;
      }

      void ICollection<ValueType>.CopyTo( ValueType[] array, int arrayIndex )
      {
        m_tree.art_iter( (userData, key, value) => { array[ arrayIndex++ ] = value; return 0; }, null );
      }

      int ICollection<ValueType>.Count
      {
        get { return checked( (int)m_tree.size ); }
      }

      bool ICollection<ValueType>.IsReadOnly
      {
        get { return true; }
      }

      bool ICollection<ValueType>.Remove( ValueType item )
      {
        throw new NotSupportedException();
      }

      IEnumerator<ValueType> IEnumerable<ValueType>.GetEnumerator()
      {
        return new EnumeratorValue( m_tree );
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
        return new EnumeratorValue( m_tree );
      }
    }

    /// <summary>
    /// Shared state for the three enumerators: a stack of positions into the live nodes, and the
    /// leaf last reached by MoveNext.
    /// </summary>
    class Enumerator
    {
      AdaptiveRadixTreeString<ValueType> m_tree;
      Stack<TreeTraversalPosition> m_traversalStack;
      art_leaf m_currentLeaf;

      public Enumerator( AdaptiveRadixTreeString<ValueType> tree )
      {
        m_tree = tree;
        Reset();
      }

      public art_leaf CurrentLeaf
      {
        get
        {
          // Before the first MoveNext, and after MoveNext has returned false, no leaf is current.
          if( m_currentLeaf == null )
            throw new InvalidOperationException( "The enumerator is positioned before the first element of the collection or after the last element." );

          return m_currentLeaf;
        }
      }

      public void Dispose()
      {
      }

      public bool MoveNext()
      {
        // TreeTraversalGetNextLeaf advances the stack in place and returns null once every leaf
        // has been visited.
        m_currentLeaf = m_tree.TreeTraversalGetNextLeaf( m_traversalStack );
        return m_currentLeaf != null;
      }

      public void Reset()
      {
        // Rebuilds the stack from the current root, so a later MoveNext starts from the first leaf
        // again.
        m_traversalStack = m_tree.TreeTraversalStart();
        m_currentLeaf = null;
      }
    }

    class EnumeratorKey : Enumerator, IEnumerator<string>
    {
      public EnumeratorKey( AdaptiveRadixTreeString<ValueType> tree )
        : base( tree )
      {
      }

      string IEnumerator<string>.Current
      {
        get { return this.CurrentLeaf.key; }
      }

      object System.Collections.IEnumerator.Current
      {
        get { return this.CurrentLeaf.key; }
      }
    }

    class EnumeratorValue : Enumerator, IEnumerator<ValueType>
    {
      public EnumeratorValue( AdaptiveRadixTreeString<ValueType> tree )
        : base( tree )
      {
      }

      ValueType IEnumerator<ValueType>.Current
      {
        get { return this.CurrentLeaf.value; }
      }

      object System.Collections.IEnumerator.Current
      {
        get { return this.CurrentLeaf.value; }
      }
    }

    class EnumeratorKeyValuePair : Enumerator, IEnumerator<KeyValuePair<string, ValueType>>
    {
      public EnumeratorKeyValuePair( AdaptiveRadixTreeString<ValueType> tree )
        : base( tree )
      {
      }

      KeyValuePair<string, ValueType> IEnumerator<KeyValuePair<string, ValueType>>.Current
      {
        get
        {
          art_leaf leaf = this.CurrentLeaf;
          return new KeyValuePair<string, ValueType>( leaf.key, leaf.value );
        }
      }

      object System.Collections.IEnumerator.Current
      {
        get
        {
          art_leaf leaf = this.CurrentLeaf;
          return new KeyValuePair<string, ValueType>( leaf.key, leaf.value );
        }
      }
    }

    // ICollection

    ICollection<string> IDictionary<string, ValueType>.Keys
    {
      // The same view object is returned each time; it was built in the constructor.
      get { return m_keyCollection; }
    }

    ICollection<ValueType> IDictionary<string, ValueType>.Values
    {
      get { return m_valueCollection; }
    }

    ValueType IDictionary<string, ValueType>.this[ string key ]
    {
      get
      {
        if( key == null )
          throw new ArgumentNullException( "key" );

        art_leaf leaf = search_leaf( key );
        // The leaf itself is looked up, so a stored value equal to default(ValueType) is still
        // found.
        if( leaf == null )
          throw new KeyNotFoundException( key );

        return leaf.value;
      }
      // Inserts the key or overwrites its value. The read-only check comes before the null check.
      set
      {
        if( m_readOnly )
          throw new NotSupportedException();

        if( key == null )
          throw new ArgumentNullException( "key" );

        // art_insert increases size only for a new key; it does not change size when an existing
        // leaf's value is overwritten.
        art_insert( key, value );
      }
    }

    void IDictionary<string, ValueType>.Add( string key, ValueType value )
    {
      if( key == null )
        throw new ArgumentNullException( "key" );

      if( m_readOnly )
        throw new NotSupportedException( "The IDictionary is read-only." );

      // The key is looked up first, so an existing value is left untouched when the exception is
      // raised.
      if( search_leaf( key ) != null )
        throw new ArgumentException( "An element with the same key already exists in the IDictionary." );

      // For a new key, art_insert returns default(ValueType), and the local is not read
      // afterwards.
      ValueType added = art_insert( key, value );
    }

    bool IDictionary<string, ValueType>.ContainsKey( string key )
    {
      return search_leaf( key ) != null;
    }

    /// <summary>
    /// art_delete gives no found flag that the caller can rely on, because a stored default value
    /// looks like a miss. A change in size is what shows a removal.
    /// </summary>
    bool IDictionary<string, ValueType>.Remove( string key )
    {
      ulong before = this.size;
      art_delete( key );
      return this.size != before;
    }

    /// <summary>
    /// Works on the leaf itself, so a stored default(ValueType) still returns true.
    /// </summary>
    bool IDictionary<string, ValueType>.TryGetValue( string key, out ValueType value )
    {
      art_leaf leaf = search_leaf( key );
      value = ( leaf != null ) ? leaf.value : default( ValueType );
      return leaf != null;
    }

    // ICollection<KeyValuePair<,>>

    int ICollection<KeyValuePair<string, ValueType>>.Count
    {
      get { return checked( (int)this.size ); }
    }

    bool ICollection<KeyValuePair<string, ValueType>>.IsReadOnly
    {
      get { return false; }
    }

    /// <summary>
    /// Goes straight to art_insert, so an existing key has its value replaced.
    /// </summary>
    void ICollection<KeyValuePair<string, ValueType>>.Add( KeyValuePair<string, ValueType> item )
    {
      this.art_insert( item.Key, item.Value );
    }

    /// <summary>
    /// art_tree_init drops the root, so every node and leaf is detached at once and size returns to
    /// 0.
    /// </summary>
    void ICollection<KeyValuePair<string, ValueType>>.Clear()
    {
      this.art_tree_init();
    }

    /// <summary>
    /// Matches on the key alone; item.Value is not compared.
    /// </summary>
    bool ICollection<KeyValuePair<string, ValueType>>.Contains( KeyValuePair<string, ValueType> item )
    {
      return ( (IDictionary<string, ValueType>)this ).ContainsKey( item.Key );
    }

    void ICollection<KeyValuePair<string, ValueType>>.CopyTo( KeyValuePair<string, ValueType>[] array, int arrayIndex )
    {
      // Writes pairs in the same tree order as recursive_iter and advances the captured arrayIndex
      // for each one.
      this.art_iter( ( userData, key, value ) => { array[ arrayIndex++ ] = new KeyValuePair<string, ValueType>( key, value ); return 0; }, null );
    }

    IEnumerator<KeyValuePair<string, ValueType>> IEnumerable<KeyValuePair<string, ValueType>>.GetEnumerator()
    {
      return new EnumeratorKeyValuePair( this );
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return new EnumeratorKeyValuePair( this );
    }

    /// <summary>
    /// Removes by key alone, whatever item.Value is, and reports whether size went down.
    /// </summary>
    bool ICollection<KeyValuePair<string, ValueType>>.Remove( KeyValuePair<string, ValueType> item )
    {
      ulong before = this.size;
      art_delete( item.Key );
      return this.size != before;
    }

    Item find_child( art_node n, byte c )
    {
      int childIndex;
      return find_child( n, c, out childIndex );
    }

    /// <summary>
    /// Also returns the slot in n.children that holds the child. Insert and delete use this slot to
    /// write a replacement child back into n.
    /// </summary>
    Item find_child( art_node n, byte c, out int childIndex )
    {
      childIndex = find_child_index( n, c );

      if( childIndex >= 0 )
        return n.children[ childIndex ];

      return null;
    }

    /// <summary>
    /// Returns the children slot for key byte c, or -1 when n has no child under that byte.
    /// </summary>
    int find_child_index( art_node n, byte c )
    {
      int childIndex;

      checked
      {
        switch( n.type )
        {
          case NodeType.Node4:
            art_node4 n4 = (art_node4)n;
            // Node4 keys are few and sorted, so a linear scan of the used slots is enough.
            for( childIndex = 0; childIndex < n.num_children; ++childIndex ) {
              if( n4.keys[ childIndex ] == c )
                return childIndex;
            }
            break;

          case NodeType.Node16:
            art_node16 n16 = (art_node16)n;

            // Compare the key to all 16 stored keys
            uint bitfield = 0;
            // All 16 slots are tested, and the mask then drops the unused ones, so old bytes
            // beyond num_children cannot match. For example, with 3 children the mask is 0b111,
            // and a match in slot 1 gives bitfield 0b010 and index 1.
            for( childIndex = 0; childIndex < 16; ++childIndex ) {
              if( n16.keys[ childIndex ] == c )
                bitfield |= (uint)( 1 << childIndex );
            }

            // Use a mask to ignore children that don't exist
            uint mask = (uint)( ( 1 << n.num_children ) - 1 );
            bitfield &= mask;

            // If we have a match (any bit set)
            if( bitfield != 0 )
            {
              // The lowest set bit is the first slot that holds c.
              childIndex = __builtin_ctz( bitfield );
              return childIndex;
            }
            break;

          case NodeType.Node48:
            art_node48 n48 = (art_node48)n;
            // A 0 entry means no child, and any other entry is the slot plus one.
            childIndex = n48.keys[ c ];
            if( childIndex != 0 )
              return checked( childIndex - 1 );
            break;

          case NodeType.Node256:
            art_node256 n256 = (art_node256)n;
            // A Node256 slot index equals the key byte, so c is returned when that slot is
            // occupied.
            if( n256.children[ c ] != null )
              return c;
            break;

          default:
            throw new Exception();
        }

        return -1;
      }
    }

    /// <summary>
    /// Counts how many stored path bytes of n match the key from byte depth onward, stopping at the
    /// first mismatch. The count is capped by the stored length and by the key bytes that remain
    /// before the terminator. For example, a stored path 00 41 00 42 against "AB" at depth 0
    /// returns 4.
    /// </summary>
    int check_prefix( art_node n, /*const*/ string key, int depth )
    {
      int stop = Math.Min( Math.Min( n.partial_len, MAX_PREFIX_LEN ), checked( ComputeKeyByteLength( key ) - depth ) );
      int i;
      for( i = 0; i < stop; i = checked( i + 1 ) ) {
        if( n.partial[ i ] != GetKeyByte( key, checked(depth + i ) ) )
          return i;
      }

      return i;
    }

    /// <summary>
    /// The depth argument is not used. Keys of different length fail with 1 without calling the
    /// comparer; otherwise the comparer's result is returned, with 0 meaning equal.
    /// </summary>
    int leaf_matches( art_leaf n, /*const*/ string key, int depth )
    {
      // Fail if the key lengths are different

      if( n.key.Length != key.Length )
        return 1;

      return m_comparer.Compare( n.key, key );
    }

    /// <summary>
    /// Returns default(ValueType) when the key is absent, which cannot be told apart from a stored
    /// default value.
    /// </summary>
    public ValueType art_search( /*const*/ string key )
    {
      art_leaf leaf = search_leaf( key );
      return ( leaf != null ) ? leaf.value : default( ValueType );
    }

    /// <summary>
    /// Walks down from the root. At each inner node it checks the stored path bytes, skips
    /// partial_len bytes, then follows the child for the byte at depth. Path bytes beyond
    /// MAX_PREFIX_LEN are skipped without being checked, which is why the leaf reached is still
    /// compared with leaf_matches.
    /// </summary>
    art_leaf search_leaf( /*const*/ string key )
    {
      Item item = this.root;
      int depth = 0;

      while( item != null )
      {
        // Might be a leaf
        if( IS_LEAF( item ) )
        {
          art_leaf leaf = LEAF_RAW( item );

          // Check if the expanded path matches
          if( ( leaf_matches( leaf, key, depth ) == 0 ) )
          {
            return leaf;
          }

          return null;
        }

        art_node node = (art_node)item;

        // Bail if the prefix does not match
        if( node.partial_len != 0 )
        {
          int prefix_len = check_prefix( node, key, depth );
          // Only the stored bytes can be compared; any further path bytes are checked by the final
          // leaf comparison.
          if( prefix_len != Math.Min( MAX_PREFIX_LEN, node.partial_len ) )
            return null;

          depth = checked( depth + node.partial_len );
          // 2·Length+1 is the last byte index GetKeyByte accepts, so a path that runs past it
          // cannot match.
          if( depth > checked( ComputeKeyByteLength( key ) + 1 ) )
            return null;
        }

        // Recursively search
        byte b = GetKeyByte( key, depth );
        Item child = find_child( node, b );
        item = (child != null) ? child : null;
        // One more key byte has been used to choose the child.
        depth = checked( depth + 1 );
      }

      return null;
    }

    // Find the minimum leaf under a node
    art_leaf minimum( Item node )
    {
      // Handle base cases

      if( node == null )
        return null;

      if( IS_LEAF( node ) )
        return LEAF_RAW( node );

      art_node n = (art_node)node;

      switch( n.type )
      {
        case NodeType.Node4:
          art_node4 n4 = (art_node4)n;
          // Node4 and Node16 keys are sorted, so slot 0 holds the smallest byte.
          return minimum( n4.children[ 0 ] );

        case NodeType.Node16:
          art_node16 n16 = (art_node16)n;
          return minimum( n16.children[ 0 ] );

        case NodeType.Node48:
          art_node48 n48 = (art_node48)n;
          int childIndex;
          // Finds the smallest key byte that has a child; keys[] holds slot plus one.
          for( childIndex = 0; n48.keys[ childIndex ] == 0; childIndex = checked( childIndex + 1 ) ) ;
          childIndex = checked( n48.keys[ childIndex ] - 1 );
          return minimum( n48.children[ childIndex ] );

        case NodeType.Node256:
          art_node256 n256 = (art_node256)n;
          for( childIndex = 0; n256.children[ childIndex ] == null; childIndex = checked( childIndex + 1 ) ) ;
          return minimum( n256.children[ childIndex ] );

        default:
          throw new Exception();
      }
    }

    // Find the maximum leaf under a node
    art_leaf maximum( Item node )
    {
      // Handle base cases

      if( node == null )
        return null;

      if( IS_LEAF( node ) )
        return LEAF_RAW( node );

      int childIndex;
      art_node n = (art_node)node;

      switch( n.type )
      {
        case NodeType.Node4:
          art_node4 n4 = (art_node4)node;
          return maximum( n4.children[ checked( n.num_children - 1 ) ] );

        case NodeType.Node16:
          art_node16 n16 = (art_node16)node;
          return maximum( n16.children[ checked( n.num_children - 1 ) ] );

        case NodeType.Node48:
          art_node48 n48 = (art_node48)node;
          for( childIndex = 255; n48.keys[ childIndex ] == 0; childIndex = checked( childIndex - 1 ) ) ;
          childIndex = checked( n48.keys[ childIndex ] - 1 );
          return maximum( n48.children[ childIndex ] );

        case NodeType.Node256:
          art_node256 n256 = (art_node256)node;
          for( childIndex = 255; n256.children[ childIndex ] == null; childIndex = checked( childIndex - 1 ) ) ;
          return maximum( n256.children[ childIndex ] );

        default:
          throw new Exception();
      }
    }

    public art_leaf art_minimum()
    {
      return minimum( this.root );
    }

    public art_leaf art_maximum()
    {
      return maximum( this.root );
    }

    /// <summary>
    /// The key is stored as given, not upper-cased.
    /// </summary>
    art_leaf make_leaf( string key, ValueType value )
    {
      return new art_leaf { value = value, key = key };
    }

    /// <summary>
    /// Counts the equal key bytes of two leaves from depth onward, up to the shorter key's byte
    /// length with the terminator left out. "AB" and "AC" at depth 0 give 3. "A" and "AB" give 2,
    /// and at byte 2 they then differ as 0xFF and 0x00.
    /// </summary>
    int longest_common_prefix( art_leaf l1, art_leaf l2, int depth )
    {
      int max_cmp = checked( Math.Min( ComputeKeyByteLength( l1.key ), ComputeKeyByteLength( l2.key ) ) - depth );
      int i;
      for( i = 0; i < max_cmp; i = checked( i + 1 ) ) {
        if( checked( GetKeyByte( l1.key, depth + i ) != GetKeyByte( l2.key, depth + i ) ) )
          return i;
      }
      return i;
    }

    /// <summary>
    /// Copies the child count and the compressed path onto a node of another capacity. dest.type is
    /// left as alloc_node set it.
    /// </summary>
    void copy_header( art_node dest, art_node src )
    {
      dest.num_children = src.num_children;
      dest.partial_len = src.partial_len;
      Array.Copy( src.partial, dest.partial, Math.Min( MAX_PREFIX_LEN, src.partial_len ) );
    }

    /**
       * Calculates the index at which the prefix mismatches.
       * @param n The node to calculate the check the prefix of.
       * @param key The key to check against.
       * @param depth The depth index of the key to start comparing.
       * @return index at which the prefixes mismatch.
       */
    int prefix_mismatch( art_node n, /*const*/ string key, int depth )
    {
      // The first pass compares only the stored bytes, bounded by the key bytes left before the
      // terminator.
      int max_cmp = Math.Min( Math.Min( MAX_PREFIX_LEN, n.partial_len ), checked( ComputeKeyByteLength( key ) - depth ) );
      int index;

      for( index = 0; index < max_cmp; index = checked( index + 1 ) ) {
        if( n.partial[ index ] != GetKeyByte( key, checked(depth + index) ) )
          return index;
      }

      // If the prefix is short we can avoid finding a leaf
      if( n.partial_len > MAX_PREFIX_LEN )
      {
        // Prefix is longer than what we've checked, find a leaf
        art_leaf l = minimum( n );
        // All leaves under n share its whole path, so any leaf can supply the bytes past
        // MAX_PREFIX_LEN. The loop is bounded by key lengths and not by partial_len, so the result
        // can exceed partial_len, which callers account for. For example, with partial_len 12 and
        // the key first differing at byte 10, the result is 10.
        max_cmp = checked( Math.Min( ComputeKeyByteLength( l.key ), ComputeKeyByteLength( key ) ) - depth );
        for( ; index < max_cmp; index = checked( index + 1 ) ) {
          byte b1 = GetKeyByte( l.key, checked( index + depth ) );
          byte b2 = GetKeyByte( key, checked( depth + index ) );
          if( b1 != b2 )
            return index;
        }
      }

      return index;
    }

    /// <summary>
    /// Node256 has a slot for every byte, so it never grows, and the parent arguments are not
    /// needed.
    /// </summary>
    void add_child256( art_node256 n, ref Item parentItem, int parentChildIndex, byte c, Item child )
    {
      checked {
        n.num_children++;
        n.children[ c ] = child;
      }
    }

    /// <summary>
    /// Adds child under byte c. With room left, it takes the first empty children slot, since
    /// removals can leave gaps, and records slot+1 in keys[c]. When full, it moves to a Node256 and
    /// adds the child there.
    /// </summary>
    void add_child48( art_node48 n, ref Item parentItem, int parentChildIndex, byte c, Item child )
    {
      if( n.num_children < 48 )
      {
        int pos;
        for( pos = 0; n.children[ pos ] != null; pos = checked( pos + 1 ) ) ;
        n.children[ pos ] = child;
        n.keys[ c ] = checked( (byte)( pos + 1 ) );
        checked { n.num_children++; }
      }
      else
      {
        art_node256 new_node = (art_node256)alloc_node( NodeType.Node256 );
        for( int i = 0; i < 256; i = checked( i + 1 ) ) {
          // Each occupied byte i moves its child to slot i of the Node256.
          if( n.keys[ i ] != 0 )
            new_node.children[ i ] = n.children[ n.keys[ i ] - 1 ];
        }
        copy_header( new_node, n );

        // The parent's slot is switched to the new node before the child is added, so the parent
        // never points at the outgrown node afterwards.
        this.replace( ref parentItem, parentChildIndex, new_node );

        this.add_child256( new_node, ref parentItem, parentChildIndex, c, child );
      }
    }

    /// <summary>
    /// Adds child under byte c while keeping keys sorted. When full, it moves to a Node48 and adds
    /// the child there.
    /// </summary>
    void add_child16( art_node16 n, ref Item parentItem, int parentChildIndex, byte c, Item child )
    {
      if( n.num_children < 16 )
      {
        // Compare the key to all 16 stored keys
        uint mask = (uint)( ( 1 << n.num_children ) - 1 );
        uint bitfield = 0;
        for( short i = 0; i < 16; i = checked( (short)( i + 1 ) ) )
        {
          // Marks every slot whose key is greater than c; after masking, the lowest mark is where
          // c belongs. For example, keys 10, 20, 30 with c = 25 mark slot 2, so 30 moves to slot 3
          // and 25 takes slot 2.
          if( c < n.keys[ i ] )
            bitfield |= (uint)( 1 << i );
        }

        // Use a mask to ignore children that don't exist
        bitfield &= mask;
        int index;

        // Check if less than any
        if( bitfield != 0 )
        {
          index = __builtin_ctz( bitfield );
          checked {
            // Shifts the tail one slot right to open slot index. Capacity is below 16 here, so the
            // shift stays inside the array.
            Array.Copy( n.keys, index, n.keys, index + 1, n.num_children - index );
            Array.Copy( n.children, index, n.children, index + 1, n.num_children - index );
          }
        }
        else
          index = n.num_children;

        checked {
          n.keys[ index ] = c;
          n.children[ index ] = child;
          n.num_children++;
        }
      }
      else
      {
        // Children are copied packed into slots 0 to 15, and each key byte maps to its slot plus
        // one.
        art_node48 new_node = (art_node48)alloc_node( NodeType.Node48 );

        // Copy the child pointers and populate the key map
        Array.Copy( n.children, new_node.children, n.num_children );
        for( int i = 0; i < n.num_children; ++i ) {
          new_node.keys[ n.keys[ i ] ] = checked( (byte)( i + 1 ) );
        }
        copy_header( new_node, n );

        this.replace( ref parentItem, parentChildIndex, new_node );

        this.add_child48( new_node, ref parentItem, parentChildIndex, c, child );
      }
    }

    /// <summary>
    /// Adds child under byte c at the first slot whose key is greater, keeping keys sorted. For
    /// example, keys 0x00 and 0x41 with c = 0x20 insert at slot 1. When full, it moves to a Node16.
    /// </summary>
    void add_child4( art_node4 n, ref Item parentItem, int parentChildIndex, byte c, Item child )
    {
      if( n.num_children < 4 )
      {
        int index;
        for( index = 0; index < n.num_children; index = checked( index + 1 ) ) {
          if( c < n.keys[ index ] )
            break;
        }

        // Shift to make room
        checked {
          Array.Copy( n.keys, index, n.keys, index + 1, n.num_children - index );
          Array.Copy( n.children, index, n.children, index + 1, n.num_children - index );
        }

        // Insert element
        checked {
          n.keys[ index ] = c;
          n.children[ index ] = child;
          n.num_children++;
        }
      }
      else
      {
        // Node4 keys are already sorted, so they copy straight into the Node16.
        art_node16 new_node = (art_node16)alloc_node( NodeType.Node16 );

        // Copy the child pointers and the key map
        Array.Copy( n.children, new_node.children, n.num_children );
        Array.Copy( n.keys, new_node.keys, n.num_children );
        copy_header( new_node, n );

        this.replace( ref parentItem, parentChildIndex, new_node );

        this.add_child16( new_node, ref parentItem, parentChildIndex, c, child );
      }
    }

    /// <summary>
    /// parentItem and parentChildIndex name the slot that holds n, so a node that grows can replace
    /// itself there.
    /// </summary>
    void add_child( art_node n, ref Item parentItem, int parentChildIndex, byte c, Item child )
    {
      switch( n.type )
      {
        case NodeType.Node4:
          this.add_child4( (art_node4)n, ref parentItem, parentChildIndex, c, child );
          break;

        case NodeType.Node16:
          this.add_child16( (art_node16)n, ref parentItem, parentChildIndex, c, child );
          break;

        case NodeType.Node48:
          this.add_child48( (art_node48)n, ref parentItem, parentChildIndex, c, child );
          break;

        case NodeType.Node256:
          this.add_child256( (art_node256)n, ref parentItem, parentChildIndex, c, child );
          break;

        default:
          throw new Exception();
      }
    }

    /// <summary>
    /// A negative childIndex means item is the slot itself (the root or a ref argument), so the
    /// assignment writes through the ref. Otherwise item is the parent node, and its
    /// children[childIndex] is overwritten with newItem.
    /// </summary>
    void replace( ref Item item, int childIndex, Item newItem )
    {
      if( childIndex < 0 )
        item = newItem;
      else
        ( (art_node)item ).children[ childIndex ] = newItem;
    }

    /**
       * Inserts a new value into the ART tree
       * @arg key The key
       * @arg value Opaque value.
       * @return the previous value if the key already existed
       */
    ValueType recursive_insert( Item item, ref Item parentItem, int parentChildIndex, /*const*/ string key, ValueType value, int depth, ref int old )
    {
      // If we are at a nil node, inject a leaf
      if( item == null )
      {
        // An empty slot takes a new leaf directly. old stays 0, so art_insert counts a new key.
        art_leaf newItem = SET_LEAF( this.make_leaf( key, value ) );
        this.replace( ref parentItem, parentChildIndex, newItem );
        return default(ValueType);
      }

      // Check if we are at a leaf

      if( IS_LEAF( item ) )
      {
        art_leaf leaf = LEAF_RAW( item );

        // Check if given key already exists in tree
        if( leaf_matches( leaf, key, depth ) == 0 )
        {
          // Setting old to 1 stops art_insert from increasing size; the previous value is returned
          // to the caller.
          old = 1;
          ValueType tree_value = leaf.value;
          leaf.value = value;
          return tree_value;
        }

        // New value, we must split the leaf into a node4 and add both leaf
        // and given 2 nodes as childs

        // New value, we must split the leaf into a node4
        art_node4 node = (art_node4)alloc_node( NodeType.Node4 );

        // Create a new leaf
        art_leaf l2 = make_leaf( key, value );

        // Determine longest prefix
        int longest_prefix = longest_common_prefix( leaf, l2, depth );
        // The new Node4 takes as its path every byte both keys share from depth on. The stored
        // part is copied from the new key, and those bytes are the same in both keys.
        node.partial_len = longest_prefix;
        CopyKeyBytes( key, depth, node.partial, 0, Math.Min( MAX_PREFIX_LEN, longest_prefix ) );

        // The Node4 goes into the parent slot before the two leaves are added under it. A Node4
        // with fewer than four children does not grow, so the parent arguments passed below are
        // not used.
        this.replace( ref parentItem, parentChildIndex, node );

        // Add the leafs to the new node4
        // Added use of temp byte value to cater for this behaviour : variable byte c was being set by the first method call 
        // before being passed into the second method and the ultimate value was the same for both parameter values.

        byte c = GetKeyByte( leaf.key, depth + longest_prefix );
        // Both leaves branch at byte depth+longest_prefix. For example, existing "AB" and new "AC"
        // at depth 0 give a path 00 41 00, with the old leaf under 0x42 and the new one under
        // 0x43.
        this.add_child4( node, ref parentItem, parentChildIndex, c, leaf );
        c = GetKeyByte( l2.key, depth + longest_prefix );
        this.add_child4( node, ref parentItem, parentChildIndex, c, l2 );
        return default(ValueType);
      }

      // Check if given node has a prefix
      art_node n = (art_node)item;

      // A node with a compressed path must match it before its children are checked.
      if( n.partial_len != 0 )
      {
        // Determine if the prefixes differ, since we need to split
        int prefix_diff = prefix_mismatch( n, key, depth );

        // The whole path matches; prefix_mismatch can return more than partial_len, hence the >=
        // test. Descent continues past the path.
        if( prefix_diff >= n.partial_len )
        {
          depth = checked( depth + n.partial_len );
        }
        else
        {
          // Create a new node
          art_node4 n4 = (art_node4)alloc_node( NodeType.Node4 );
          // The path differs partway, so it is split. A new Node4 takes the shared bytes and
          // adopts both the old node and a new leaf.
          n4.partial_len = prefix_diff;
          Array.Copy( n.partial, n4.partial, Math.Min( MAX_PREFIX_LEN, prefix_diff ) );

          this.replace( ref parentItem, parentChildIndex, n4 );

          // Adjust the prefix of the old node
          int index;
          // The whole path is stored. Its byte at the mismatch becomes the old node's key in the
          // Node4, and the bytes after it move to the front. For example, path p0 to p4 with
          // prefix_diff 2 leaves the Node4 with p0 p1, the old node under p2, and the old node's
          // path p3 p4 with partial_len 2.
          if( n.partial_len <= MAX_PREFIX_LEN )
          {
            this.add_child4( n4, ref parentItem, parentChildIndex, n.partial[ prefix_diff ], n );
            checked {
              n.partial_len -= ( prefix_diff + 1 );
              Array.Copy( n.partial, prefix_diff + 1, n.partial, 0, Math.Min( MAX_PREFIX_LEN, n.partial_len ) );
            }
          }
          else
          {
            checked {
              // partial_len is reduced first so that the copy below uses the remaining length.
              n.partial_len -= ( prefix_diff + 1 );
            }

            art_leaf l = minimum( n );

            // The leaf's byte at this position equals the old node's unstored path byte there, so
            // it becomes the old node's key in the Node4.
            index = GetKeyByte( l.key, checked( depth + prefix_diff ) );
            this.add_child4( n4, ref parentItem, parentChildIndex, (byte)index, n );

            CopyKeyBytes( l.key,
                checked(depth + prefix_diff + 1),
                n.partial, 0,
                Math.Min( MAX_PREFIX_LEN, n.partial_len )
                );
          }

          // Create a new leaf
          art_leaf l2 = make_leaf( key, value );

          // By the definition of prefix_diff this byte differs from the old node's byte, so the
          // two children get separate keys.
          index = GetKeyByte( key, checked( depth + prefix_diff ) );

          this.add_child4( n4, ref parentItem, parentChildIndex, (byte)index, l2 );

          // We inserted above
          return default(ValueType);
        }
      }

      // Find a child to recurse to
      {
        // Recurses with this node as the parent and the child's slot, so a child that grows or
        // splits replaces itself here. depth+1 accounts for the byte just used.
        byte c = GetKeyByte( key, depth );
        int childIndex;
        Item child = find_child( n, c, out childIndex );

        if( child != null )
        {
          return this.recursive_insert( child, ref item, childIndex, key, value, checked( depth + 1 ), ref old );
        }

        // No child, node goes within us
        art_leaf l = make_leaf( key, value );

        // No child uses this byte, so the leaf is added here. This node may grow and replace
        // itself in its own parent slot.
        c = GetKeyByte( key, depth );
        add_child( n, ref parentItem, parentChildIndex, c, l );

        return default( ValueType );
      }
    }

    /// <summary>
    /// Starts at the root with slot index -1, so replacements are written into root itself. It
    /// returns the previous value when the key existed and default otherwise, and increases size
    /// only for a new key.
    /// </summary>
    public ValueType art_insert( /*const*/ string key, ValueType value )
    {
      int old = 0;
      ValueType rc = this.recursive_insert( this.root, ref this.root, -1, key, value, 0, ref old );
      if( old == 0 )
        checked { this.size++; }

      return rc;
    }

    /// <summary>
    /// Clears the slot for byte c. When the count drops to 37, the node is replaced through _ref by
    /// a Node48 with children packed in byte order and keys[i] = slot + 1.
    /// </summary>
    void remove_child256( art_node256 n, ref Item _ref, byte c )
    {
      n.children[ c ] = null;
      checked { n.num_children--; }

      if( n.num_children == 37 )
      {
        art_node48 new_node = (art_node48)alloc_node( NodeType.Node48 );
        _ref = new_node;

        copy_header( new_node, n );

        int pos = 0;
        for( int i = 0; i < 256; i = checked( i + 1 ) )
        {
          if( n.children[ i ] != null )
          {
            new_node.children[ pos ] = n.children[ i ];
            new_node.keys[ i ] = checked( (byte)( pos + 1 ) );
            checked { pos++; }
          }
        }
      }
    }

    /// <summary>
    /// keys[c] gives the slot plus one, and both entries are cleared. At 12 children the node
    /// becomes a Node16, built by walking bytes 0 to 255 so that its keys come out sorted.
    /// </summary>
    void remove_child48( art_node48 n, ref Item _ref, byte c )
    {
      int pos = n.keys[ c ];
      n.keys[ c ] = 0;
      n.children[ checked( pos - 1 ) ] = null;
      checked {
        n.num_children--;
      }

      if( n.num_children == 12 )
      {
        art_node16 new_node = (art_node16)alloc_node( NodeType.Node16 );
        _ref = new_node;

        copy_header( new_node, n );

        // Remove empty children and put defined children at the front of the keys (sorted)
        int new_pos = 0;
        for( int i = 0; i < 256; i = checked( i + 1 ) )
        {
          pos = n.keys[ i ];
          if( pos != 0 )
          {
            checked {
              new_node.keys[ new_pos ] = (byte)i;
              new_node.children[ new_pos ] = n.children[ pos - 1 ];
              new_pos++;
            }
          }
        }
      }
    }

    /// <summary>
    /// Finds the child by reference among the used slots and shifts the tail one slot left. At 3
    /// children it becomes a Node4; four slots are copied, but only the first num_children are read
    /// afterwards.
    /// </summary>
    void remove_child16( art_node16 n, ref Item _ref, ref Item leaf )
    {
      int pos = Math.Max( 0, Array.IndexOf( n.children, leaf, 0, n.num_children ) );

      checked {
        Array.Copy( n.keys, pos + 1, n.keys, pos, n.num_children - 1 - pos );
        Array.Copy( n.children, pos + 1, n.children, pos, n.num_children - 1 - pos );
        n.num_children--;
      }

      const int NODE4MIN = 4;
      if( n.num_children == NODE4MIN - 1 )
      {
        // Shrink to a node 4
        art_node4 new_node = (art_node4)alloc_node( NodeType.Node4 );
        _ref = new_node;

        copy_header( new_node, n );
        Array.Copy( n.keys, new_node.keys, NODE4MIN );
        Array.Copy( n.children, new_node.children, NODE4MIN );
      }
    }

    /// <summary>
    /// Removes the child by reference. Once only one child is left, the Node4 gives way to that
    /// child through _ref.
    /// </summary>
    void remove_child4( art_node4 n, ref Item _ref, ref Item leaf )
    {
      int pos = Math.Max( 0, Array.IndexOf( n.children, leaf, 0, n.num_children ) );

      checked {
        Array.Copy( n.keys, pos + 1, n.keys, pos, n.num_children - 1 - pos );
        Array.Copy( n.children, pos + 1, n.children, pos, n.num_children - 1 - pos );
        n.num_children--;
      }

      // Remove nodes with only a single child
      if( n.num_children == 1 )
      {
        Item child = n.children[ 0 ];

        // If not leaf, concatenate partial prefixes

        if( !( IS_LEAF( child ) ) )
        {
          // The remaining inner child takes over this node's path plus the key byte that led to
          // it. For example, path a with key k and child path b c give the child a path a k b c
          // with partial_len 4, as far as MAX_PREFIX_LEN bytes fit.
          art_node cn = (art_node)child;

          // Verify we don't exceed the maximum prefix length to store
          int prefix = n.partial_len;
          if( prefix < MAX_PREFIX_LEN )
          {
            n.partial[ prefix ] = n.keys[ 0 ];
            checked { prefix++; }
          }

          if( prefix < MAX_PREFIX_LEN )
          {
            checked {
              int sub_prefix = Math.Min( cn.partial_len, MAX_PREFIX_LEN - prefix );
              Array.Copy( cn.partial, 0, n.partial, prefix, sub_prefix );
              prefix += sub_prefix;
            }
          }

          // Create new prefix of what is leftover
          Array.Copy( n.partial, cn.partial, Math.Min( prefix, MAX_PREFIX_LEN ) );

          checked {
            // The new length counts every byte, even ones that no longer fit in partial; those are
            // later read from a leaf by prefix_mismatch.
            cn.partial_len += n.partial_len + 1;
          }
        }

        // A leaf child needs no path change because it holds its full key.
        _ref = child;
      }
    }

    /// <summary>
    /// Node4 and Node16 find the child to remove by reference, while Node48 and Node256 find it by
    /// key byte.
    /// </summary>
    void remove_child( art_node n, ref Item _ref, byte c, ref Item leaf )
    {
      switch( n.type )
      {
        case NodeType.Node4:
          this.remove_child4( (art_node4)n, ref _ref, ref leaf );
          break;

        case NodeType.Node16:
          this.remove_child16( (art_node16)n, ref _ref, ref leaf );
          break;

        case NodeType.Node48:
          this.remove_child48( (art_node48)n, ref _ref, c );
          break;

        case NodeType.Node256:
          this.remove_child256( (art_node256)n, ref _ref, c );
          break;

        default:
          throw new Exception();
      }
    }

    /// <summary>
    /// _ref is the slot that holds item. A matching leaf at the top clears that slot. Otherwise the
    /// search follows search_leaf, and a matching leaf child is removed from n, which may shrink or
    /// collapse n through _ref.
    /// </summary>
    art_leaf recursive_delete( Item item, ref Item _ref, /*const*/ string key, int depth )
    {
      // Search terminated
      if( item == null )
        return null;

      // Handle hitting a leaf node

      if( IS_LEAF( item ) )
      {
        art_leaf leaf = LEAF_RAW( item );
        if( leaf_matches( leaf, key, depth ) == 0 )
        {
          _ref = null;
          return leaf;
        }

        return null;
      }

      // Bail if the prefix does not match
      art_node n = (art_node)item;
      if( n.partial_len != 0 )
      {
        // Only the stored path bytes are checked here; the leaf comparison settles the rest.
        int prefix_len = check_prefix( n, key, depth );
        if( prefix_len != Math.Min( MAX_PREFIX_LEN, n.partial_len ) )
        {
          return null;
        }
        depth = checked( depth + n.partial_len );
        if( depth > checked( ComputeKeyByteLength( key ) + 1 ) )
          return null;
      }

      // Find child node

      byte c = GetKeyByte( key, depth );
      int childIndex;
      Item child = find_child( n, c, out childIndex );

      if( child == null )
        return null;

      // If the child is leaf, delete from this node

      if( IS_LEAF( child ) )
      {
        art_leaf leaf = LEAF_RAW( child );
        if( leaf_matches( leaf, key, depth ) == 0 )
        {
          // The byte passed equals c; for Node4 and Node16, child identifies the entry instead.
          this.remove_child( n, ref _ref, GetKeyByte( key, depth ), ref child );
          return leaf;
        }

        // The recursion passes the child's own slot in n.children, so a shrunk or collapsed child
        // is written back into n.
        return null;
      }

      // Recurse
      return this.recursive_delete( child, ref n.children[ childIndex ], key, checked( depth + 1 ) );
    }

    /**
       * Deletes a value from the ART tree
       * @arg key The key
       * @return NULL if the item was not found, otherwise
       * the value pointer is returned.
       */
    public ValueType art_delete( /*const*/ string key )
    {
      // Returns the removed value, or default when nothing matched. size goes down only when a
      // leaf was actually removed.
      art_leaf l = recursive_delete( this.root, ref this.root, key, 0 );

      if( l != null )
      {
        checked { this.size--; }

        return l.value;
      }

      return default(ValueType);
    }

    /// <summary>
    /// Visits leaves in ascending byte order of the upper-cased key: sorted slots for Node4 and
    /// Node16, and bytes 0 to 255 for Node48 and Node256. The first non-zero callback result stops
    /// the walk and is passed back up.
    /// </summary>
    int recursive_iter( Item item, art_callback cb, object userData )
    {
      // Handle base cases.
      if( item == null )
        return 0;

      if( IS_LEAF( item ) )
      {
        art_leaf leaf = LEAF_RAW( item );
        return cb( userData, leaf.key, leaf.value );
      }

      int childIndex, result;

      art_node n = (art_node)item;
      NodeType type = n.type;

      switch( type )
      {
        case NodeType.Node4:
          for( childIndex = 0; childIndex < n.num_children; childIndex = checked( childIndex + 1 ) ) {
            result = this.recursive_iter( ((art_node4)n).children[ childIndex ], cb, userData );
            if( result != 0 )
              return result;
          }
          break;

        case NodeType.Node16:
          for( childIndex = 0; childIndex < n.num_children; childIndex = checked( childIndex + 1 ) ) {
            result = this.recursive_iter( ( (art_node16)n ).children[ childIndex ], cb, userData );
            if( result != 0 )
              return result;
          }
          break;

        case NodeType.Node48:
          art_node48 n48 = (art_node48)n;
          for( int key = 0; key < 256; key = checked( key + 1 ) ) {
            int idx = n48.keys[ key ];
            if( idx == 0 )
              continue;
            // keys[] holds slot plus one, so subtracting one gives the children slot.
            result = recursive_iter( n48.children[ idx - 1 ], cb, userData );
            if( result != 0 )
              return result;
          }
          break;

        case NodeType.Node256:
          art_node256 n256 = (art_node256)n;
          for( int key = 0; key < 256; key = checked( key + 1 ) ) {
            if( n256.children[ key ] == null )
              continue;
            result = recursive_iter( n256.children[ key ], cb, userData );
            if( result != 0 )
              return result;
          }
          break;

        default:
          throw new Exception();
      }
      return 0;
    }

    /**
       * Iterates through the entries pairs in the map,
       * invoking a callback for each. The call back gets a
       * key, value for each and returns an integer stop value.
       * If the callback returns non-zero, then the iteration stops.
       * @arg cb The callback function to invoke
       * @arg userData Opaque handle passed to the callback
       * @return 0 on success, or the return of the callback.
       */
    public int art_iter( art_callback cb, object userData )
    {
      return this.recursive_iter( this.root, cb, userData );
    }

    /// <summary>
    /// Calls to this method are compiled only in DEBUG builds.
    /// </summary>
    [Conditional( "DEBUG" )]
    void Log( string format, params object[] args )
    {
      if( m_log )
      {
      }
    }

    /// <summary>
    /// A node on the traversal path and the last children slot visited in it, where -1 means none
    /// yet.
    /// </summary>
    struct TreeTraversalPosition
    {
      public art_node Node;
      public int Index;
    }

    /// <summary>
    /// A null stack stands for an empty tree. A lone leaf root is placed under a one-child Node4 so
    /// that the walk returns it once.
    /// </summary>
    Stack<TreeTraversalPosition> TreeTraversalStart()
    {
      if( root == null )
      {
        return null;
      }

      var stack = new Stack<TreeTraversalPosition>();

      var position = new TreeTraversalPosition( );
      if( IS_LEAF( root ) )
      {
        art_node4 holder = (art_node4)alloc_node( NodeType.Node4 );
        holder.children[ 0 ] = root;
        holder.num_children = 1;
        position.Node = holder;
      }
      else
        position.Node = (art_node)root;
      // Starting at -1 makes the first increment look at slot 0.
      position.Index = -1;

      stack.Push( position );

      return stack;
    }

    /// <summary>
    /// Depth-first walk. It pops a position, advances to the next non-null slot, and pushes the
    /// position back. An inner child is then pushed at -1, while a leaf is returned. An exhausted
    /// node is not pushed back, so the walk resumes in its parent. Node48 is walked in slot order,
    /// which can differ from the byte order used by recursive_iter.
    /// </summary>
    art_leaf TreeTraversalGetNextLeaf( Stack<TreeTraversalPosition> stack )
    {
      if( stack == null )
      {
        // A null stack comes from an empty tree, so this gives null.
        return root as art_leaf;
      }

      while( stack.Count > 0 )
      {
        Item child = null;
        var current = stack.Pop( );

        // find next index with child
        ++current.Index;
        // Node48 and Node256 can have gaps, so their whole array is scanned. Node4 and Node16 are
        // packed, so only num_children slots are scanned.
        while( ( current.Index < ( ( current.Node.type >= NodeType.Node48 ) ? current.Node.children.Length : current.Node.num_children ) )
          && ( ( child = current.Node.children[ current.Index ] ) == null ) )
        {
          ++current.Index;
        }

        if( child != null )
        {
          stack.Push( current );

          if( ( current.Node = child as art_node ) != null )
          {
            current.Index = -1;
            stack.Push( current );
          }
          else
          {
            return LEAF_RAW( child );
          }
        }
      }

      return null;
    }

    /// <summary>
    /// prefix_len counts characters. Keys shorter than that fail with 1; otherwise the comparer
    /// compares the first prefix_len characters with prefix.
    /// </summary>
    int leaf_prefix_matches( art_leaf n, /*const*/ string prefix, int prefix_len )
    {
      // Fail if the key length is too short
      int key_length = n.key.Length;
      if( key_length < prefix_len )
        return 1;

      string substr;

      // Compare the prefix
      if( key_length == prefix_len )
        substr = n.key;
      else
        substr = n.key.Substring( 0, prefix_len );

      return m_comparer.Compare( substr, prefix );
    }

    /**
      * Iterates through the entries pairs in the map,
      * invoking a callback for each that matches a given prefix.
      * The call back gets a key, value for each and returns an integer stop value.
      * If the callback returns non-zero, then the iteration stops.
      * @arg key The prefix of keys to read
      * @arg key_len The length of the prefix
      * @arg cb The callback function to invoke
      * @arg userData Opaque handle passed to the callback
      * @return 0 on success, or the return of the callback.
      */
    public int art_iter_prefix( /*const*/ string key, int key_len, art_callback cb, object userData )
    {
      // Walks like search_leaf, but depth is in bytes while key_len is in characters, so the end
      // of the prefix is at byte key_len·2. When a node's path reaches exactly that point, its
      // whole subtree is iterated.
      Item item = this.root;
      int prefix_len;
      int depth = 0;

      while( item != null )
      {
        // Might be a leaf
        if( IS_LEAF( item ) )
        {
          art_leaf leaf = LEAF_RAW( item );

          // Check if the expanded path matches
          if( leaf_prefix_matches( leaf, key, key_len ) == 0 )
          {
            return cb( userData, leaf.key, leaf.value );
          }

          return 0;
        }

        art_node node = (art_node)item;

        // If the depth matches the prefix, we need to handle this node
        if( depth == checked( key_len * 2 ) )
        {
          // Every leaf under the node shares its path, so checking one leaf decides the whole
          // subtree.
          art_leaf l = minimum( node );
          if( leaf_prefix_matches( l, key, key_len ) == 0 )
            return recursive_iter( node, cb, userData );

          return 0;
        }

        // Bail if the prefix does not match
        else if( node.partial_len != 0 )
        {
          // The result is clamped because prefix_mismatch can read past partial_len through a
          // leaf.
          prefix_len = prefix_mismatch( node, key, depth );
          if( prefix_len > node.partial_len )
            prefix_len = node.partial_len;

          // Guard if the mis-match is longer than the MAX_PREFIX_LEN
          if( prefix_len == 0 )
            return 0;

          // If the whole prefix matched, iterate on this node
          else if( checked( depth + prefix_len ) == checked( key_len * 2 ) )
            return recursive_iter( node, cb, userData );

          // Otherwise, check if the prefix matched
          depth = checked( depth + node.partial_len );
          // A path running past the key's last byte index means no key under it starts with this
          // prefix.
          if( depth > checked( ComputeKeyByteLength( key ) + 1 ) )
            return 0;
        }

        // Recursively search
        byte b = GetKeyByte( key, depth );

        // A missing child ends the loop, and the method returns 0.
        item = find_child( node, b );
        checked { depth++; }
      }

      return 0;
    }
  }
}
