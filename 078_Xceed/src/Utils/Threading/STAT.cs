///////////////////////////////////////////////////////////////////////////////
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading;
using Xceed.FileSystem.Threading;

namespace Xceed.Utils.Threading
{
  /// <summary>
  /// Owns a list of disposable items: disposing the container disposes every element, clears the
  /// list and drops it, so a second Dispose finds m_list null and does nothing.
  /// </summary>
  internal class DisposableListContainer<T> :
    IDisposable
    where T : IDisposable
  {
    List<T>
      m_list;

    public DisposableListContainer()
    {
      m_list = new List<T>();
    }

    #region IDisposable Members

    public void Dispose()
    {
      this.Dispose( true );
      GC.SuppressFinalize( this );
    }



    /// <summary>
    /// With disposing false the elements are left alone and only the reference is dropped; the
    /// public Dispose always passes true.
    /// </summary>
    protected virtual void Dispose( bool disposing )
    {
      if( m_list != null )
      {
        if( disposing )
        {
          //dispose each element of the list
          foreach( T item in m_list )
          {
            item.Dispose();
          }

          m_list.Clear();
        }

        m_list = null;
      }
    }

    #endregion

    /// <summary>
    /// Returns the live list, so callers fill it directly (MultiThreadManager.Start adds its
    /// workers here); after Dispose it returns null.
    /// </summary>
    public IList<T> List
    {
      get
      {
        return m_list;
      }
    }
  }
}

///////////////////////////////////////////////////////////////////////////////
namespace Xceed.Utils.Threading
{
  /// <summary>
  /// Adapts a Stream to ISequentialReadStream and takes ownership of it: Dispose closes the wrapped
  /// stream and forgets it, so a second Dispose does nothing.
  /// </summary>
  internal class GenericSequentialReadStream : ISequentialReadStream, IDisposable
  {
    public GenericSequentialReadStream( Stream stream )
    {
      m_stream = stream;
    }

    #region IDisposable Members

    public void Dispose()
    {
      if( m_stream != null )
        m_stream.Close();

      m_stream = null;
    }

    #endregion

    #region ISequentialReadStream Members

    /// <summary>
    /// May return fewer bytes than count; StreamUtils.ReadStream keeps calling until the request is
    /// filled or a call returns 0.
    /// </summary>
    public int Read( byte[] buffer, int offset, int count )
    {
      return m_stream.Read( buffer, offset, count );
    }

    #endregion

    private Stream m_stream;

  } // GenericSequentialReadStream
}

namespace Xceed.Utils.Threading
{
  /// <summary>
  /// Write-only counterpart of the read adapter; ProcessItems wraps each item's destination in one
  /// of these, and disposing it closes that destination.
  /// </summary>
  internal class GenericSequentialWriteStream : ISequentialWriteStream, IDisposable
  {
    public GenericSequentialWriteStream( Stream stream )
    {
      m_stream = stream;
    }

    #region IDisposable Members

    public void Dispose()
    {
      if( m_stream != null )
        m_stream.Close();

      m_stream = null;
    }

    #endregion

    #region ISequentialWriteStream Members

    /// <summary>
    /// Stream.Write either writes every byte or throws, so count is reported as the amount written,
    /// which StreamUtils.WriteStream counts as progress.
    /// </summary>
    public int Write( byte[] buffer, int offset, int count )
    {
      m_stream.Write( buffer, offset, count );
      return count;
    }

    #endregion

    private Stream m_stream;

  } // GenericSequentialWriteStream
}

///////////////////////////////////////////////////////////////////////////////
namespace Xceed.Utils.Threading
{
  /// <summary>
  /// Same ownership as the sequential adapter, with Seek and SetSize forwarded as well.
  /// </summary>
  internal class GenericWriteStream : IWriteStream, ISequentialWriteStream, IDisposable, ISeekStream
  {
    public GenericWriteStream( Stream stream )
    {
      m_stream = stream;
    }

    #region IDisposable Members

    public void Dispose()
    {
      if( m_stream != null )
        m_stream.Close();

      m_stream = null;
    }

    #endregion

    #region ISequentialWriteStream Members

    public int Write( byte[] buffer, int offset, int count )
    {
      m_stream.Write( buffer, offset, count );
      return count;
    }

    #endregion

    #region ISeekStream Members

    public long Seek( long offset, SeekOrigin seekOrigin )
    {
      return m_stream.Seek( offset, seekOrigin );
    }

    #endregion

    #region IWriteStream Members

    /// <summary>
    /// SetSize maps to Stream.SetLength.
    /// </summary>
    public void SetSize( long newSize )
    {
      m_stream.SetLength( newSize );
    }

    #endregion

    private Stream m_stream;

  } // GenericWriteStream
}

namespace Xceed.Utils.Threading
{
  //////////////////////////////
  
  internal class CMemBlockManager
  {
    /// <summary>
    /// Default block size is 1 &lt;&lt; 20 = 1048576 bytes.
    /// </summary>
    public CMemBlockManager()
      : this( 1 << 20 )
      { } // CMemBlockManager

    /// <summary>
    /// _headFree set to 0xffffffff, the same value as UInt32.MaxValue, means the free list is
    /// empty, so _AllocateBlock fails until AllocateSpace succeeds.
    /// </summary>
    public CMemBlockManager( UInt32 blockSize )
    {
      _data = null;
      _blockSize = blockSize;
      _headFree = 0xffffffff;
    } // CMemBlockManager

    #region [ Public properties ]

    public byte[] Data
    {
      get
      {
        return _data;
      } // Data
    } // Data

    #endregion // [ Public properties ]

    /// <summary>
    /// Carves one byte array into numBlocks blocks of _blockSize bytes; a block is identified by
    /// its byte offset in Data, and free blocks form a singly linked list whose link (offset of the
    /// next free block) sits in each block's first 4 bytes, which is why a block size below 4 is
    /// refused.
    /// </summary>
    public bool AllocateSpace( UInt32 numBlocks )
    {
      // Any earlier array is dropped first, so every block handed out before becomes invalid.
      this.FreeSpace();
      if( _blockSize < 4 || numBlocks < 1 )
        return false;

      UInt32 memSize;
      // The product is computed in 64 bits, and a size past the largest array returns false; for
      // example 16 blocks of 65536 bytes give 1048576 bytes.
      UInt64 memSize64 = (UInt64)numBlocks * _blockSize;
      if( memSize64 > int.MaxValue )
        return false;
      memSize = (UInt32)memSize64;
      if( ( memSize / _blockSize ) != numBlocks )
        return false;

      _data = new byte[ (int)memSize ];
      if( _data == null )
        return false;

      // p counts links written and i is the offset of the current block; with blockSize 65536 and
      // 3 blocks, offset 0 stores 65536, offset 65536 stores 131072, and the loop stops with i =
      // 131072.
      UInt32 i = 0;
      UInt32 p = 0;
      while( checked( p + 1 ) < numBlocks )
      {
        Buffer.BlockCopy( BitConverter.GetBytes( i + _blockSize ),
                          0, _data, (int)i, 4 );
        p++;
        i += _blockSize;
      }

      // The last block ends the list with UInt32.MaxValue; BitConverter writes and reads in the
      // same machine byte order, so the links round-trip.
      Buffer.BlockCopy( BitConverter.GetBytes( UInt32.MaxValue),
                        0, _data, (int)i, 4 );
      _headFree = 0;
      return true;
    } // AllocateSpace

