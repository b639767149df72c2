/*
 * Keeps bank contacts in two forms: live FinContact objects in Contacts and their XML strings in
 * SerializedContacts. SerializeContacts and DeserializeContacts each rebuild one list from the
 * other, so the right one must run before saving or after loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galvira.FinTS;

namespace Priletra.cash.fints
{
    public class ContactFolder : IFinContactFolder
    {
        /// <summary>
        /// Marked so that formatters honouring NonSerialized skip the live objects, leaving
        /// SerializedContacts as the persisted form.
        /// </summary>
        [NonSerialized]
        public List<FinContact> Contacts = new List<FinContact>();
        public List<string> SerializedContacts = new List<string>();

        public void SerializeContacts()
        {
            SerializedContacts.Clear();
            foreach (var Contact in this.Contacts)
            {
                var xSerContact = Contact.SaveXml();
                SerializedContacts.Add(xSerContact);
            }

        }

        public void DeserializeContacts()
        {
            Contacts.Clear();
            foreach (var xSerContact in this.SerializedContacts)
            {
                var xContact = new FinContact();
                xContact.LoadXml(xSerContact);
                Contacts.Add(xContact);
            }
        }

    #region IFinContactFolder Members

        public System.Collections.IEnumerator GetEnumerator()
        {
            return Contacts.GetEnumerator();
        }

        /// <summary>
        /// A string is stored as XML and becomes a contact only on the next DeserializeContacts;
        /// any other object must be a FinContact or the cast throws.
        /// </summary>
        public void Add(object aContact)
        {

            {
                if (aContact is string)
                {
                    this.SerializedContacts.Add(aContact as string);
                    return;
                }
            }
            this.Contacts.Add((FinContact)aContact);

        }

        public void Add(FinContact aContact)
        {
            this.Contacts.Add(aContact);
        }

        public void Update(FinContact aContact)
        {
            var xExisting = this.Contacts.FirstOrDefault(x => x.DefaultCustID == aContact.DefaultCustID);
        }

        /// <summary>
        /// Removes the first contact that == finds equal; if none matches, Remove receives null and
        /// changes nothing unless the list holds a null.
        /// </summary>
        public void Remove(FinContact aContact)
        {
            var xExisting = this.Contacts.FirstOrDefault(x => x == aContact);
            this.Contacts.Remove(xExisting);
        }
        #endregion
    }
}
