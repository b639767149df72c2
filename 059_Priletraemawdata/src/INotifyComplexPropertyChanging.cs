/*
 * Lets an object announce, through an event, that a complex property is changing.
 */
namespace Priletra.emaw.data
{
    using System;

    public interface INotifyComplexPropertyChanging {
   
        event EventHandler ComplexPropertyChanging;
    }
}