    public void FreeSpace()
    {
      _data = null;
      _headFree = UInt32.MaxValue;
    } // FreeSpace

    /// <summary>
    /// Pops the head of the free list: returns its offset and makes the link stored in that block
    /// the new head; returns UInt32.MaxValue when no block is free. It takes no lock, so concurrent
    /// callers go through CMemBlockManagerMt.
    /// </summary>
    public UInt32 _AllocateBlock()
    {
      if( _headFree == UInt32.MaxValue )
        return UInt32.MaxValue;
      UInt32 temp;
      temp = _headFree;
      _headFree = BitConverter.ToUInt32( _data, (int)_headFree );
      return temp;
    } // _AllocateBlock

    /// <summary>
    /// Pushes p back on the list by writing the current head into p's first 4 bytes; p must be an
    /// offset from _AllocateBlock that is not already on the list, and MaxValue is ignored.
    /// </summary>
    public void _FreeBlock( UInt32 p )
    {
      if( p == UInt32.MaxValue )
        return;

      Buffer.BlockCopy( BitConverter.GetBytes( _headFree ),
                        0, _data, (int)p, 4 );
      _headFree = p;
    } // _FreeBlock

    public UInt32 GetBlockSize()  
    {
      return _blockSize;
    } // GetBlockSize

    // is null is AllocateSpace not called
    private byte[] _data;
    private UInt32 _blockSize;
    /// <summary>
    /// Offset of the first free block, or UInt32.MaxValue when none is free.
    /// </summary>
    private UInt32 _headFree;

  } // CMemBlockManager

  ///////////////////////////////
  // CMemBlockManagerMt
  internal class CMemBlockManagerMt : CMemBlockManager
  {
    public CMemBlockManagerMt()
      : this( 1 << 20 )
      { }

    /// <summary>
    /// AllocateBlock and FreeBlock lock on the object this call sets up.
    /// </summary>
    public CMemBlockManagerMt( UInt32 blockSize )
      : base( blockSize )
    {
      Threads.CriticalSection_Init( ref _criticalSection );
    } // CMemBlockManagerMt

    #region --- public -------------------------------------------------------

    /// <summary>
    /// Allocates the array, then recreates Semaphore with one permit per block that lock-mode
    /// writers may take; numNoLockBlocks are kept out of the count. With 10 blocks and 2 no-lock
    /// blocks, the semaphore starts and tops out at 8. Returns 0 on success or an HRESULT-style
    /// code.
    /// </summary>
    public UInt32 AllocateSpace( UInt32 numBlocks, UInt32 numNoLockBlocks )
    {
      if( numNoLockBlocks > numBlocks )
        return MyWindows.E_INVALIDARG;

      // This resolves to the base overload returning bool; the base calls its own FreeSpace, which
      // does not close the semaphore, hence the explicit close below.
      if( !this.AllocateSpace( numBlocks ) )
        return MyWindows.E_OUTOFMEMORY;

      UInt32 numLockedBlocks = checked( numBlocks - numNoLockBlocks );
      Threads.Semaphore_Close( ref Semaphore );

      return Threads.Semaphore_Create(
          ref Semaphore,
          numLockedBlocks,
          numLockedBlocks );

    } // AllocateSpace

    // attempt to allocate the specified number of blocks, 
    // vs. AllocateSpace, which fails if it can't alloc everything
    // (so we can use as much as we have)

    public UInt32 AllocateSpaceAlways( UInt32 desiredNumberOfBlocks, UInt32 numNoLockBlocks )
    {
      // numNoLockBlocks is the floor of the search: the request is halved toward it until an
      // allocation succeeds.
      if( numNoLockBlocks > desiredNumberOfBlocks )
        return MyWindows.E_INVALIDARG;

      while( true )
			{
        if( this.AllocateSpace( desiredNumberOfBlocks, numNoLockBlocks ) == 0 )
          return 0;

        if( desiredNumberOfBlocks == numNoLockBlocks )
          return MyWindows.E_OUTOFMEMORY;

        // Halves only the lockable part; with a desired 512 and 0 no-lock blocks the tries are
        // 512, 256, …, 1, then 0, which the base refuses, and since 0 equals the floor
        // E_OUTOFMEMORY is returned.
        desiredNumberOfBlocks = checked( numNoLockBlocks + ( ( desiredNumberOfBlocks - numNoLockBlocks ) >> 1 ) );
			}
    } // AllocateSpaceAlways

    /// <summary>
    /// Closes the semaphore before dropping the array so that no stale permits outlive the blocks
    /// they counted.
    /// </summary>
    public void FreeSpace()
    {
      Threads.Semaphore_Close( ref Semaphore );
      base.FreeSpace();
    } // FreeSpace()

    /// <summary>
    /// Only the free-list pop is locked; it does not wait on Semaphore, so lock-mode writers
    /// (COutMemStream.Write) take a permit first and the permit count bounds how many blocks they
    /// hold.
    /// </summary>
    public UInt32 AllocateBlock()
    {
      lock( _criticalSection )
      {
        return _AllocateBlock();
      } // lock( _criticalSection )
    } // AllocateBlock()

    /// <summary>
    /// Defaults to lock mode, which returns one permit along with the block.
    /// </summary>
    public void FreeBlock( UInt32 p )
    {
      FreeBlock( p, true );
    } // FreeBlock

    /// <summary>
    /// With lockMode false no permit is returned, because a no-lock holder already gave its permits
    /// back through ReleaseLockedBlocks; MaxValue is ignored so an emptied slot can be passed
    /// safely.
    /// </summary>
    public void FreeBlock( UInt32 p, bool lockMode )
    {
      if( p == UInt32.MaxValue )
        return;

      lock( _criticalSection )
      {
        _FreeBlock( p );
      } // lock( _criticalSection )

      if( lockMode )
        Threads.Semaphore_Release1( Semaphore );
    } // FreeBlock


    /// <summary>
    /// Returns several permits in one call; used when blocks switch to no-lock mode.
    /// </summary>
    public UInt32 ReleaseLockedBlocks( int number )
    {
      return Threads.Semaphore_ReleaseN( this.Semaphore, (UInt32)number );
    } // ReleaseLockedBlocks

