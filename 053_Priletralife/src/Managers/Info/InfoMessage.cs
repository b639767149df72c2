/*
 * Empty message broadcast after each poll to signal refreshed counts.
 */
namespace Priletra.life.Managers.Info;

public class InfoMessage : MessageBase;
