/*
 * Stores the configuration of a date range editor as dependency properties and copies it onto a
 * DateRangeEdit. The static constructor registers the editor/settings pair with the DevExpress
 * settings provider, then creates four of the properties. AssignToEditCore later copies each
 * setting to the matching property of the editor it receives. A property added here therefore also
 * needs a line there and a matching property on DateRangeEdit.
 */
using System;
using System.Windows;
using System.ComponentModel;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using DevExpress.Data;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Utils;
using DevExpress.Xpf.Editors.Helpers;
using System.Diagnostics.CodeAnalysis;

namespace Raldero.Components.Editors
{
	/// <summary>
	/// Settings for DateRangeEdit.
	/// </summary>
	public class DateRangeEditSettings : PopupBaseEditSettings
	{

		#region Dependency Properties

		/// <summary>
		/// The bounds default to the full DateTime range, so no limit applies until one is set.
		/// </summary>
		public static readonly DependencyProperty MinValueProperty =
			DependencyPropertyManager.Register("MinValue", typeof(DateTime), typeof(DateRangeEditSettings),
			new FrameworkPropertyMetadata(DateTime.MinValue));

		public static readonly DependencyProperty MaxValueProperty =
			DependencyPropertyManager.Register("MaxValue", typeof(DateTime), typeof(DateRangeEditSettings),
			new FrameworkPropertyMetadata(DateTime.MaxValue));

		/// <summary>
		/// The length limits default to 0 and Int32.MaxValue. This class only stores them and
		/// passes them to the editor.
		/// </summary>
		public static readonly DependencyProperty MinRangeLengthProperty =
			DependencyPropertyManager.Register("MinRangeLength", typeof(Int32), typeof(DateRangeEditSettings),
			new FrameworkPropertyMetadata(0));

		public static readonly DependencyProperty MaxRangeLengthProperty =
			DependencyPropertyManager.Register("MaxRangeLength", typeof(Int32), typeof(DateRangeEditSettings),
			new FrameworkPropertyMetadata(Int32.MaxValue));

		/// <summary>
		/// The default mask is the .NET short date format. Applying a style settings object later
		/// writes that style's mask to the editor's Mask.
		/// </summary>
		public static readonly DependencyProperty MaskProperty =
			DependencyPropertyManager.Register("Mask", typeof(String), typeof(DateRangeEditSettings),
			new FrameworkPropertyMetadata("d"));

		/// <summary>
		/// There is no default text and no change callback, so the editor receives null unless a
		/// text is set.
		/// </summary>
		public static readonly DependencyProperty NullTextStartProperty =
			DependencyPropertyManager.Register("NullTextStart", typeof(String), typeof(DateRangeEditSettings),
			new FrameworkPropertyMetadata((PropertyChangedCallback)null));

		public static readonly DependencyProperty NullTextEndProperty =
			DependencyPropertyManager.Register("NullTextEnd", typeof(String), typeof(DateRangeEditSettings),
			new FrameworkPropertyMetadata((PropertyChangedCallback)null));

		public static readonly DependencyProperty UserFriendlyValueTextProperty =
			DependencyPropertyManager.Register("UserFriendlyValueText", typeof(String), typeof(DateRangeEditSettings),
			new FrameworkPropertyMetadata((PropertyChangedCallback)null));