    #endregion // public

    private object _criticalSection;
    /// <summary>
    /// Public so COutMemStream can wait on it directly alongside its own events.
    /// </summary>
    public Semaphore Semaphore;

  } // CMemBlockManagerMt

  /////////////////////////

  internal class CMemBlocks
  {
    #region --- Constructor -------------------------------------------------

    /// <summary>
    /// Blocks holds offsets into the manager's Data in write order; TotalSize is the number of
    /// valid bytes, which may end partway through the last block.
    /// </summary>
    public CMemBlocks()
    {
    } // CMemBlocks

    #endregion // Constructor

    /// <summary>
    /// Returns blocks from the back with the default lock mode, one permit each, and resets the
    /// size.
    /// </summary>
    private void Free( CMemBlockManagerMt manager )
    {
      while( this.Blocks.Size() > 0 )
      {
        manager.FreeBlock( this.Blocks.Back() );
        this.Blocks.DeleteBack();
      }

      this.TotalSize = 0;
    } // Free

    /// <summary>
    /// Used when a stored result has been written or when CMemRefs is disposed.
    /// </summary>
    public void FreeOpt( CMemBlockManagerMt manager )
    {
      this.Free( manager );
      this.Blocks.ClearAndFree();
    } // FreeOpt

    /// <summary>
    /// Writes TotalSize bytes, a full block at a time and the remainder from the last one; with
    /// blockSize 65536 and TotalSize 150000 it writes 65536, 65536 and 18928 bytes from blocks 0, 1
    /// and 2. Returns E_FAIL if there are fewer blocks than the size needs, otherwise the first
    /// nonzero result from StreamUtils.WriteStream, or 0.
    /// </summary>
    public UInt32 WriteToStream( CMemBlockManager manager, UInt32 blockSize,
        ISequentialWriteStream outStream )
    {
      UInt64 processedSize = this.TotalSize;
      UInt32 blockIndex = 0;
      while( processedSize > 0 )
      {
        UInt32 curSize = blockSize;
        if( processedSize < curSize )
          curSize = (UInt32)processedSize;

        if( blockIndex >= this.Blocks.Size() )
          return MyWindows.E_FAIL;

        UInt32 res = StreamUtils.WriteStream( outStream, manager.Data, (int)this.Blocks[ blockIndex ], curSize );
        if( res != 0 )
          return res;

        processedSize -= curSize;
        blockIndex++;
      }

      return 0;
    } // WriteToStream


    #region [ Private/Protected Members ]

    /// <summary>
    /// Both fields are public because COutMemStream updates them as it writes.
    /// </summary>
    public CRecordVector<UInt32> Blocks = new Xceed.Utils.Threading.CRecordVector<UInt32>();
    public UInt64 TotalSize;

    #endregion // [ Private/Protected Members ]

  } // CMemBlocks

  /////////////////////

  internal class CMemLockBlocks : CMemBlocks
  {

    /// <summary>
    /// Frees with this object's current LockMode, so a permit goes back only while still in lock
    /// mode, then marks the slot UInt32.MaxValue, which the manager ignores if the slot is freed
    /// again.
    /// </summary>
    public void FreeBlock( int index, CMemBlockManagerMt memManager )
    {
      memManager.FreeBlock( this.Blocks[ index ], this.LockMode );
      this.Blocks[ index ] = UInt32.MaxValue;
    } // FreeBlock

    /// <summary>
    /// Walks from the back so DeleteBack removes each entry just freed; MaxValue slots cost
    /// nothing.
    /// </summary>
    public void Free( CMemBlockManagerMt memManager )
    {
      while( this.Blocks.Size() > 0 )
      {
        this.FreeBlock( (int)( this.Blocks.Size() - 1 ), memManager );
        this.Blocks.DeleteBack();
      }
      this.TotalSize = 0;
    } // Free

    /// <summary>
    /// Gives back one permit per held block at once, so later frees of these blocks, now in no-lock
    /// mode, return none and the count is not released twice.
    /// </summary>
    public UInt32 SwitchToNoLockMode( CMemBlockManagerMt memManager )
    {
      if( this.LockMode )
      {
        if( this.Blocks.Size() > 0 )
        {
          UInt32 res = memManager.ReleaseLockedBlocks( (int)this.Blocks.Size() );
          if( res != 0 )
            return res;
        }

        this.LockMode = false;
      }

      return 0; 
    } // SwitchToNoLockMode


    /// <summary>
    /// Moves the blocks that hold data into blocks and frees the rest; with blockSize 65536,
    /// TotalSize 100000 and 3 blocks, blocks 0 and 1 (starting at 0 and 65536, both below 100000)
    /// move and block 2 (131072) is freed.
    /// </summary>
    public void Detach( CMemLockBlocks blocks, CMemBlockManagerMt memManager )
    {
      // The destination's own blocks are freed first, and it inherits LockMode so its later frees
      // return permits the same way.
      blocks.Free( memManager );
      blocks.LockMode = this.LockMode;

      UInt64 total = 0;
      UInt32 blockSize = memManager.GetBlockSize();

      for( int i = 0, iEnd = (int)this.Blocks.Size(); i < iEnd; i++ )
      {
        if( total < this.TotalSize )
          blocks.Blocks.Add( this.Blocks[ i ] );
        else
          this.FreeBlock( i, memManager );
        // Every slot is emptied, so the final Free only clears the list and never frees a block
        // that moved.
        this.Blocks[ i ] = UInt32.MaxValue;
        total += blockSize;
      }

      blocks.TotalSize = this.TotalSize;
      this.Free( memManager );
    } // Detach

    /// <summary>
    /// Blocks start counted against the semaphore.
    /// </summary>
    public bool LockMode = true;

  } // CMemLockBlocks


  /////////////////////
  
  internal class CMemBlocks2 : CMemLockBlocks
  {
    public CMemBlocks2()
    {
    } // CMemBlocks2

    /// <summary>
    /// Set once detached data and its item are stored; ProcessItems writes and completes only
    /// defined entries.
    /// </summary>
    public bool Defined;
    public IMultiThreadItem Item;

  } // CMemBlocks2

  /////////////////////

