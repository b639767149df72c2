/*
 * Exception for a page that is not compatible; neither constructor sets PageId or PageTitle, so
 * the thrower assigns them afterwards.
 */
using System;

namespace Priletra.life.Configurator {
    [Serializable]
    public class PageNotCompatibleException : Exception {
        public string PageId { get; set; }
        public string PageTitle { get; set; }

        public PageNotCompatibleException(string Message) : base(Message) { }
        public PageNotCompatibleException(string Message, Exception InnerExeption)
            : base(Message, InnerExeption)
        {
        }
    }
}
