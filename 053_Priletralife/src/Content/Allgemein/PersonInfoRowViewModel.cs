/*
 * Holds one caption/value row of person information, tagged with its source column and a value
 * type that defaults to string.
 */
using seltania.controlsWPF.ValueConverter;
using Priletra.life.ValueConverter;
using Raldero.Components.UI;
using Ql.Configurator;
using Ql.Configurator.Dynamic;
using Raldero.Infrastructure.Sculpting;
using Ql.StateManagement;
using Ql.StateManagement.DataState;
using System;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Content.Allgemein
{
    public class PersonInfoRowViewModel : Raldero.Components.UI.ViewModelBase
	{
		private object _Content;
		private string _Caption = string.Empty;

		private Type _Type = typeof(string);

		public PersonInfoRowViewModel()
		{

		}
		/// <summary>
		/// SourceColumn, Caption and Content are assigned through their setters, so change
		/// notifications fire for Caption and Content.
		/// </summary>
		public PersonInfoRowViewModel(PersonenInfoSourceColumn SourceColumn, string Caption, object Content)
		{
			this.SourceColumn = SourceColumn;
			this.Caption = Caption;
			this.Content = Content;
		}
		public PersonInfoRowViewModel(PersonenInfoSourceColumn SourceColumn, string Caption, object Content, Type Type)
			: this(SourceColumn, Caption, Content)
		{
			this.Type = Type;
		}

		public PersonenInfoSourceColumn SourceColumn { get; set; }
		public string Caption { get { return _Caption; } set { _Caption = value; Changed(nameof(Caption)); } }
		public object Content 
		{ 
			get 
			{ 
				// For double-typed rows the stored value is passed as a string through
				// StringToDoubleConverter and returned as that result's string; other types return
				// the stored object unchanged.
				if(Type==typeof(double))
					return StringToDoubleConverter.Instance.Convert(_Content?.ToString()).ToString();
				else
					return _Content; 
			} 
			set { _Content = value; Changed(nameof(Content));} 
		}

		/// <summary>
		/// Content is raised as well because its getter depends on Type.
		/// </summary>
		public Type Type { get { return _Type; } set { _Type = value; Changed(nameof(Type)); Changed(nameof(Content)); } }

		protected override bool ChangeTrackingEnabled { get { return false; } }
	}
}
