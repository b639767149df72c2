/*
 * Base for rows whose content is a single IAtomicDBValue<T>. Value reads and writes through that
 * object, and CurrentValue changes reported by it are forwarded as Value changes. Real writes
 * start DelayedSave, and SaveIntern later persists them, handing a failed save to Page.HasConflict
 * with DB, original and own values. The class also tracks an obsolete flag and reason, and shows a
 * marker only when an obsolete row still holds content.
 */
using Priletra.life.data.ValueTypeClasses;
using System.ComponentModel;
using Priletra.life.Managers;
using System;
using Priletra.life.Managers.Data.AtomicDBValues;
using System.Windows;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Ziele
{
	public abstract class ZvDbRow<T> : ZvRowBase
	{
		protected IAtomicDBValue<T> AtomicValue;

		protected ZvDbRow(string Header, Zielvereinbarung ParentZv, IAtomicDBValue<T> Value, T StartValue,
			string SharedSizeGroup, int MinHeight = 22,
			int MaxHeight = 100) : this(Header, ParentZv, Value, SharedSizeGroup, MinHeight, MaxHeight)
		{
			InitValue(StartValue);
		}

		protected ZvDbRow(string Header, Zielvereinbarung ParentZv, IAtomicDBValue<T> Value, string SharedSizeGroup,
			int MinHeight = 22,
			int MaxHeight = 100) : base(Header, ParentZv, SharedSizeGroup, MinHeight, MaxHeight)
		{
			AtomicValue = Value;
			AtomicValue.PropertyChanged += ValueChanged;
		}

		~ZvDbRow()
		{
			AtomicValue.PropertyChanged -= ValueChanged;
		}

		#region Datenbankvorgänge

		protected override void LoadIntern()
		{
			using (var dc = ConnectionManager.NewDataContext())
			{
				AtomicValue?.Load(dc);
			}
		}

		public virtual T Value
		{
			get => AtomicValue != null ? AtomicValue.CurrentValue : default;
			set
			{
				// Writes only on a real change. E.g. current null and new null: skipped. Current 5
				// and new 5: Equals is true, skipped. Current "a" and new null: value?.Equals
				// yields null, ?? false, so the write happens.
				if (AtomicValue != null && (AtomicValue.CurrentValue != null || value != null) &&
					!(value?.Equals(AtomicValue.CurrentValue) ?? false))
				{
					AtomicValue.CurrentValue = value;
					ValueChanged();
					DelayedSave.Start();
				}
			}
		}

		public override object InternValue
		{
			get => Value;
			// For a non-nullable value type T, assigning null throws while unboxing.
			set => Value = (T)value;
		}

		protected override bool ValueHasChanged => AtomicValue?.HasChanges() ?? false;

		protected override void SaveIntern()
		{
			using (var dc = ConnectionManager.NewDataContext())
			{
				// Save returning false leads to conflict handling. When HasConflict returns true,
				// the database value is accepted over the local one.
				if (AtomicValue != null && !AtomicValue.Save(dc, MainModule.ActUser?.Acronym))
				{
					if (Page.HasConflict(new ConflictItem()
					{
						Source = this,
						NewEntryObject = AtomicValue.DbValue,
						OldEntryObject = AtomicValue.OriginalValue,
						OwnEntryObject = AtomicValue.CurrentValue,
					}))
					{
						AtomicValue?.AcceptDBChange();
					}
				}
			}
		}

		protected virtual void ValueChanged()
		{
			Changed(nameof(Value));
			EvaluateIsObsoleteAndNotEmpty();
		}

		private void ValueChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only CurrentValue changes are forwarded; DbValue and OriginalValue changes are
			// ignored.
			if (sender == AtomicValue)
				switch (e.PropertyName)
				{
					case nameof(AtomicValue.CurrentValue):
						ValueChanged();
						break;
					case nameof(AtomicValue.DbValue):
						break;
					case nameof(AtomicValue.OriginalValue):
						break;
				}
		}

		[Obsolete("Sollte nur in Ausnahmefällen zur Leistungsoptimierung verwendet werden.")]
		public void InitValue(T value)
		{
			// Seeds the value without the Value setter, so no DelayedSave is started here.
			AtomicValue?.InitWith(value);
			FirstLoad = false;
		}

		#endregion

		#region IsObsolete
		public bool IsObsoleteAndNotEmpty {
			get
			{
				// A ZeitraumType counts by its own IsEmpty; any other value counts by a non-empty
				// ToString, and null counts as empty.
				if (IsObsolete) {
					if (Value is ZeitraumType vZ)
						return !vZ.IsEmpty;

					return !string.IsNullOrEmpty(Value?.ToString());
				}

				return false;
			}
		}

		public Visibility IsObsoleteAndNotEmptyVisibility => IsObsoleteAndNotEmpty.ToVisibility();

		public bool IsObsolete
		{
			get => GetValue<bool>();
			internal set => SetValue<bool>(value);
		}

		/// <summary>
		/// Only the Visibility property is notified; views bind to that rather than to the bool.
		/// </summary>
		private void EvaluateIsObsoleteAndNotEmpty() {
			Changed(nameof(IsObsoleteAndNotEmptyVisibility));
		}

		public string IsObsoleteText
		{
			get => GetValue<string>();
			private set => SetValue(value);
		}

		public void SetObsolete(bool value, string reason) {
			IsObsolete = value;
			IsObsoleteText = reason;

			EvaluateIsObsoleteAndNotEmpty();
		}
		#endregion
	}
}