  internal class CMemRefs :
    IDisposable
  {
    private CMemBlockManagerMt m_manager;
    /// <summary>
    /// Finished results waiting their turn, keyed by the item's sequence number; the sorted order
    /// puts the oldest at index 0.
    /// </summary>
    private SortedList<UInt64, CMemBlocks2> m_refs;

    public CMemRefs( CMemBlockManagerMt manager )
    {
      m_manager = manager;
      m_refs = new SortedList<UInt64, CMemBlocks2>();
    }

    #region --- IDispose ----------------------------------------------------

    public void Dispose()
    {
      this.Dispose( true );
      GC.SuppressFinalize( this );
    }



    /// <summary>
    /// Frees every stored result's blocks back to the shared manager before dropping both
    /// references; the manager itself is not freed.
    /// </summary>
    protected virtual void Dispose( bool disposing )
    {
      if( m_manager != null )
      {
        if( disposing )
        {
          foreach( CMemBlocks2 item in m_refs.Values )
          {
            item.FreeOpt( m_manager );
          }
          m_refs.Clear();
        }
        m_manager = null;

        m_refs = null;
      }
    }

    #endregion //--- IDisposable ---

    public CMemBlockManagerMt Manager
    {
      get
      {
        return m_manager;
      }
    }

    public IDictionary<UInt64, CMemBlocks2> Refs
    {
      get
      {
        return m_refs;
      }
    }

    /// <summary>
    /// Keys and Values of a SortedList are live views, so these lists follow every Add and Remove
    /// on Refs and index 0 is always the smallest key.
    /// </summary>
    public IList<UInt64> RefsIndexes
    {
      get
      {
        return m_refs.Keys;
      }
    }

    public IList<CMemBlocks2> RefsList
    {
      get
      {
        return m_refs.Values;
      }
    }
  }

  //////////////////////////////
  // MultiThreadManager

  internal class MultiThreadManager
  {
    public const int MaxThreads = 64;
    private const int MaxWaitObjects = 64;
    /// <summary>
    /// Memory bounds per thread: 1 MiB minimum, 32 MiB default, 1 GiB maximum.
    /// </summary>
    public const int MinMemoryPerThread = 1 << 20;             
    public const int DefaultMemoryPerThread = 1 << 25;
    public const int MaxMemoryPerThread = 1 << 30;

    /// <summary>
    /// Blocks are 65536 bytes; 4 threads at 32 MiB each request 4 × 512 = 2048 blocks.
    /// </summary>
    const int BlockSize = 1 << 16;
    private ConcurrentQueue<IMultiThreadItem> m_items;
    private Object m_setupItemsLock;
    private Object m_completeItemslock;

    protected int NumThreadsInternal;
    protected int MemoryPerThreadInternal;

    /// <summary>
    /// Arguments of 0 resolve to 2 threads (not the processor count) and the default memory per
    /// thread.
    /// </summary>
    public MultiThreadManager() : this( 0, 0 ) { }

    public MultiThreadManager( int numThreads, int memoryPerThread )
    {
      numThreads = ComputeEffectiveNumThreads( numThreads );
      memoryPerThread = ComputeEffectiveMemoryPerThread( numThreads, memoryPerThread );

      NumThreadsInternal = numThreads;
      MemoryPerThreadInternal = memoryPerThread;

      this.Initialize();
    }

    void Initialize()
    {
      m_setupItemsLock = new object();
      m_completeItemslock = new object();
      m_items = new ConcurrentQueue<IMultiThreadItem>();
    }

    ~MultiThreadManager()
    {
      this.Dispose( false );
    }

    #region Dispose pattern
    public void Dispose()
    {
      this.Dispose( true );
      GC.SuppressFinalize( this );
    }

    /// <summary>
    /// The same work runs from Dispose and from the finalizer: disposing the thread list stops and
    /// joins each worker, then the stored results are freed; before Start, threads is null and
    /// nothing happens.
    /// </summary>
    protected virtual void Dispose( bool explicitDispose )
    {
      if( threads != null )
      {
        threads.Dispose();
        refs.Dispose();
      }

      refs = null;
      threads = null;
    }
    #endregion

    public int NumThreads { get { return this.NumThreadsInternal; } }
    public int MemoryPerThread { get { return this.MemoryPerThreadInternal; } }

    #region

    CMemBlockManagerMt memManager;
    CMemRefs refs;
    DisposableListContainer<CThreadInfo> threads;

    /// <summary>
    /// This list and threadIndices run in parallel in dispatch order: entry k is the completion
    /// event and thread index of the k-th oldest running item.
    /// </summary>
    List<System.Threading.WaitHandle> compressingCompletedEvents;
    List<Int32> threadIndices;
    /// <summary>
    /// Sequence number given to each dispatched item; it orders output and keys stored results.
    /// </summary>
    UInt64 mtItemIndex;
    UInt32 itemIndex;

    #endregion

    /// <summary>
    /// Must run before ProcessItems, which uses the fields set here. Allocates the shared blocks
    /// with no no-lock reserve so every block is behind the semaphore, then gives each worker its
    /// own COutMemStream over that memory and starts its thread waiting on CompressEvent.
    /// </summary>
    public void Start()
    {
      memManager = new CMemBlockManagerMt( BlockSize );
      refs = new CMemRefs( memManager );
      threads = new DisposableListContainer<CThreadInfo>();
      compressingCompletedEvents = new List<System.Threading.WaitHandle>();
      threadIndices = new List<int>();

      // Computed in int; the largest case, 64 threads × (1 << 30) / 65536 = 1048576 blocks, fits.
      // The result is not checked.
      memManager.AllocateSpaceAlways( (UInt32)( this.NumThreadsInternal *
          ( this.MemoryPerThreadInternal / BlockSize ) ),
          0 );

      for( int i = 0; i < this.NumThreadsInternal; i++ )
      {
        threads.List.Add( new CThreadInfo() );
      }

      for( int i = 0; i < this.NumThreadsInternal; i++ )
      {
        CThreadInfo thread = threads.List[ i ];
        thread.CreateEvents();
        thread.OutStreamSpec = new COutMemStream( memManager );
        thread.OutStreamSpec.CreateEvents();
        thread.OutStream = thread.OutStreamSpec;

        thread.IsFree = true;
        thread.CreateThread();
      }

      // Numbering starts at 1 so that reaching 0 reveals a wrap.
      mtItemIndex = 1;
      itemIndex = 0;
    }

    #region ComputeEffectiveMemory

    /// <summary>
    /// Starts from MaxThreads, so the result is the processor count capped at 64.
    /// </summary>
    public static int ComputeEffectiveNumThreads()
    {
      return ComputeEffectiveNumThreads( MultiThreadManager.MaxThreads );
    }

    /// <summary>
    /// if they circumvent the first check (MAX_THREADS), we can't handle too many threads anyway (MAX_WAIT_OBJECTS).
    /// </summary>
    public static int ComputeEffectiveNumThreads( int numThreads )
    {
      // Clamped to the processor count, then 64; a value below 1 becomes 2. For example 8 on a
      // 4-core machine gives 4, and 0 gives 2. The 64 cap also keeps the event list within the 64
      // handles WaitHandle.WaitAny accepts.
      if( numThreads > Environment.ProcessorCount )
        numThreads = Environment.ProcessorCount;

      if( numThreads > MaxThreads )
        numThreads = MaxThreads;

      if( numThreads > MaxWaitObjects )
        numThreads = MaxWaitObjects;

      if( numThreads < 1 )
        numThreads = 2;

      return numThreads;

    } // ComputeEffectiveNumThreads

