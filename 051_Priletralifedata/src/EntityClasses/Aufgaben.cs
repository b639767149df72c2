/*
 * Defines a task entry that adds only the user's free-text Beschreibung to what it inherits from
 * EntryBase, serialized under the data contract with object references preserved.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class Aufgaben : EntryBase
    {
        public Aufgaben ()
        {
        }

        #region Felder ===========================================
        /// <summary>
        /// Texteingabe vom User
        /// </summary>
        [DataMember]
        public string Beschreibung { get; set; }
        #endregion Felder ========================================
    }
}
