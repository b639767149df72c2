/*
 * Builds the field list and a sample data object for a DevExpress filter editor from the type set
 * in PersonType. When PersonType becomes non-null, Initialize fills one shared ExpandoObject with
 * a key and starting value per field and adds a matching FilterField. It adds the readable
 * properties of that type first, then the Merkmal entries from Listings.Filterfelder chosen by the
 * type, and finally sets ItemsSource to a one-element array holding the object. Editors are picked
 * from each property's type. When attached to a FilterEditorControl, it groups the offered fields
 * under "Allgemein" and "Merkmale" and exposes ApplyFilterAction so callers can run the control's
 * ApplyFilter.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using System.Windows;
using DevExpress.Xpf.Core.FilteringUI;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using Raldero.Components.Miscellaneous;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Raldero.Types.Enums;

namespace Priletra.life;

public class GroupFilterControlBehaviour : FilterBehavior
{
   /// <summary>An enum member as the combo box of an enum filter field lists it: value and name.</summary>
   private class IdNameItem<T1, T2>
   {
      public IdNameItem(T1 ID, T2 Name) { this.ID = ID; this.Name = Name; }
      public T1 ID { get; }
      public T2 Name { get; }
   }

   /// <summary>
   /// OnAttached sets this to a delegate that calls the attached control's ApplyFilter, and
   /// OnDetaching resets it to null, so anything bound to it can start filtering without holding
   /// the control.
   /// </summary>
   public static readonly DependencyProperty ApplyFilterActionProperty =
       DependencyProperty.Register(nameof(ApplyFilterAction), typeof(Action), typeof(GroupFilterControlBehaviour), new PropertyMetadata());

   public Action ApplyFilterAction
   {
      get =>
          (Action)GetValue(ApplyFilterActionProperty);
      set => SetValue(ApplyFilterActionProperty, value);
   }

   /// <summary>
   /// Only a non-null value triggers Initialize. The type needs a public parameterless constructor
   /// because InitializeDefaultFields passes it to Activator.CreateInstance.
   /// </summary>
   public static readonly DependencyProperty PersonTypeProperty =
       DependencyProperty.Register(nameof(PersonType), typeof(Type), typeof(GroupFilterControlBehaviour),
           new PropertyMetadata(null, OnPersonTypeChanged));

   public Type PersonType
   {
      get => (Type)GetValue(PersonTypeProperty);
      set => SetValue(PersonTypeProperty, value);
   }

   /// <summary>
   /// Used as a dictionary from field name to sample value. It is the single row handed to
   /// ItemsSource, so the editor sees every field name together with a typed value.
   /// </summary>
   private object DataSourceObject = new ExpandoObject();
   /// <summary>
   /// PsMerkmalPrefix contains the text of MerkmalPrefix, so the Contains(MerkmalPrefix) checks in
   /// OnQueryFields match names built with either prefix; "Ps__Merkmal__Hobby" contains
   /// "Merkmal__".
   /// </summary>
   private const string MerkmalPrefix = "Merkmal__";
   private const string PsMerkmalPrefix = "Ps__Merkmal__";

   private static void OnPersonTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
   {
      if (e.NewValue is not null)
         (d as GroupFilterControlBehaviour).Initialize();
   }

   private void Initialize()
   {
      // Property fields come before Merkmal fields, and ItemsSource is assigned last so the object
      // already holds every key when the editor reads it.
      InitializeDefaultFields();
      InitializeMerkmalFields();
      ItemsSource = new[] { DataSourceObject };
   }

   private void InitializeMerkmalFields()
   {
      // GetMerkmaleByPersonType returns null for any type other than the four DynGruppen types;
      // that case becomes an empty sequence, and only the property fields remain.
      foreach (var merkmal in GetMerkmaleByPersonType() ?? Enumerable.Empty<Filterfelder>())
      {
         string filterFieldName = GenerateMerkmalFieldName(merkmal);
         ((IDictionary<string, object>)DataSourceObject)[filterFieldName] =
             GetMerkmalDefaultValue(merkmal);

         Fields.Add(new FilterField
         {
            Caption = merkmal.Bezeichnung,
            FieldName = filterFieldName
         });
      }
   }

   private void InitializeDefaultFields()
   {
      // This default instance supplies each property's starting value. Activator.CreateInstance
      // throws if the type has no parameterless constructor.
      object DefaultObject = Activator.CreateInstance(PersonType);

      // Sorting by name makes the fields appear alphabetically. Write-only properties are skipped.
      foreach (var prop in PersonType.GetProperties().OrderBy(x => x.Name))
      {
         if (!prop.CanRead) continue;
         ((IDictionary<string, object>)DataSourceObject)[prop.Name] = prop.GetValue(DefaultObject);
         AddDefaultField(prop);
      }
   }

   private void AddDefaultField(PropertyInfo PropertyInfo)
   {
      Type propType = PropertyInfo.PropertyType;
      bool isNullableType = false;
      FilterField filterField = new FilterField
      {
         FieldName = PropertyInfo.Name
      };

      // Unwraps Nullable<T>, so int? is handled as int with isNullableType true. The same editor
      // choices then serve both forms, and only the date editor uses the flag.
      if (propType.IsGenericType && propType.GetGenericTypeDefinition() == typeof(Nullable<>))
      {
         propType = propType.GenericTypeArguments[0];
         isNullableType = true;
      }

      PrepareFilterfield(filterField, propType, isNullableType);

      Fields.Add(filterField);
   }

   private void PrepareFilterfield(FilterField Field, Type PropertyDataType, bool IsNullableType)
   {
      if (PropertyDataType.IsEnum)
      {
         // Enum members are turned into IdNameItem entries with Convert.ToInt32 on their Id, so
         // the combo box value is an int. A member with Id 2 is stored and filtered as 2 and shown
         // by its Name.
         var sourceItems = new EnumItemsSource
         {
            EnumType = PropertyDataType,
            SortMode = Raldero.Components.Miscellaneous.EnumItemsSortModes.Unsorted
         }.ProvideValue(null) as IEnumerable<Raldero.Components.Miscellaneous.EnumMemberInfo>;

         var sourceItems2 = sourceItems.Select(x =>
             new IdNameItem<int, string>(Convert.ToInt32(x.Id), x.Name))
             .ToArray();

         Field.EditSettings = new ComboBoxEditSettings
         {
            ItemsSource = sourceItems2,
            ValueMember = nameof(IdNameItem<int, string>.ID),
            DisplayMember = nameof(IdNameItem<int, string>.Name)
         };
         return;
      }
      if (new[] { typeof(DateTime), typeof(DateTime) }.Contains(PropertyDataType))
      {
         Field.EditSettings = new DateEditSettings()
         {
            AllowNullInput = IsNullableType
         };
         return;
      }

      // Floating types get a numeric spin editor. int gets the same editor with mask "D", which
      // limits input to whole numbers. Any other type, such as string or bool, gets no
      // EditSettings and keeps the editor's default.
      if (new[] { typeof(float), typeof(double), typeof(decimal) }.Contains(PropertyDataType))
      {
         Field.EditSettings = new SpinEditSettings()
         {
            MaskType = MaskType.Numeric
         };
         return;
      }
      if (PropertyDataType == typeof(int))
      {
         Field.EditSettings = new SpinEditSettings()
         {
            MaskType = MaskType.Numeric,
            Mask = "D"
         };
      }
   }

   protected override void OnAttached()
   {
      base.OnAttached();
      // Only a Raldero FilterEditorControl is wired up. With any other associated object the
      // events are not hooked and ApplyFilterAction stays unset. The lambda captures this control
      // instance.
      if (AssociatedObject is not null && AssociatedObject is Raldero.Components.Miscellaneous.FilterEditorControl)
      {
         var FilterControl = (Raldero.Components.Miscellaneous.FilterEditorControl)AssociatedObject;
         FilterControl.QueryFields += OnQueryFields;
         FilterControl.QueryOperators += OnQueryOperators;
         ApplyFilterAction = () => { FilterControl.ApplyFilter(); };
      }
   }

   protected override void OnDetaching()
   {
      base.OnDetaching();

      if (AssociatedObject is not null && AssociatedObject is Raldero.Components.Miscellaneous.FilterEditorControl)
      {
         var FilterControl = (Raldero.Components.Miscellaneous.FilterEditorControl)AssociatedObject;
         FilterControl.QueryFields -= OnQueryFields;
      }
      ApplyFilterAction = null;
   }

   private void OnQueryOperators(object sender, FilterEditorQueryOperatorsEventArgs e)
   {
      e.FieldName.Contains(MerkmalPrefix);
   }

   /// <summary>
   /// ToArray copies the matches before Remove runs, so the collection is not changed while it is
   /// being enumerated. "Allgemein" is added even when it is empty, while "Merkmale" is added only
   /// when a Merkmal field exists. For example, fields Name and Merkmal__Hobby become
   /// Allgemein{Name} and Merkmale{Merkmal__Hobby}.
   /// </summary>
   private void OnQueryFields(object sender, QueryFieldsEventArgs e)
   {
      FieldItem items = new FieldItem
      {
         Caption = "Allgemein",
      };

      foreach (var field in e.Fields.Where(x => !x.FieldName.Contains(MerkmalPrefix)).ToArray())
      {
         e.Fields.Remove(field);
         items.Children.Add(field);
      }
      e.Fields.Add(items);

      var merkmale = e.Fields.Where(x => x.FieldName != null && x.FieldName.Contains(MerkmalPrefix)).ToArray();
      if (merkmale.Any())
      {
         FieldItem items2 = new FieldItem
         {
            Caption = "Merkmale"
         };

         foreach (var field in merkmale)
         {
            e.Fields.Remove(field);
            items2.Children.Add(field);
         }
         e.Fields.Add(items2);
      }
   }

   /// <summary>
   /// Picks Filterfelder entries by their flags for each of the four DynGruppen types; a Tn entry
   /// qualifies as either a person filter or a participant filter. Any other type yields null.
   /// </summary>
   private IEnumerable<Filterfelder> GetMerkmaleByPersonType()
   {
      IEnumerable<Filterfelder> res = null;
      var vonType = PersonType;

      if (vonType == typeof(DynGruppenTn))
         res = Listings.Filterfelder.Where(x => x.IstPersonenfilter || x.IstTeilnehmerfilter);
      else
      if (vonType == typeof(DynGruppenFl))
         res = Listings.Filterfelder.Where(x => x.IstPersonenfilter || x.IstFallfilter);
      else
      if (vonType == typeof(DynGruppenMg))
         res = Listings.Filterfelder.Where(x => x.IstMitgliedschaftsfilter || x.IstMitgliederfilter);
      else
      if (vonType == typeof(DynGruppenMa))
         res = Listings.Filterfelder.Where(x => x.IstMitarbeiterfilter);

      return res;
   }

   /// <summary>
   /// Maps a data type code to a nullable CLR type. Link fields and unknown codes map to string,
   /// and the four Festzeit codes map to ZeitraumType.
   /// </summary>
   private Type GetMerkmalType(Listings.FilterFeld Merkmal)
   {
      if (Merkmal.DatentypIsLink == true)
         return typeof(string);

      switch (Merkmal.Datentyp)
      {
         case (int)FilterFeldTypen.Boolean:
            return typeof(bool?);
         case (int)FilterFeldTypen.DatumRelativ:
         case (int)FilterFeldTypen.DatumZeit:
         case (int)FilterFeldTypen.DatumAbsolut:
            return typeof(DateTime?);
         case (int)FilterFeldTypen.FestzeitTag:
         case (int)FilterFeldTypen.FestzeitWoche:
         case (int)FilterFeldTypen.FestzeitMonat:
         case (int)FilterFeldTypen.FestzeitJahr:
            return typeof(ZeitraumType);
         case (int)FilterFeldTypen.Ganzzahl:
            return typeof(int?);
         case (int)FilterFeldTypen.Dezimalzahl:
            return typeof(double?);
         default:
            return typeof(string);
      }
   }

   /// <summary>
   /// Gives non-null starting values. Boolean gives false, DatumAbsolut gives today at midnight,
   /// DatumRelativ and DatumZeit give the current time, Ganzzahl gives 0, and Dezimalzahl gives 0d.
   /// Link fields and unknown codes give an empty string.
   /// </summary>
   private object GetMerkmalDefaultValue(Filterfelder Merkmal)
   {
      if (Merkmal.DatentypIsLink == true)
         return string.Empty;

      switch (Merkmal.Datentyp)
      {
         case (int)FilterFeldTypen.Boolean:
            return false;
         case (int)FilterFeldTypen.DatumAbsolut:
            return DateTime.Now.Date;
         case (int)FilterFeldTypen.DatumRelativ:
         case (int)FilterFeldTypen.DatumZeit:
            return DateTime.Now;
         case (int)FilterFeldTypen.FestzeitTag:
         case (int)FilterFeldTypen.FestzeitWoche:
         case (int)FilterFeldTypen.FestzeitMonat:
         case (int)FilterFeldTypen.FestzeitJahr:
            return new ZeitraumType();
         case (int)FilterFeldTypen.Ganzzahl:
            return 0;
         case (int)FilterFeldTypen.Dezimalzahl:
            return 0d;
         default:
            return string.Empty;
      }
   }

   /// <summary>
   /// The second check wins when flags from both groups are set: IstPersonenfilter plus
   /// IstTeilnehmerfilter gives "Ps__Merkmal__". With no flag set, the prefix stays null and the
   /// name has no prefix, so OnQueryFields files it under "Allgemein". Feldname is used when
   /// present; otherwise Bezeichnung is passed through AsVariableName and TrimString(50).
   /// </summary>
   private string GenerateMerkmalFieldName(Filterfelder Merkmal)
   {
      string prefix = null;

      if (Merkmal.IstPersonenfilter || Merkmal.IstMitgliedschaftsfilter || Merkmal.IstMitarbeiterfilter)
         prefix = MerkmalPrefix;

      if (Merkmal.IstTeilnehmerfilter || Merkmal.IstFallfilter || Merkmal.IstMitgliederfilter)
         prefix = PsMerkmalPrefix;

      return prefix + (Merkmal.Feldname ?? Merkmal.Bezeichnung.AsVariableName().TrimString(50));
   }
}