    /// <summary>
    /// Zero or negative selects 32 MiB; other values are clamped into 1 MiB to 1 GiB.
    /// </summary>
    public static int ComputeEffectiveMemoryPerThread( int numThread, int memoryPerThread )
    {
      if( memoryPerThread <= 0 )
      {
        memoryPerThread = MultiThreadManager.DefaultMemoryPerThread;
      }
      else if( memoryPerThread < MultiThreadManager.MinMemoryPerThread )
      {
        memoryPerThread = MultiThreadManager.MinMemoryPerThread;
      }
      else if( memoryPerThread > MultiThreadManager.MaxMemoryPerThread )
      {
        memoryPerThread = MultiThreadManager.MaxMemoryPerThread;
      }

      return memoryPerThread;

    } // ComputeEffectiveMemoryPerThread

    #endregion



    // needed public methods
    public void QueueItem( IMultiThreadItem item )
    {
      // Only enqueues; nothing runs until ProcessItems.
      m_items.Enqueue( item );
    }

    /// <summary>
    /// Each pass hands at most one queued item to a free worker, then under the completion lock
    /// either writes out the oldest stored result, if no older item still runs, or switches the
    /// oldest running item to write straight to its destination and waits for any worker. The
    /// oldest finished item is written at once; others are parked in refs, so destinations are
    /// written in dispatch order.
    /// </summary>
    public void ProcessItems( bool wait )
    {
      IMultiThreadItem item;

      // With wait false and nothing queued this returns before stored results are written.
      if( ! wait && m_items.IsEmpty )
        return;

      while( !m_items.IsEmpty || this.threadIndices.Count > 0 || this.refs.RefsList.Count > 0 )
      {
        #region First Part, send items to threads

        lock( m_setupItemsLock )
        {

          // Dispatch happens only while fewer items run than there are workers.
          if( !m_items.IsEmpty && this.threadIndices.Count < this.NumThreadsInternal )
          {
            int t = 0;
            for( ; t < this.NumThreadsInternal; t++ )
            {
              CThreadInfo thread = threads.List[ t ];
              if( thread.IsFree )
              {
                // Only this block dequeues, under m_setupItemsLock, so the queue checked as
                // non-empty above still holds an item.
                m_items.TryDequeue( out item );

                // Such an item runs on the calling thread with no memory stream and completes at
                // once, taking no sequence number.
                if( !item.CanBeProcessed() )
                {
                  item.Setup( null );
                  Exception ex;
                  item.Process( out ex );
                  item.Complete( ex );
                  break;
                }

                // The item writes into the worker's memory stream, so its output is buffered in
                // blocks until its turn.
                item.Setup( thread.OutStreamSpec );
                thread.IsFree = false;
                thread.Item = item;

                thread.OutStreamSpec.Init();

                thread.CompressEvent.Set();

                // The sequence number is taken before incrementing; it later keys the stored
                // result and is compared against refs keys.
                thread.UpdateIndex = this.mtItemIndex;
                this.compressingCompletedEvents.Add( thread.CompressionCompletedEvent );
                this.threadIndices.Add( t );

                mtItemIndex++;
                if( mtItemIndex == 0 )
                  throw new OverflowException( "item count has wrapped back to 0" );
                break;
              }
            } // for( int t = 0; ...

            // t below the thread count means an item was taken, so the loop restarts to dispatch
            // more before waiting.
            if( t < this.NumThreadsInternal )
            {
              item = null;
              this.itemIndex++;
              continue;
            }
          }// if( ! m_items.IsEmpty ...
        } // lock( m_setupItemsLock )

        #endregion


        lock( m_completeItemslock )
        {
          #region Complete items
          // Second Part, items that finished must be completed

          IList<CMemBlocks2> listValues = this.refs.RefsList;

          CMemBlocks2 getFirst = null;
          UInt64 getFirstKey = 0;

          // The finished result with the smallest sequence number is taken out of the sorted list
          // once no older item is still running.
          if( listValues.Count > 0 && ( this.threadIndices.Count == 0 ||
              this.refs.RefsIndexes[ 0 ] < threads.List[ this.threadIndices[ 0 ] ].UpdateIndex ) )
          {
            getFirst = listValues[ 0 ];
            getFirstKey = this.refs.RefsIndexes[ 0 ];
            // Removed before writing so the same entry cannot be taken twice. With items 5 and 7
            // running and 6 stored, 6 waits; once 5 is written, 6 < 7 lets 6 go.
            this.refs.Refs.Remove( getFirstKey );
          }

          if( ( getFirst != null ) && getFirst.Defined )
          {
            IMultiThreadItem iItem = getFirst.Item;
            System.Exception itemException = iItem.Exception;

            // A failed item's buffered output is discarded, but the item is still completed with
            // its exception.
            if( itemException == null )
            {
              // The destination is opened only now and closed by the using block once the blocks
              // are written.
              using( System.IO.Stream stream =
                  iItem.OpenPhysicalDestination() )
              {
                ISequentialWriteStream outStream = new GenericSequentialWriteStream( stream );
                getFirst.WriteToStream( this.memManager, this.memManager.GetBlockSize(), outStream );
              }
            }

            getFirst.FreeOpt( this.memManager );
            getFirst.Item = null;
            iItem.Complete( itemException );

            // Restarts so that further stored results already in order are written before waiting
            // again.
            continue;
          }

          #endregion

          #region Process pending items

          int first = 0;

          CThreadInfo thread2 = threads.List[ threadIndices[ first ] ];

          // The oldest running item has nothing ahead of it, so it is switched once to write to
          // its destination: the event makes the worker flush its blocks and write through. The
          // flag keeps the destination from being opened twice; Init clears it for the next item.
          if( !thread2.OutStreamSpec.WasUnlockEventSent() )
          {
            ISequentialWriteStream outStream = new GenericSequentialWriteStream( thread2.Item.OpenPhysicalDestination() );
            thread2.OutStreamSpec.SetSeqOutStream( outStream );
            thread2.OutStreamSpec.SetRealStreamMode();
          }

          // Items stay running; a later call picks them up.
          if( !wait )
          {
            // First item wasn't complete.  Time to exit loop.
            return;
          }

          // The returned index matches the same position in threadIndices; the completion events
          // are auto-reset, so the signal is consumed here.
          int completed = WaitHandle.WaitAny( this.compressingCompletedEvents.ToArray() );

          CThreadInfo thread1 = threads.List[ threadIndices[ completed ] ];

          thread1.IsFree = true;
          this.threadIndices.RemoveAt( completed );
          this.compressingCompletedEvents.RemoveAt( completed );

          IMultiThreadItem iItem2 = thread1.Item;
          System.Exception ex2 = iItem2.Exception;

          // the very first item completed
          if( completed == 0 )
          {
            if( ex2 == null )
            {
              thread1.OutStreamSpec.WriteToRealStream();
            }
            // Disposes the wrapper, closing the destination stream.
            thread1.OutStreamSpec.ReleaseOutStream();

            iItem2.ProcessEnded( ex2 );
            iItem2.Complete( ex2 );

            continue;
          } // if( completed ...

          // A later item finished first: its blocks move, still counted against the semaphore,
          // into a new entry keyed by its sequence number, and the worker's stream is emptied for
          // reuse.
          iItem2.ProcessEnded( ex2 );

          CMemBlocks2 memBlocks = new CMemBlocks2();

          this.refs.Refs.Add( thread1.UpdateIndex, memBlocks );

          thread1.OutStreamSpec.DetachData( memBlocks );
          thread1.OutStreamSpec.ReleaseOutStream();

          memBlocks.Defined = true;
          memBlocks.Item = iItem2;
          #endregion

        } // lock
      }
      return;
    } // ProcessItems
  }

