/*
 * Contract for an entry that repeats IBerufsdaten's HasChanges, SupportsTechDaten, Zeitraum,
 * TechDaten and RestoreOriginalValues members and adds a completion date, an IstAktuell flag, a
 * status and links to a Schulabschluss and an Institut.
 */
using System;
using Priletra.life.Content.Personen.SchuleBeruf.ViewModels;
using Raldero.Types.Enums;
using Raldero.Types.Interfaces;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Personen.SchuleBeruf.Models;

public interface ISchuldaten
{
  public bool HasChanges { get; set; }
  public bool SupportsTechDaten { get; }
  string Bezeichnung { get; set; }
  int ID { get; set; }
  public int SchuldatenTeilnehmerID { get; set; }
  DateTime? Abschlussdatum { get; set; }
  bool IstAktuell { get; set; }
  string Bemerkungen { get; set; }
  AusbildungenStatus Status { get; set; }
  /// <summary>
  /// SchulabschlussID and InstitutID are nullable, so an entry may have no linked record;
  /// SchulabschlussBezeichnung and Institut have setters of their own beside the IDs.
  /// </summary>
  public int? SchulabschlussID { get; set; }
  string SchulabschlussBezeichnung { get; set; }
  public int? InstitutID { get; set; }
  public KontaktViewModel Institut { get; set; }
  Priletra.life.data.ValueTypeClasses.ZeitraumType Zeitraum { get; set; }

	TechDatenType TechDaten { get; set; }

	void RestoreOriginalValues();
}
