/*
 * Holds the pieces that GetData collects for one participant: the person, the participation, and
 * the address, reference number and nationality lists.
 */
using Microsoft.EntityFrameworkCore;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;

using System.Collections.Generic;

namespace Priletra.life
{
    public partial class BerichtStammdatenModule
    {
        private class Tmpclass
        {
            public PersonenBase Person;
            public Teilnahmeverlauf Teilnehmerverläufe;
            public List<DataClassAdresse> Adressen;
            public List<DataClassRefnr> Refnr;
            public List<DataClassStaat> Staat;
        }
    }
}