  /////////////////////
  
  internal class CRecordVector<T>
  {
    /// <summary>
    /// Thin wrapper over List&lt;T&gt;; Back and DeleteBack throw on an empty list, so callers
    /// check Size first.
    /// </summary>
    private List<T> m_list;

    public CRecordVector()
    {
      m_list = new List<T>();
    }

    public void ClearAndFree()
    {
      m_list.Clear();
    }

    public UInt32 Size()
    {
      return (UInt32)m_list.Count;
    }

    public void Add( T item )
    {
      m_list.Add( item );
    }

    public T Back()
    {
      return m_list[ m_list.Count - 1 ];
    }

    public void DeleteBack()
    {
      m_list.RemoveAt( m_list.Count - 1 );
    }

    public T this[ Int32 index ]
    {
      get
      {
        return m_list[ index ];
      }
      set
      {
        m_list[ index ] = value;
      }
    }

    /// <summary>
    /// Both indexers exist so int and uint offsets index without a cast at the call site.
    /// </summary>
    public T this[ UInt32 index ]
    {
      get
      {
        return m_list[ (Int32)index ];
      }
      set
      {
        m_list[ (Int32)index ] = value;
      }
    }

  } // CRecordVector
}

  ///////////////////////////
  // MyWindows.cs
namespace Xceed.Utils.Threading
{
  internal class MyWindows
  {
    /// <summary>
    /// HRESULT-style codes; 0 means success everywhere in this code and the failure codes have the
    /// high bit set.
    /// </summary>
    public const uint S_OK = 0,
                      S_FALSE = 1,
                      E_NOTIMPL = 0x80004001,
                      E_NOINTERFACE = 0x80004002,
                      E_ABORT = 0x80004004,
                      E_FAIL = 0x80004005,
                      STG_E_INVALIDFUNCTION = 0x80030001,
                      E_OUTOFMEMORY = 0x8007000E,
                      E_INVALIDARG = 0x80070057,
                      HRESULT_WIN32_ERROR_NEGATIVE_SEEK = 0x80070083;
  }

  ///////////////////////
}

  ///////////////////////////
  // OutMemStream.cs
namespace Xceed.Utils.Threading
{
  /// <summary>
  /// Write target handed to an item on a worker thread. Bytes go into blocks from the shared
  /// manager until ProcessItems signals real-stream mode, after which buffered data is flushed and
  /// later writes go straight to the destination.
  /// </summary>
  internal class COutMemStream : Stream, IWriteStream, ISequentialWriteStream
  {
    /// <summary>
    /// Returns every block with lock mode on and re-enters lock mode so the next item's blocks
    /// count against the semaphore again.
    /// </summary>
    public void Free()
    {
      Blocks.Free( this._memManager );
      Blocks.LockMode = true;
    }

    /// <summary>
    /// Called before each dispatch: clears a leftover signal, flags, blocks and write position.
    /// </summary>
    public void Init()
    {
      WriteToRealStreamEvent.Reset();
      _unlockEventWasSent = false;
      _realStreamMode = false;

      Free();
      _curBlockPos = 0;
      _curBlockIndex = 0;
    }

    public void DetachData( CMemLockBlocks blocks )
    {
      Blocks.Detach( blocks, this._memManager );
      Free();
    }

    /// <summary>
    /// Blocks.Free sets TotalSize to 0, so a second call writes nothing.
    /// </summary>
    public void WriteToRealStream() // in sequential mode
    {
      Blocks.WriteToStream( this._memManager, this._memManager.GetBlockSize(), this.OutSeqStream );
      Blocks.Free( this._memManager );
    }

    public override void Write( byte[] data, int offset, int size )
    {
      ( (ISequentialWriteStream)this ).Write( data, offset, size );
    }

    /// <summary>
    /// In buffered mode it fills the current block and, when out of blocks, waits. WaitAny returns
    /// the lowest signaled index, so a stop request beats a switch to real-stream mode, which beats
    /// taking a new block.
    /// </summary>
    int ISequentialWriteStream.Write( byte[] data, int offset, int size )
    {
      if( this._realStreamMode )
        return this.OutSeqStream.Write( data, offset, size );

      int processedSize = 0;
      while( size != 0 )
      {
        if( this._curBlockIndex < Blocks.Blocks.Size() )
        {
          // With a block at 131072, position 1000 and block size 65536, the copy starts at byte
          // 132072 of Data and takes at most 64536 bytes.
          UInt32 offset2 = this.Blocks.Blocks[ this._curBlockIndex ] + this._curBlockPos;
          UInt32 curSize = this._memManager.GetBlockSize() - this._curBlockPos;

          if( size < curSize )
            curSize = (UInt32)size;

          byte[] data2 = this._memManager.Data;
          Buffer.BlockCopy( data, offset, data2,
                            (int)offset2, (int)curSize );
          processedSize += (int)curSize;
          offset += (int)curSize;
          size -= (int)curSize;
          this._curBlockPos += curSize;

          // TotalSize tracks the furthest position reached, so rewriting after a rewind does not
          // shrink it.
          ulong newPos = GetPos();
          if( newPos > Blocks.TotalSize )
            Blocks.TotalSize = newPos;

          // At the exact end of a block only the index advances; the next block is obtained when
          // more bytes arrive.
          if( this._curBlockPos == this._memManager.GetBlockSize() )
          {
            this._curBlockIndex++;
            this._curBlockPos = 0;
          }
        }
        else
        {
          WaitHandle[] handles;

          // Outside lock mode the semaphore is not in the set, so no further block can be taken
          // and the writer waits only for stop or the switch.
          if( Blocks.LockMode )
          {
            handles = new WaitHandle[ 3 ] 
            { 
              stopWritingEvent,
              WriteToRealStreamEvent,
              _memManager.Semaphore,
            };
          }
          else
          {
            handles = new WaitHandle[ 2 ] 
            { 
              stopWritingEvent,
              WriteToRealStreamEvent,
            };
          }

          int recieved = WaitHandle.WaitAny( handles, -1 /*INTINITE*/ );

          switch( recieved )
          {
            // Stop request: returns the bytes taken so far.
            case 0:
              return processedSize;
            // Switch signal: flushes buffered blocks to the destination and writes the rest of
            // this call directly.
            case 1:
                this._realStreamMode = true;
                this.WriteToRealStream();
                int processedSizeLoc2 = this.OutSeqStream.Write( data, offset, size );
                processedSize += processedSizeLoc2;
                return processedSize;
            // A permit was taken, so a block is popped under the manager's lock; getting
            // UInt32.MaxValue ends the write with an exception.
            case 2:
            {
              UInt32 blockIndex = this._memManager.AllocateBlock();
              this.Blocks.Blocks.Add( blockIndex );
              if( this.Blocks.Blocks.Back() == UInt32.MaxValue )
              {
                throw new Exception();
              }
            }
            break;
            default:
              return processedSize;
          } // switch
        } // else
      } // while ( size != 0 )
      return processedSize;
    } // Write

