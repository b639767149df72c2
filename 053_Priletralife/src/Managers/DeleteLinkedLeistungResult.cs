/*
 * Plain result holder with two independent flags for whether a deletion was allowed and whether it
 * succeeded.
 */
namespace Priletra.life.Managers
{
    public class DeleteLinkedLeistungResult
    {
        public bool SuccessfulDeleted { get; set; }
        public bool CanDelete { get; set; }
    }
}
