/*
 * Lists ToolBasePropertyDescriptor objects by forwarding every IList member to the sequence handed
 * to the params constructor, which it stores without copying. The four-argument Add builds a
 * descriptor from tool, property name, value function and type before adding it. Whether Add,
 * Insert, Remove and Clear succeed depends on that stored sequence, and IsReadOnly reports its
 * answer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using Ql;
using Priletra.life.Types;
using Priletra.life.Configurator.Tools;

namespace Priletra.life.Configurator
{
	public class ToolPresentationInfo : IList<ToolBasePropertyDescriptor>
	{
		/// <summary>
		/// The constructor's params array itself, so changes made through the caller's array show
		/// up here and the reverse.
		/// </summary>
		IList<ToolBasePropertyDescriptor> _listImplementation;

		public ToolPresentationInfo(params ToolBasePropertyDescriptor[] Data)
		{
			_listImplementation = Data;
		}

		/// <summary>
		/// Builds a fresh array through LINQ ToArray on each read, so callers can change it without
		/// touching the list.
		/// </summary>
		internal ToolBasePropertyDescriptor[] PropertyDescriptors => _listImplementation.ToArray();

		public void Add(IProvideViewConditionProperty tool, string propertyName, Func<object> GetValueFunction, Type ValueType)
			=> Add(new ToolBasePropertyDescriptor(tool, propertyName, GetValueFunction, ValueType));

		public IEnumerator<ToolBasePropertyDescriptor> GetEnumerator()
		{
			return _listImplementation.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _listImplementation.GetEnumerator();
		}

		public void Add(ToolBasePropertyDescriptor item)
		{
			_listImplementation.Add(item);
		}

		public void Clear()
		{
			_listImplementation.Clear();
		}

		public bool Contains(ToolBasePropertyDescriptor item)
		{
			return _listImplementation.Contains(item);
		}

		public void CopyTo(ToolBasePropertyDescriptor[] array, int arrayIndex)
		{
			_listImplementation.CopyTo(array, arrayIndex);
		}

		public bool Remove(ToolBasePropertyDescriptor item)
		{
			return _listImplementation.Remove(item);
		}

		public int Count => _listImplementation.Count;

		public bool IsReadOnly => _listImplementation.IsReadOnly;

		public int IndexOf(ToolBasePropertyDescriptor item)
		{
			return _listImplementation.IndexOf(item);
		}

		public void Insert(int index, ToolBasePropertyDescriptor item)
		{
			_listImplementation.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			_listImplementation.RemoveAt(index);
		}

		public ToolBasePropertyDescriptor this[int index]
		{
			get => _listImplementation[index];
			set => _listImplementation[index] = value;
		}
	}
}
