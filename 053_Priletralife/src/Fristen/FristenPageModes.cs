/*
 * Four page modes, numbered implicitly from 0 (Overall) to 3 (Project).
 */
namespace Priletra.life.Fristen;

public enum FristenPageModes
{
   Overall,
   User,
   Tn,
   Project
}