    #region ISeekStream Members

    /// <summary>
    /// In buffered mode only position queries (Current, 0) and a rewind (Begin, 0) work. In
    /// real-stream mode calls forward to OutStream, which SetSeqOutStream leaves null, giving
    /// ArgumentNullException.
    /// </summary>
    public override long Seek( long offset, SeekOrigin seekOrigin )
    {
      if( this._realStreamMode )
      {
        if( this.OutStream == null )
          throw new ArgumentNullException( "OutStream" );
        return this.OutStream.Seek( offset, seekOrigin );
      }

      if( seekOrigin == SeekOrigin.Current )
      {
        if( offset != 0 )
          throw new NotImplementedException( "offset != 0 with SeekOrigin.Current" );
      }
      else if( seekOrigin == SeekOrigin.Begin )
      {
        if ( offset != 0 )
          throw new NotImplementedException( "offset != 0 with SeekOrigin.Begin" );
        // A rewind keeps TotalSize and the blocks, so later writes overwrite data in place.
        this._curBlockIndex = 0;
        this._curBlockPos = 0;
      }
      else
        throw new NotImplementedException();

      return (long)this.GetPos();

    } // Seek

    #endregion

    #region IWriteStream Members

    /// <summary>
    /// TotalSize is set in both modes; in buffered mode it alone decides how much WriteToStream and
    /// Detach keep.
    /// </summary>
    public void SetSize( long newSize )
    {
      if( this._realStreamMode )
      {
        if( this.OutStream == null )
          throw new ArgumentNullException( "OutStream" );
        this.OutStream.SetSize( newSize );
      }

      Blocks.TotalSize = (UInt64)newSize;
    } // SetSize

    /// <summary>
    /// Block index 2, position 100 and block size 65536 give 131172.
    /// </summary>
    private ulong GetPos()
    {
      return
        (ulong)this._curBlockIndex * (ulong)this._memManager.GetBlockSize() +
             this._curBlockPos;
    } // GetPos

    #endregion

    public COutMemStream( CMemBlockManagerMt memManager )
    {
      Blocks = new CMemLockBlocks();
      this._memManager = memManager;
    } // COutMemStream

    #region overrides

    /// <summary>
    /// Disposes only the output streams; blocks are not returned here.
    /// </summary>
    protected override void Dispose( bool explicitDispose )
    {
      if( this.OutStream != null )
      {
        this.OutStream.Dispose();
        this.OutStream = null;
      }
      if( this.OutSeqStream != null )
      {
        this.OutSeqStream.Dispose();
        this.OutSeqStream = null;
      }
    } // Dispose()
    #endregion

    public bool WasUnlockEventSent()
    {
      return _unlockEventWasSent;
    }

    /// <summary>
    /// Called from the coordinating thread; the worker reacts the next time it waits for a block.
    /// </summary>
    public void SetRealStreamMode()
    {
      _unlockEventWasSent = true;
      WriteToRealStreamEvent.Set();
    } // SetRealStreamMode()

    /// <summary>
    /// Wakes a writer blocked in Write; CThreadInfo.StopWaitClose calls it with E_ABORT.
    /// </summary>
    public void StopWriting( UInt32 res )
    {
      this.StopWriteResult = res;
      this.stopWritingEvent.Set();
    }

    /// <summary>
    /// Returns the first nonzero result, leaving the second event uncreated in that case.
    /// </summary>
    public UInt32 CreateEvents()
    {
      UInt32 res;
      res = Xceed.Utils.Threading.Threads.AutoResetEvent_CreateIfNotCreated(
          ref this.stopWritingEvent );
      if( res != 0 )
        return res;
      return Xceed.Utils.Threading.Threads.AutoResetEvent_CreateIfNotCreated(
          ref this.WriteToRealStreamEvent );
    }

    public void SetOutStream( IWriteStream outStream )
    {
      this.OutStream = outStream;
      this.OutSeqStream = outStream;
    } // SetOutStream

    /// <summary>
    /// Sequential destinations have no seek, so OutStream is cleared.
    /// </summary>
    public void SetSeqOutStream( ISequentialWriteStream outStream )
    {
      this.OutStream = null;
      this.OutSeqStream = outStream;
    } // SetSeqOutStream

    /// <summary>
    /// Disposing the sequential stream closes the destination it wraps.
    /// </summary>
    public void ReleaseOutStream()
    {
      if( this.OutSeqStream != null )
      {
        this.OutSeqStream.Dispose();
        this.OutSeqStream = null;
      }
      this.OutStream = null;
    } // ReleaseOutStream

    #region CMemLockBlocks _Blocks
    UInt32 _curBlockIndex;
    UInt32 _curBlockPos;
    #endregion

    bool _realStreamMode;


    bool _unlockEventWasSent;
    CMemBlockManagerMt _memManager;

    AutoResetEvent stopWritingEvent;
    AutoResetEvent WriteToRealStreamEvent;
    UInt32 StopWriteResult;

    // all these blocks are locked -- the point is to
    // enforce maximum memory usage via semaphore
    //
    // these are the memblocks used in direct mode
    //
    CMemLockBlocks Blocks;
    ISequentialWriteStream OutSeqStream;
    IWriteStream OutStream;

    #region Stream implementation

    public override void Flush()
    {
    } // Flush

    /// <summary>
    /// Goes through SetSize, so only TotalSize changes in buffered mode.
    /// </summary>
    public override void SetLength( long value )
    {
      this.SetSize( value );
    } // SetLength

