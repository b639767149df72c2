/*
 * Groups EMAW events under one participant in a list view. Its caption and message summary come
 * from its own Data or, when that is null, from the first EmawEreignis child, and a status code is
 * derived from Neu and Group.
 */
using System.Linq;
using Raldero.Components.List;
using Raldero.Components.List.Groups;
using Priletra.life.data;

namespace Priletra.life
{
    public class EmawTnGroup : EmawGroup
    {
        public bool Neu { get; set; } = true;


        public override string Bezeichnung
        {
            get
            {
                if (Data == null)
                {
                    LoadEmawEreignis? data = SubItems.OfType<EmawEreignis>().First().Data;
                    return "EMAW-Verlauf";
                }
                return Data.KundeName + ", " + Data.KundeVorname;
            }
        }



        /// <summary>
        /// Sums GetMessageCount over all EmawEreignis children, e.g. counts 2, 0 and 5 give "- 7
        /// Nachrichten". Without Data, at least one such child must exist or First() throws.
        /// </summary>
        public override string GroupChildCount
        {
            get
            {
                int msg = 0;
                foreach (var item in SubItems.OfType<EmawEreignis>())
                    msg += item.GetMessageCount();

                if (Data == null)
                {
                    LoadEmawEreignis data = SubItems.OfType<EmawEreignis>().First().Data;
                    return data.KundeName + ", " + data.KundeVorname + " (" + data.KundeBANr + ") - " + msg + " Nachrichten";
                }
                return Data.KundeBANr + " - " + msg + " Nachrichten";
            }
        }

        /// <summary>
        /// True only when no child has DeniedProcess false, so a group without any EmawEreignis
        /// children also reports true.
        /// </summary>
        public bool DeniedProcess
        {
            get
            {
                bool value = true;
                foreach (EmawEreignis item in SubItems.OfType<EmawEreignis>())
                {
                    if (item.DeniedProcess == false)
                    {
                        value = false;
                    }
                }

                return value;
            }
        }

        /// <summary>
        /// New groups give -3 when nested in a Group and -1 otherwise; other groups give -4 with
        /// Data and -5 without.
        /// </summary>
        public override int Status
        {
            get
            {
                if (Neu == true)
                {
                    if (Group != null)
                    {
                        return -3;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    if (Data == null)
                    {
                        return -5;
                    }
                    else
                    {
                        return -4;
                    }
                }
            }
        }
    }
}