		/// <summary>
		/// These are the stored flags only. The public getters below also report true whenever the
		/// attached editor as a whole is read-only.
		/// </summary>
		public static readonly DependencyProperty IsReadOnlyStartProperty =
			DependencyPropertyManager.Register("IsReadOnlyStart", typeof(bool), typeof(DateRangeEditSettings),
			new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty IsReadOnlyEndProperty =
			DependencyPropertyManager.Register("IsReadOnlyEnd", typeof(bool), typeof(DateRangeEditSettings),
			new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty AlwaysNotifyIsValidProperty =
		   DependencyPropertyManager.Register("AlwaysNotifyIsValid", typeof(bool), typeof(DateRangeEditSettings),
		   new FrameworkPropertyMetadata(false));

		/// <summary>
		/// These four are registered in the static constructor instead of in initializers, which
		/// still runs before any instance or static member uses them.
		/// </summary>
		public static readonly DependencyProperty AllowNullInputStartProperty;
		public static readonly DependencyProperty AllowNullInputEndProperty;

		public static readonly DependencyProperty EditValueStartProperty;
		public static readonly DependencyProperty EditValueEndProperty;

		#endregion

		#region DependencyPropertiesEditor

		[Description("Gibt an, ob der Start-Wert schreibgeschützt ist."), Category("Behavior")]
		public bool IsReadOnlyStart
		{
			// The start is read-only if the whole editor is read-only or the start flag is set.
			// The setter writes only the flag, so false cannot override a read-only editor.
			get { return (this.Editor != null && this.Editor.IsReadOnly) || (bool)GetValue(IsReadOnlyStartProperty); }
			set { SetValue(IsReadOnlyStartProperty, value); }
		}

		[Description("Gibt an, ob der Ende-Wert schreibgeschützt ist."), Category("Behavior")]
		public bool IsReadOnlyEnd
		{
			get { return (this.Editor != null && this.Editor.IsReadOnly) || (bool)GetValue(IsReadOnlyEndProperty); }
			set { SetValue(IsReadOnlyEndProperty, value); }
		}

		public DateTime MinValue
		{
			get { return (DateTime)GetValue(MinValueProperty); }
			set { SetValue(MinValueProperty, value); }
		}

		public DateTime MaxValue
		{
			get { return (DateTime)GetValue(MaxValueProperty); }
			set { SetValue(MaxValueProperty, value); }
		}

		public int MinRangeLength
		{
			get { return (Int32)GetValue(MinRangeLengthProperty); }
			set { SetValue(MinRangeLengthProperty, value); }
		}

		public int MaxRangeLength
		{
			get { return (Int32)GetValue(MaxRangeLengthProperty); }
			set { SetValue(MaxRangeLengthProperty, value); }
		}

		public string Mask
		{
			get { return (String)GetValue(MaskProperty); }
			set { SetValue(MaskProperty, value); }
		}

		public string NullTextStart
		{
			get { return (String)GetValue(NullTextStartProperty); }
			set { SetValue(NullTextStartProperty, value); }
		}

		public string NullTextEnd
		{
			get { return (String)GetValue(NullTextEndProperty); }
			set { SetValue(NullTextEndProperty, value); }
		}

		public string UserFriendlyValueText
		{
			get { return (String)GetValue(UserFriendlyValueTextProperty); }
			set { SetValue(UserFriendlyValueTextProperty, value); }
		}

		[Description("Gets or sets whether users can set the editor’s value to a null reference by pressing the CTRL+DEL or CTRL+0 key combinations. This is a dependency property."),
		Category("Behavior")]
		public bool AllowNullInputStart
		{
			get { return (bool)GetValue(AllowNullInputStartProperty); }
			set { SetValue(AllowNullInputStartProperty, value); }
		}

		[Description("Gets or sets whether users can set the editor’s value to a null reference by pressing the CTRL+DEL or CTRL+0 key combinations. This is a dependency property."),
		Category("Behavior")]
		public bool AllowNullInputEnd
		{
			get { return (bool)GetValue(AllowNullInputEndProperty); }
			set { SetValue(AllowNullInputEndProperty, value); }
		}

		[Description("Gets or sets the editor’s value. This is a dependency property."),
		Category("Common Properties")]
		public DateTime? EditValueStart
		{
			get { return (DateTime?)GetValue(EditValueStartProperty); }
			set { SetValue(EditValueStartProperty, value); }
		}

		[Description("Gets or sets the editor’s value. This is a dependency property."),
		Category("Common Properties")]
		public DateTime? EditValueEnd
		{
			get { return (DateTime?)GetValue(EditValueEndProperty); }
			set { SetValue(EditValueEndProperty, value); }
		}


		/// <summary>
		/// Gets or sets whether the IsValid property should notify on each key stroke inside the editor.
		/// This is a dependency property.
		/// </summary>
		public bool AlwaysNotifyIsValid
		{
			get { return (bool)GetValue(AlwaysNotifyIsValidProperty); }
			set { SetValue(AlwaysNotifyIsValidProperty, value); }
		}

		#endregion

		#region Static Methods

		/// <summary>
		/// Static field initializers run before this body, so the properties declared with
		/// initializers already exist when Register runs. The four below are created after
		/// registration.
		/// </summary>
		static DateRangeEditSettings()
		{
			Register();

			Type ownerType = typeof(DateRangeEditSettings);

			// Null input is allowed on both ends by default.
			AllowNullInputStartProperty = DependencyPropertyManager.Register("AllowNullInputStart", typeof(bool), ownerType,
				new FrameworkPropertyMetadata(true));
			AllowNullInputEndProperty = DependencyPropertyManager.Register("AllowNullInputEnd", typeof(bool), ownerType,
				new FrameworkPropertyMetadata(true));

			// Both ends bind two-way by default, so a binding writes user edits back to its source
			// without Mode=TwoWay.
			EditValueStartProperty = DependencyPropertyManager.Register("EditValueStart", typeof(DateTime?), ownerType,
				new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));


			EditValueEndProperty = DependencyPropertyManager.Register("EditValueEnd", typeof(DateTime?), ownerType,
				new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		}

		/// <summary>
		/// This method is public, so callers can register explicitly. The static constructor also
		/// calls it, so a direct call repeats the registration call.
		/// </summary>
		public static void Register()
		{
			// The first factory returns a full DateRangeEdit when the optimized flag is false and
			// an InplaceBaseEdit when it is true. The second factory returns new settings.
			EditorSettingsProvider.Default.RegisterUserEditor2(typeof(DateRangeEdit), typeof(DateRangeEditSettings),
				(bool optimized) => { if (!optimized) { return new DateRangeEdit(); } else { return new InplaceBaseEdit(); } }, () => { return new DateRangeEditSettings(); });
		}

		#endregion

		#region Methods

		protected override void AssignToEditCore(IBaseEdit edit)
		{
			// The base assignment runs first, so the range values below are applied after the
			// inherited ones.
			base.AssignToEditCore(edit);
			var pbe = edit as DateRangeEdit;
			// Editors of any other type receive only the base assignment.
			if (pbe == null) return;
			// Each SetValueFromSettings call pairs one editor dependency property with an action
			// that copies the matching settings value onto it.
			SetValueFromSettings(DateRangeEdit.AllowNullInputStartProperty, () => { pbe.AllowNullInputStart = this.AllowNullInputStart; });
			SetValueFromSettings(DateRangeEdit.AllowNullInputEndProperty, () => { pbe.AllowNullInputEnd = this.AllowNullInputEnd; });
			SetValueFromSettings(DateRangeEdit.EditValueStartProperty, () => { pbe.EditValueStart = this.EditValueStart; });
			SetValueFromSettings(DateRangeEdit.EditValueEndProperty, () => { pbe.EditValueEnd = this.EditValueEnd; });
			SetValueFromSettings(DateRangeEdit.MinValueProperty, () => { pbe.MinValue = this.MinValue; });
			SetValueFromSettings(DateRangeEdit.MaxValueProperty, () => { pbe.MaxValue = this.MaxValue; });
			SetValueFromSettings(DateRangeEdit.NullTextStartProperty, () => { pbe.NullTextStart = this.NullTextStart; });
			SetValueFromSettings(DateRangeEdit.NullTextEndProperty, () => { pbe.NullTextEnd = this.NullTextEnd; });
			SetValueFromSettings(DateRangeEdit.MinRangeLengthProperty, () => { pbe.MinRangeLength = this.MinRangeLength; });
			SetValueFromSettings(DateRangeEdit.MaxRangeLengthProperty, () => { pbe.MaxRangeLength = this.MaxRangeLength; });
			SetValueFromSettings(DateRangeEdit.MaskProperty, () => { pbe.Mask = this.Mask; });
			SetValueFromSettings(DateRangeEdit.UserFriendlyValueTextProperty, () => { pbe.UserFriendlyValueText = this.UserFriendlyValueText; });
			// These values come from the getters above, so an attached read-only editor passes
			// true to both ends.
			SetValueFromSettings(DateRangeEdit.IsReadOnlyStartProperty, () => { pbe.IsReadOnlyStart = this.IsReadOnlyStart; });
			SetValueFromSettings(DateRangeEdit.IsReadOnlyEndProperty, () => { pbe.IsReadOnlyEnd = this.IsReadOnlyEnd; });
			SetValueFromSettings(DateRangeEdit.AlwaysNotifyIsValidProperty, () => { pbe.AlwaysNotifyIsValid = this.AlwaysNotifyIsValid; });
		}

		#endregion
	}
}