    public override int Read( byte[] buffer, int offset, int count )
    {
      throw new NotSupportedException();
    } // Read

    public override long Position
    {
      get
      {
        throw new NotImplementedException();
      }
      set
      {
        throw new NotImplementedException();
      }
    } // Position

    public override long Length
    {
      get { throw new NotImplementedException(); }
    } // Length

    public override bool CanWrite
    {
      get { return true; }
    } // CanWrite

    public override bool CanRead
    {
      get { return false; }
    } // CanRead

    /// <summary>
    /// Reports seeking as supported, but Seek accepts only the cases above.
    /// </summary>
    public override bool CanSeek
    {
      get { return true; }
    } // CanSeek

    #endregion

  } // COutMemStream

}
  ///////////////////////////
  // StreamUtils.cs
namespace Xceed.Utils.Threading
{
  static internal class StreamUtils
  {
    /// <summary>
    /// Upper bound on one Read or Write call.
    /// </summary>
    const uint kBlockSize = 0x80000000;

    /// <summary>
    /// processedSize carries the requested size in and the bytes read out; a Read returning 0 ends
    /// the loop early and still returns 0, so callers compare the two sizes.
    /// </summary>
    public static uint ReadStream( ISequentialReadStream stream,
        byte[] data, int offset, ref uint processedSize )
    {
      uint size = processedSize;
      processedSize = 0;
      while( size != 0 )
      {
        uint curSize = ( size < kBlockSize ? size : kBlockSize );
        uint processedSizeLocal = (uint)stream.Read( data, offset, (int)curSize );
        processedSize += processedSizeLocal;
        offset += (int)processedSizeLocal;
        size -= processedSizeLocal;
        if( processedSizeLocal == 0 )
          return 0;
      }
      return 0;
    } // ReadStream

    /// <summary>
    /// Returns 1 (S_FALSE) when fewer bytes than requested were read.
    /// </summary>
    public static uint ReadStream_FALSE( ISequentialReadStream stream,
        byte[] data, int offset, uint size )
    {
      uint processedSize = size;
      uint res = StreamUtils.ReadStream( stream, data, offset, ref processedSize );
      if( res != 0 )
        return res;
      return( size == processedSize ? (uint)0 : 1 );
    }

    /// <summary>
    /// Returns E_FAIL when fewer bytes than requested were read.
    /// </summary>
    public static uint ReadStream_FAIL( ISequentialReadStream stream,
        byte[] data, int offset, uint size )
    {
      uint processedSize = size;
      uint res = StreamUtils.ReadStream( stream, data, offset, ref processedSize );
      if( res != 0 )
        return res;
      return( size == processedSize ? (uint)0 : MyWindows.E_FAIL );
    }

    /// <summary>
    /// Loops until every byte is written; a Write reporting 0 bytes returns E_FAIL.
    /// </summary>
    public static uint WriteStream( ISequentialWriteStream stream, byte[] data, int offset, uint size )
    {
      while( size != 0 )
      {
        uint curSize = ( size < kBlockSize ? size : kBlockSize );
        uint processedSizeLocal = (uint)stream.Write( data, offset, (int)curSize );
        offset += (int)processedSizeLocal;
        size -= processedSizeLocal;
        if( processedSizeLocal == 0 )
          return MyWindows.E_FAIL;
      }
      return 0;
    } // WriteStream
  }
}
  ///////////////////////////
  // Threads.cs
namespace Xceed.Utils.Threading
{
  /// <summary>
  /// Per-worker state: the thread, the event that starts work and the one that reports completion,
  /// the memory stream, the current item, whether it is free, and the sequence number of its item.
  /// </summary>
  internal class CThreadInfo : IDisposable
  {
    public CThreadInfo()
    {
      this.ExitThread = false;
      this.OutStreamSpec = null;
    } // CThreadInfo

    // !!! IDisposable pattern
    public void Dispose()
    {
      this.Dispose( true );
      GC.SuppressFinalize( this );
    }

    /// <summary>
    /// Stops the worker only if its thread was created.
    /// </summary>
    protected virtual void Dispose( bool disposing )
    {
      if( this.Thread != null )
      {
        if( disposing )
        {
          this.StopWaitClose();
        }
      }
    } // dispose()

    public uint CreateEvents()
    {
      uint res;

      if( ( res = Threads.AutoResetEvent_CreateIfNotCreated( ref this.CompressEvent ) ) != 0 )
        return res;
      return Threads.AutoResetEvent_CreateIfNotCreated( ref this.CompressionCompletedEvent );

    } // CreateEvents()

    /// <summary>
    /// The worker runs CoderThread with this object as its argument.
    /// </summary>
    public uint CreateThread()
    {
      return Threads.Thread_Create( ref this.Thread, CoderThread, this );
    } // CreateThread

    /// <summary>
    /// The flag is set before the events fire so the woken thread sees it: StopWriting frees a
    /// writer stuck waiting for blocks, CompressEvent wakes an idle loop, and Join waits for the
    /// thread to end.
    /// </summary>
    public void StopWaitClose()
    {
      this.ExitThread = true;

      if( this.OutStreamSpec != null )
        this.OutStreamSpec.StopWriting( MyWindows.E_ABORT );

      if( Threads.Event_IsCreated( this.CompressEvent ) )
        this.CompressEvent.Set();

      this.Thread.Join();
      this.Thread = null;
    } // StopWaitClose()

    /// <summary>
    /// Runs one item per CompressEvent signal; any exception is stored on the item, and the
    /// completion event is set in finally, so WaitAny in ProcessItems wakes even when an item
    /// fails.
    /// </summary>
    public void WaitAndCode()
    {
      while( true )
      {
        this.CompressEvent.WaitOne();
        if( this.ExitThread ) break;

        try
        {
          Exception ex;
          this.Item.Process( out ex );
          this.Item.Exception = ex;
        }
        catch( System.Exception ex )
        {
          this.Item.Exception = ex;
        }
        finally
        {
          this.CompressionCompletedEvent.Set();
        }
      }
    } // WaitAndCode

    // to make more class independence I used there non-typesafe parametr type object
    private void CoderThread( Object param )
    {
      ( (CThreadInfo)param ).WaitAndCode();
    } // CoderThread


    public Thread Thread;
    public AutoResetEvent CompressEvent;
    public AutoResetEvent CompressionCompletedEvent;

    public bool ExitThread;

    public COutMemStream OutStreamSpec;
    public IWriteStream OutStream;

    public IMultiThreadItem Item;
    public bool IsFree;
    /// <summary>
    /// Sequence number of the item now running, compared against stored results to keep output in
    /// order.
    /// </summary>
    public ulong UpdateIndex;

  } // CThreadInfo
} // ^ Code/Threads.cs
