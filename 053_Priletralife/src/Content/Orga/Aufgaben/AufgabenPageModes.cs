/*
 * Three page modes with implicit values 0, 1 and 2; Overall is 0 and so the default value.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Priletra.life.Content.Orga.Aufgaben;

public enum AufgabenPageModes
{
	Overall,
	Customer,
	Tn
}
