/*
 * Two data sources with implicit values: User is 0 and therefore the default, and Team is 1.
 */
namespace Priletra.life.Content.Orga.Aufgaben;

public enum DataSourceType
{
	User,
	Team
}
