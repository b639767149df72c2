/*
 * Internal contract giving an optional filter field id and a read-only target flag.
 */
namespace Priletra.life.Import;
interface ISupportsMerkmalImport
{
   int? FilterFeldID { get; set; }
   bool TargetIsMerkmal { get; }
}
