/*
 * Holds the state of a page that works with form templates: a fixed view model, plus a callback,
 * variables and a template record that can each be reassigned after construction.
 */
using DevExpress.Office.Utils;
using DevExpress.Utils;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using Priletra.ai.Desktop;
using Priletra.ai.Desktop.Model;
using Priletra.bamf.inge;
using Priletra.connect.core;
using Priletra.emaw.Core;
using Priletra.life.Arbeitgeberkontakte;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Documents;
using Priletra.life.Resources;
using System;
using System.Linq.Expressions;
using System.Net.Mail;
using System.Net.Mime;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace Priletra.life.Formulare
{
    public partial class FormularVorlagenPage : BasePage
    {
        /// <summary>
        /// String zur Erfassung von Arbeitgeberkontakten.
        /// </summary>
        private const string F20_ArbeitgeberkontakteConstraint = "arbeitgeberkontakt";

        /// <summary>
        /// Readonly, so it can be assigned only in a constructor or initializer and refers to the
        /// same view model for the page's whole lifetime.
        /// </summary>
        private readonly FormularVorlagenPageViewModel ViewModel;

        private FormularVorlagenPage.FormularCallback GetFormularCallback;
        private Variable[] Variablen;
        /// <summary>
        /// 65001 is the Windows code page identifier for UTF-8, as accepted by
        /// Encoding.GetEncoding.
        /// </summary>
        private const int CodePage_UTF8 = 65001;

        private Formularvorlagen Vorlage;

    }
}
