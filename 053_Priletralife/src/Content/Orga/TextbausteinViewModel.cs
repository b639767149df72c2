/*
 * Maps a Textbausteine entity onto bindable properties and writes edits back onto an entity. The
 * entity constructor keeps the entry as OriginalItem and copies its fields in through ReadValues.
 * WriteValues copies values back, assigning only fields that differ, and rebuilds the plain Text
 * from TextFormated through an HTML-to-text converter. Tech data stamps (created, changed,
 * archived, deleted) are converted between the entity's date values, which expose DateTime, and
 * the view model's DateTime values. Categories starts empty and is never read from or written to
 * the entity.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Priletra.life.data.ValueTypeClasses;
using Ql.life.resources;

namespace Priletra.life.Content.Orga
{
   public class TextbausteinViewModel : SingleEntityViewModel<Raldero.connect.core.Clients.Textbausteine>
   {
      #region Constructors
      public TextbausteinViewModel()
      {
         // Chained by the entity constructor, so Categories already holds an empty list before
         // ReadValues runs.
         this.Categories = new List<object>();
      }

      public TextbausteinViewModel(Raldero.connect.core.Clients.Textbausteine DbEntry)
         : this()
      {
         OriginalItem = DbEntry;
         // ReadValues returns early on null, so a null DbEntry leaves every property at its
         // default while OriginalItem stays null.
         ReadValues(OriginalItem);
      }
      #endregion Constructors

      #region Properties

      public int ID
      {
         get { return GetValue<int>(); }
         set { SetValue(value); }
      }

      public string Title
      {
         get { return GetValue<string>(); }
         set { SetValue(value); }
      }

      public string Text
      {
         get { return GetValue<string>(); }
         set { SetValue(value); }
      }

      public string TextFormated
      {
         get { return GetValue<string>(); }
         set { SetValue(value); }
      }


      public string Token
      {
         get { return GetValue<string>(); }
         set { SetValue(value); }
      }

      public List<object> Categories
      {
         get { return GetValue<List<object>>(); }
         set { SetValue(value); }
      }

      public TechDatenType TechDaten
      {
         get { return GetValue<TechDatenType>(); }
         set { SetValue(value); }
      }
      #endregion Properties

      public override bool SupportsTechDaten
      {
         get
         {
            return true;
         }
      }
      /// <summary>
      /// Read the values of the item for viewing
      /// </summary>
      public override void ReadValues(Raldero.connect.core.Clients.Textbausteine Item)
      {
         // A null item leaves the previous property values untouched.
         if (Item == null)
            return;

         ID = Item.ID;
         Title = Item.Titel;
         Text = Item.Text;
         TextFormated = Item.TextFormartiert;
         Token = Item.Token;

         // Item.TechDaten must be non-null, because CreateTechDaten reads its members without a
         // check.
         TechDaten = CreateTechDaten(Item.TechDaten);
      }

      private TechDatenType CreateTechDaten(Raldero.connect.core.Clients.TechDatenType item)
      {
         TechDatenType Value = new TechDatenType();
         Value.Archiviert = item.Archiviert;
         // The null-conditional access keeps an absent date as null. Taking .DateTime keeps the
         // clock time and drops the offset, so 10:00 +02:00 becomes 10:00.
         Value.ArchiviertDatum = item.ArchiviertDatum?.DateTime;
         Value.ArchiviertUser = item.ArchiviertUser;
         Value.GeaendertDatum = item.GeaendertDatum?.DateTime;
         Value.GeaendertUser = item.GeaendertUser;
         Value.Geloescht = item.Geloescht;
         Value.GeloeschtDatum = item.GeloeschtDatum?.DateTime;
         Value.GeloeschtUser = item.GeloeschtUser;
         // The created date is read without a null check, unlike the other three dates.
         Value.ErstelltDatum = item.ErstelltDatum.DateTime;
         Value.ErstelltUser = item.ErstelltUser;

         return Value;
      }

      /// <summary>
      /// Write the values of the viewmodel into the given item
      /// </summary>
      public override void WriteValues(Raldero.connect.core.Clients.Textbausteine Item)
      {
         // Each field is assigned only when Equals reports a difference, so unchanged entity
         // fields are never reassigned. Item must be non-null because Item.ID is read directly.
         if (!Equals(Item.ID, ID))
            Item.ID = ID;

         if (!Equals(Item.Titel, Title))
            Item.Titel = Title;

         // Plain Text is never copied from the Text property. It is regenerated only when
         // TextFormated changed, so an edit to Text alone never reaches the entity.
         if (!Equals(Item.TextFormartiert, TextFormated))
         {
            Item.TextFormartiert = TextFormated;
            // If the converter returns null, the null-conditional ToString stores null in
            // Item.Text.
            Item.Text = seltania.controlsWPF.ValueConverter.HtmlToTextContentConverter.Instance.Convert(TextFormated, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture)?.ToString();
         }

         if (!Equals(Item.Token, Token))
            Item.Token = Token;

         WriteTechDaten(Item.TechDaten, TechDaten);
      }

      /// <summary>
      /// Compares each stamp and copies it onto the entity only when it differs; both arguments
      /// must be non-null.
      /// </summary>
      public void WriteTechDaten(Raldero.connect.core.Clients.TechDatenType TargetItem, TechDatenType SourceItem)
      {
         if (!Equals(TargetItem.ErstelltUser, SourceItem.ErstelltUser))
            TargetItem.ErstelltUser = SourceItem.ErstelltUser;

         // The entity date is compared through its DateTime part, matching how CreateTechDaten
         // read it, and the source value is converted implicitly on assignment.
         if (!Equals(TargetItem.ErstelltDatum.DateTime, SourceItem.ErstelltDatum))
            TargetItem.ErstelltDatum = SourceItem.ErstelltDatum;

         if (!Equals(TargetItem.Archiviert, SourceItem.Archiviert))
            TargetItem.Archiviert = SourceItem.Archiviert;

         if (!Equals(TargetItem.ArchiviertUser, SourceItem.ArchiviertUser))
            TargetItem.ArchiviertUser = SourceItem.ArchiviertUser;

         // Null on both sides counts as equal and skips the assignment, while a null source clears
         // a target that had a value.
         if (!Equals(TargetItem.ArchiviertDatum?.DateTime, SourceItem.ArchiviertDatum))
            TargetItem.ArchiviertDatum = SourceItem.ArchiviertDatum;

         if (!Equals(TargetItem.Geloescht, SourceItem.Geloescht))
            TargetItem.Geloescht = SourceItem.Geloescht;

         if (!Equals(TargetItem.GeloeschtUser, SourceItem.GeloeschtUser))
            TargetItem.GeloeschtUser = SourceItem.GeloeschtUser;

         if (!Equals(TargetItem.GeloeschtDatum?.DateTime, SourceItem.GeloeschtDatum))
            TargetItem.GeloeschtDatum = SourceItem.GeloeschtDatum;

         if (!Equals(TargetItem.GeaendertUser, SourceItem.GeaendertUser))
            TargetItem.GeaendertUser = SourceItem.GeaendertUser;

         if (!Equals(TargetItem.GeaendertDatum?.DateTime, SourceItem.GeaendertDatum))
            TargetItem.GeaendertDatum = SourceItem.GeaendertDatum;

      }
   }
}
