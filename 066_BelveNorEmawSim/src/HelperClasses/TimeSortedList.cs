/*
 * Keeps up to 200 disposable items in order of last access, so that the least recently used item
 * can be evicted or items older than a given time can be removed. Each item sits in a 1-based slot
 * of Items. The access order is a queue of ListContainer rings, each holding up to 32 slot
 * numbers, walked from FirstContainer to LastContainer. Callers get an Index handle and pass it
 * back to Update, TryGetAndUpdate or Remove, which move or drop its entry. One SemaphoreSlim
 * serialises every public operation except Reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace BelveNor.EmawSim.HelperClasses;

class TimeSortedList<T> : TimeSortedList where T : IDisposable
{
	/// <summary>
	/// Container numbers in handles wrap at this value; subtracting ContainerIndexValue modulo it
	/// gives the position in ListContainers.
	/// </summary>
	private const int USHORT_MODULO = ushort.MaxValue + 1;

	/// <summary>
	/// Each instance takes the next value of a shared counter, so handles from another list are
	/// rejected.
	/// </summary>
	readonly int ListIndex = Interlocked.Increment(ref NextListIndex);

	readonly SemaphoreSlim Semaphore = new(1, 1);
	/// <summary>
	/// Absolute number of the container at position 0. It advances whenever front containers are
	/// dropped, so issued handles still point at the same container.
	/// </summary>
	ushort ContainerIndexValue;
	ushort FirstContainer;
	ushort LastContainer;
	/// <summary>
	/// Slot n is stored at n - 1, because 0 in a ring means an empty or removed entry.
	/// </summary>
	readonly List<ItemContainer?> Items = [];
	/// <summary>
	/// Slot numbers freed by Remove and RemoveBefore, reused before the list grows.
	/// </summary>
	readonly Stack<short> FreeItems = [];
	List<ListContainer> ListContainers = [];
	private static int NextListIndex = DateTime.Now.GetHashCode();

	public async Task<(IIndex, T)> AddNew(Func<IIndex, Task<T>> Item) => await AddNew(Item, true);
	/// <summary>
	/// Update passes false because it already holds the semaphore, which is not reentrant and would
	/// block forever if waited on again.
	/// </summary>
	private async Task<(IIndex, T)> AddNew(Func<IIndex, Task<T>> Item, bool WaitOnSemaphore)
	{
		if (WaitOnSemaphore)
			await Semaphore.WaitAsync();
		try
		{
			short freeIndex;
			Index cIndex;
			ItemContainer cItem;

			if (FreeItems.Any())
			{
				freeIndex = FreeItems.Pop();
				cIndex = Add(freeIndex);
				try
				{
					cItem = new ItemContainer {
						Index = cIndex,
						LastAccess = DateTime.Now,
						Item = await Item(cIndex)
					};
				}
				catch
				{
					// If the factory throws, the ring entry just queued is cleared and the slot is
					// returned, so no queue entry points at an empty slot.
					ushort containerIndex = (ushort)((cIndex.ContainerIndex + USHORT_MODULO - ContainerIndexValue) % USHORT_MODULO);
					ListContainers[containerIndex].RemoveAt(cIndex.ItemIndex);
					FreeItems.Push(freeIndex);
					throw;
				}
				Items[freeIndex - 1] = cItem;
			}
			else if (Items.Count < 200)
			{
				cIndex = Add((short)(Items.Count + 1));
				try
				{
					cItem = new ItemContainer {
						Index = cIndex,
						LastAccess = DateTime.Now,
						Item = await Item(cIndex)
					};
				}
				catch
				{
					ushort containerIndex = (ushort)((cIndex.ContainerIndex + USHORT_MODULO - ContainerIndexValue) % USHORT_MODULO);
					ListContainers[containerIndex].RemoveAt(cIndex.ItemIndex);
					throw;
				}
				Items.Add(cItem);
			}
			else
			{
				// All 200 slots are in use, so slot numbers are popped from the front of the queue
				// until the least recently used slot is found. Cleared entries are skipped and
				// emptied containers are passed.
				do
				{
					if (!ListContainers[FirstContainer].GetFirst(out freeIndex))
					{
						if (FirstContainer == LastContainer)
							ListContainers.Clear();
						else
						{
							FirstContainer += ListContainers[FirstContainer].nextContainerDelta;
						}
					}
				}
				while (freeIndex == 0 && ListContainers.Any());

				var index = Add(freeIndex);

				cItem = new ItemContainer {
					Index = index,
					LastAccess = DateTime.Now,
					Item = await Item(index)
				};

				// The evicted item's handle is marked deleted and the item disposed only after the
				// factory has returned.
				Items[freeIndex - 1]?.Index.Delete();
				Items[freeIndex - 1]?.Item.Dispose();
				Items[freeIndex - 1] = cItem;
			}

			return (cItem.Index, cItem.Item);
		}
		finally
		{
			if (WaitOnSemaphore)
				Semaphore.Release();
		}
	}

	/// <summary>
	/// Aktualisiert das Objekt und fügt es anschließend als Objekt mit dem aktuellsten Ergebnis zusätzlich hinzu.
	/// Existierende Verweise auf das Objekt bzw. den Index werden als untergültig makiert
	/// </summary>
	/// <param name="OldIndex">Index des gewünschten Objektes</param>
	/// <param name="ReLoad">Action die das neue Objekt per Reference übergeben.</param>
	/// <returns>Liefert ein Tuple des Index und des Objektes.</returns>
	/// <exception cref="Exception">Wenn der Index nicht von dieser Liste stammt.</exception>
	public async Task<(IIndex, T)> Update(IIndex OldIndex, Func<IIndex, Task<T>> ReLoad)
	{
		if (OldIndex is Index oldIndex && oldIndex.ListIndex == ListIndex)
		{
			await Semaphore.WaitAsync();
			try
			{
				var containerIndex = (ushort)((oldIndex.ContainerIndex + USHORT_MODULO - ContainerIndexValue) % USHORT_MODULO);

				// The handle must still be live and its container within the current range. A
				// handle whose container was dropped maps past LastContainer: base 5 and number 3
				// give (3 + 65536 - 5) % 65536 = 65534. Otherwise the item is reloaded through
				// AddNew.
				if (!oldIndex.IndexDeleted
					&& containerIndex >= FirstContainer && containerIndex <= LastContainer
					&& ListContainers[containerIndex].RemoveAt(oldIndex.ItemIndex) is short ItemIndex and > 0
					&& Items[ItemIndex - 1] is var item && item != null)
				{
					var old = Items[ItemIndex - 1].Value.Item;
					// Moves the slot to the tail as most recently used; both the caller's handle
					// and the slot's stored handle become deleted.
					var newIndex = Add(ItemIndex);
					oldIndex.Delete();
					Items[ItemIndex - 1]?.Index.Delete();
					Items[ItemIndex - 1] = new ItemContainer { Index = newIndex, LastAccess = DateTime.Now, Item = old };
					return (newIndex, old);
				}
				else
					return await AddNew(ReLoad, false);
			}
			finally
			{
				Semaphore.Release();
			}
		}
		else
			throw new Exception("Falscher Index, dieser Index wurde nicht von dieser Liste ausgegeben!");
	}


	public async Task RemoveBefore(DateTime Time, CancellationToken Cancellation)
	{
		await Semaphore.WaitAsync(Cancellation);
		try
		{
			while (ListContainers.Any())
			{
				var first = ListContainers[FirstContainer].PeekFirst();

				// The front container is empty, so the scan moves to the next one or stops at the
				// last.
				if (first <= 0)
				{
					if (FirstContainer == LastContainer)
						break;
					FirstContainer += ListContainers[FirstContainer].nextContainerDelta;
					continue;
				}

				var item = Items[first - 1];
				// The scan stops at the first queued item that is not older than Time.
				if (item.Value.LastAccess >= Time)
					break;

				if (!ListContainers[FirstContainer].GetFirst(out var RemoveIndex))
				{
					if (FirstContainer == LastContainer)
						ListContainers.Clear();
					else
					{
						FirstContainer += ListContainers[FirstContainer].nextContainerDelta;
					}
				}

				// The popped slot is checked again; an item that is not older than Time is queued
				// again at the tail instead of being freed.
				item = Items[RemoveIndex - 1];
				if (item.Value.LastAccess < Time)
				{
					FreeItems.Push(RemoveIndex);
					Items[RemoveIndex - 1]?.Index.Delete();
					Items[RemoveIndex - 1]?.Item.Dispose();
					Items[RemoveIndex - 1] = null;
				}
				else
				{
					Add(RemoveIndex);
				}
			}
		}
		finally
		{
			Semaphore.Release();
		}
	}


	/// <summary>
	/// Löshct das Objekt aus der Liste und markiert den Index als ungültig (IndexDeleted)
	/// </summary>
	/// <param name="Index">Der Index des Objektes</param>
	/// <returns>Ergebnis</returns>
	/// <exception cref="Exception">Wenn der Index nicht von dieser Liste stammt.</exception>
	public async Task Remove(IIndex Index, Func<T, Task>? BeforeDispose = null)
	{
		if (Index is Index index && index.ListIndex == ListIndex)
		{
			// The item is taken out under the semaphore, but BeforeDispose and Dispose run after
			// the semaphore is released.
			T? lastItem = default;
			await Semaphore.WaitAsync();
			try
			{
				var containerIndex = (ushort)((index.ContainerIndex + USHORT_MODULO - ContainerIndexValue) % USHORT_MODULO);
				if (!index.IndexDeleted && containerIndex >= FirstContainer && containerIndex <= LastContainer && ListContainers.Any())
				{
					var RemoveIndex = ListContainers[containerIndex].RemoveAt(index.ItemIndex);
					if (RemoveIndex != 0)
					{
						FreeItems.Push(RemoveIndex);
						Items[RemoveIndex - 1]?.Index.Delete();
						lastItem = Items[RemoveIndex - 1].GetValueOrDefault().Item;
						Items[RemoveIndex - 1] = null;
					}
				}
			}
			finally
			{
				Semaphore.Release();
			}
			if (lastItem != null && !lastItem.Equals(default(T)))
			{
				if (BeforeDispose is not null)
					await BeforeDispose(lastItem);
				lastItem.Dispose();
			}
		}
		else
			throw new Exception("Falscher Index, dieser Index wurde nicht von dieser Liste ausgegeben!");
	}

	/// <summary>
	/// Aktualisiert das Objekt und fügt es anschließend als Objekt mit dem aktuellsten Ergebnis zusätzlich hinzu.
	/// Existierende Verweise auf das Objekt bzw. den Index werden als untergültig makiert
	/// </summary>
	/// <param name="OldIndex">Index des gewünschten Objektes</param>
	/// <returns>Liefert ein Tuple des Index und des Objektes.</returns>
	/// <exception cref="Exception">Wenn der Index nicht von dieser Liste stammt.</exception>
	public (IIndex, T)? TryGetAndUpdate(IIndex OldIndex)
	{
		// Works like Update, but synchronously, and returns null instead of reloading.
		if (OldIndex is Index oldIndex && oldIndex.ListIndex == ListIndex)
		{
			Semaphore.Wait();
			try
			{
				var containerIndex = (ushort)((oldIndex.ContainerIndex + USHORT_MODULO - ContainerIndexValue) % USHORT_MODULO);
				if (containerIndex >= FirstContainer && containerIndex <= LastContainer
					&& !oldIndex.IndexDeleted
					&& ListContainers[containerIndex].RemoveAt(oldIndex.ItemIndex) is short ItemIndex and > 0
					&& Items[ItemIndex - 1] is var item && item != null)
				{
					var old = Items[ItemIndex - 1].Value.Item;
					var newIndex = Add(ItemIndex);
					oldIndex.Delete();
					Items[ItemIndex - 1]?.Index.Delete();
					Items[ItemIndex - 1] = new ItemContainer { Index = newIndex, LastAccess = DateTime.Now, Item = old };
					return (newIndex, old);
				}
				else
					return null;
			}
			finally
			{
				Semaphore.Release();
			}
		}
		else
			throw new Exception("Falscher Index, dieser Index wurde nicht von dieser Liste ausgegeben!");
	}

	public void Reset()
	{
		// Allowed only on an empty queue; it restarts container numbering at 0 without taking the
		// semaphore.
		if (ListContainers.Any()) throw new Exception("List sollte an dieser Stelle Leer sein!!!");
		ContainerIndexValue = 0;
		FirstContainer = 0;
		LastContainer = 0;
	}

	public interface IIndex { bool IndexDeleted { get; } }

	/// <summary>
	/// Once IndexDeleted is true, Remove ignores the handle, Update reloads and TryGetAndUpdate
	/// returns null.
	/// </summary>
	class Index(int ListIndex, ushort ContainerIndex, byte ItemIndex) : IIndex
	{
		public readonly int ListIndex = ListIndex;
		public readonly ushort ContainerIndex = ContainerIndex;
		public readonly byte ItemIndex = ItemIndex;
		public bool IndexDeleted { get; private set; } = false;

		public void Delete()
		{
			IndexDeleted = true;
		}
	}

	private struct ItemContainer { public Index Index; public DateTime LastAccess; public T Item; }

	/// <summary>
	/// Appends a slot number at the tail and returns a handle for that position. On an empty queue,
	/// the base first advances by FirstContainer and a new container starts at position 0.
	/// </summary>
	private Index Add(short index)
	{
		byte itemIndex = 0;
		if (!ListContainers.Any())
		{
			ListContainers.Add(new ListContainer(index));
			ContainerIndexValue = (ushort)((ContainerIndexValue + FirstContainer) % USHORT_MODULO);
			FirstContainer = LastContainer = 0;
		}
		else
		{
			itemIndex = ListContainers[LastContainer].Add(index);
			// A result of 255 means the last ring is full. Containers before FirstContainer are
			// dropped, the base advances by their count, the last container records the step to
			// the new container, and the slot goes to position 0 there.
			if (itemIndex > 31)
			{
				if (FirstContainer > 0)
				{
					ListContainers = ListContainers.Skip(FirstContainer).ToList();
				}
				LastContainer -= FirstContainer;
				ContainerIndexValue = (ushort)((ContainerIndexValue + FirstContainer) % USHORT_MODULO);
				FirstContainer = 0;
				ListContainers[LastContainer].nextContainerDelta = (ushort)(ListContainers.Count - LastContainer);
				LastContainer = (ushort)ListContainers.Count;
				ListContainers.Add(new ListContainer(index));
				itemIndex = 0;
			}
		}
		// For example, base 65530 and LastContainer 10 give number 4, and (4 + 65536 - 65530) %
		// 65536 gives 10 back.
		return new Index(ListIndex, (ushort)((ContainerIndexValue + LastContainer) % USHORT_MODULO), itemIndex);
	}
}

class TimeSortedList
{
	/// <summary>
	/// A ring of 32 slot numbers, 15 bits each, packed into 30 ushorts (480 bits). StartSocket is
	/// the oldest entry and EndSocket the next free position.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1)] // 64 Bytes
	protected class ListContainer
	{
		[FieldOffset(0), MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
		private readonly ushort[] Sockets;
		[FieldOffset(60)] public ushort nextContainerDelta;
		[FieldOffset(62)] private byte startSocket;
		[FieldOffset(63)] private byte endSocket;

		public ListContainer(short Value)
		{
			nextContainerDelta = 0;
			startSocket = 0x0;
			endSocket = 0x1;
			Sockets = new ushort[30];
			Sockets[0] = (ushort)(Value & 0x1FFF);
		}

		/// <summary>
		/// Index is masked to 0-31, and entry i takes bits i*15 to i*15+14. For i = 3 the offset is
		/// 45, so the entry starts at bit 13 of Sockets[2] and continues into Sockets[3].
		/// </summary>
		private short this[byte Index]
		{
			get
			{
				Index &= 0x1F;
				int MASK_Shift = (Index << 4) - Index & 0xF;
				int MASK_Value = 0x7FFF << MASK_Shift;
				int SOCKET_Index = ((Index << 4) - Index) >> 4;
				// Only entry 31 starts in Sockets[29] (offset 465, shift 1), and it fits there, so
				// no next ushort is touched.
				return (short)(((((SOCKET_Index == 29 ? 0 : (Sockets[SOCKET_Index + 1] << 16)) | Sockets[SOCKET_Index]) & MASK_Value) >> MASK_Shift) & 0x7FFF);
			}
			set
			{
				Index &= 0x1F;
				int MASK_Shift = (Index << 4) - Index & 0xF;
				int MASK_Value = 0x7FFF << MASK_Shift;
				int SOCKET_Index = ((Index << 4) - Index) >> 4;
				int SOCKET_Value = ((((value << MASK_Shift) & MASK_Value) | (((SOCKET_Index == 29 ? 0 : (Sockets[SOCKET_Index + 1] << 16)) | Sockets[SOCKET_Index]) & ~MASK_Value)));
				Sockets[SOCKET_Index] = (ushort)(SOCKET_Value & 0xFFFF);
				if (SOCKET_Index < 29)
					Sockets[SOCKET_Index + 1] = (ushort)((SOCKET_Value >> 16) & 0xFFFF);
			}
		}

		private byte StartSocket
		{
			get
			{
				// Only the low 5 bits hold the position, so incrementing 31 wraps to 0; the setter
				// keeps the upper 3 bits.
				return (byte)(startSocket & 0x1F);
			}
			set
			{
				startSocket = (byte)((startSocket & 0xE0) | (value & 0x1F));
			}
		}
		private byte EndSocket
		{
			get
			{
				return (byte)(endSocket & 0x1F);
			}
			set
			{
				endSocket = (byte)((endSocket & 0xE0) | (value & 0x1F));
			}
		}

		/// <summary>
		/// Pops and clears the oldest entry, then skips entries already cleared by RemoveAt.
		/// Returns false once the ring holds nothing more.
		/// </summary>
		public bool GetFirst(out short Value)
		{
			Value = this[StartSocket];

			var Index = StartSocket;
			StartSocket++;
			this[Index] = 0;
			while (StartSocket != EndSocket && this[StartSocket] == 0)
				Index = StartSocket++;

			return StartSocket != EndSocket || this[StartSocket] != 0;
		}
		/// <summary>
		/// Clears the entry in place, so other handles keep their positions. Returns the slot
		/// number, or 0 if the entry was already cleared.
		/// </summary>
		public short RemoveAt(byte Index)
		{
			var ret = this[Index];
			this[Index] = 0;

			if (StartSocket == Index)
			{
				while (StartSocket != EndSocket && this[StartSocket] == 0)
					StartSocket++;
			}

			return ret;
		}

		public byte Add(short Value)
		{
			// The ring is full, so 255 is returned. Entries are never moved, because a handle
			// holds the position of its entry.
			if (StartSocket == EndSocket && this[StartSocket] != 0)
				return 255;
			// Returns the position written before EndSocket advances; after 31 it wraps to 0.
			this[EndSocket] = Value;
			return EndSocket++;
		}

		public short PeekFirst() => this[StartSocket];
	}
}
