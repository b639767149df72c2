/*
 * Flags enum of calculation bases for a condition, one bit each from 0x1 to 0x40, with German
 * display names. No member is 0, so an empty combination has no name; a combined value looks like
 * ActiveParticipants | ParticipantCalculatedOnce = 0x2 + 0x4 = 0x6.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Raldero.Types.Attributes;

namespace Priletra.life.Content.Seltania.Verträge.Models;

[Flags]
public enum BedingungBerechnungsgrundlage
{
	[Display(Name = "Text")]
	Text = 0x1,
	[Display(Name = "Aktive Teilnehmer")]
	ActiveParticipants = 0x2,
	[Display(Name = "Jeder Tn wird nur einmal berechnet")]
	ParticipantCalculatedOnce = 0x4,
	[Display(Name = "Aktive Mitarbeiter")]
	ActiveEmployees = 0x8,
	[Display(Name = "Aktive Standorte")]
	ActivePlaces = 0x10,
	[Display(Name = "Gleichzeitige Benutzer")]
	SimultanUsers = 0x20,
	[Display(Name = "Ohne Einschränkungen aktiv")]
	WithoutDependenciesActive = 0x40,
}
