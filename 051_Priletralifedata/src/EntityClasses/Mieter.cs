/*
 * Defines a tenant entity that adds no members beyond PersonenBase; IsReference keeps shared
 * instances serialized once, preserving their identity.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{

    /// <summary>
    /// Mieter eines Objekts
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    public class Mieter : PersonenBase
    {
        public Mieter()
        {
        }

    }
}
