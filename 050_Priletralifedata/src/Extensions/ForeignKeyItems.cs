/*
 * Ties enumeration types to generic persistence helpers. Each list or item class passes a data
 * context, a lock kind and a record ID to its generic base, which does the actual work. The
 * NachweisarthtmlType group is marked obsolete with the error flag set, so any reference to those
 * three classes fails to compile. The enumeration itself maps fixed names to Nachweisart values.
 */
using NCalc;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.lib;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using Priletra.life;
using Raldero.Types.Enums;
using Raldero.Types.Domain;
using t=Raldero.Infrastructure.Resources.Texts;

namespace Priletra.life.data.Extensions
{
    public class VerlaufTypeList : PersistableEnumerationList<VerlaufType>
    {
        /// <summary>
        /// The list and the item both pass lock_VerlaufTypen, so they use the same lock kind for a
        /// given ID. The trailing null goes to the base list unchanged.
        /// </summary>
        public VerlaufTypeList(QlDataContext db, int ID) : base(db, Raldero.Types.Enums.LockArt.lock_VerlaufTypen, ID, null) { }
    }
    public class VerlaufTypeItem : PersistableEnumerationItem<VerlaufType>
    {
        public VerlaufTypeItem(QlDataContext db, int ID) : base(db, Raldero.Types.Enums.LockArt.lock_VerlaufTypen, ID) { }
    }

    #region NachweisarthtmlType
    [Obsolete("ersetzt durch RepDocTyp", true)]
    public class NachweisarthtmlType : PersistableEnumeration
    {
        public NachweisarthtmlType(string name, int value) : base(name, value) { }

        /// <summary>
        /// Each static instance reuses the matching Nachweisart constant as its value, so its
        /// number always agrees with that type.
        /// </summary>
        public static readonly NachweisarthtmlType TeilnahmebescheideInd = new NachweisarthtmlType("TeilnahmebescheideInd", Nachweisart.TeilnahmebescheideInd);
        public static readonly NachweisarthtmlType TeilnahmebestaetigungInd = new NachweisarthtmlType("TeilnahmebestaetigungInd", Nachweisart.TeilnahmebestaetigungInd);
        public static readonly NachweisarthtmlType Beschaeftigungsnachweis = new NachweisarthtmlType("Beschaeftigungsnachweis", Nachweisart.Beschaeftigungsnachweis);
        public static readonly NachweisarthtmlType Eingliederungsvereinbarung = new NachweisarthtmlType("Eingliederungsvereinbarung", Nachweisart.Eingliederungsvereinbarung);
        //statische Standardwerte 
        public static List<NachweisarthtmlType> GetAvailable()
        {
            // A new list is built on every call, so callers can change it freely.
            // TeilnahmebestaetigungInd is not added, which leaves three entries in this order.
            List<NachweisarthtmlType> NachweisartenList = new List<NachweisarthtmlType>();
            NachweisartenList.Add(NachweisarthtmlType.TeilnahmebescheideInd);
            NachweisartenList.Add(NachweisarthtmlType.Beschaeftigungsnachweis);
            NachweisartenList.Add(NachweisarthtmlType.Eingliederungsvereinbarung);
            return NachweisartenList;
        }
    }

    [Obsolete("ersetzt durch RepDocTypItem", true)] 
    public class NachweisarthtmlTypeList : PersistableEnumerationList<NachweisarthtmlType>
    {
        /// <summary>
        /// Uses lock_NachweistypenRef, the same lock kind as NachweisarthtmlTypeItem.
        /// </summary>
        public NachweisarthtmlTypeList(QlDataContext db, int ID) : base(db, Raldero.Types.Enums.LockArt.lock_NachweistypenRef, ID, null) { }
    }
    [Obsolete("ersetzt durch RepDocTypItem", true)]
    public class NachweisarthtmlTypeItem : PersistableEnumerationItem<NachweisarthtmlType>
    {
        public NachweisarthtmlTypeItem(QlDataContext db, int ID) : base(db, Raldero.Types.Enums.LockArt.lock_NachweistypenRef, ID) { }    }
    #endregion
}
