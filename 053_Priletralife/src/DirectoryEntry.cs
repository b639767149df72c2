using Priletra.life.data.EntityClasses;
using static Raldero.Components.Shell.VirtualFileDataObject;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows;

namespace Priletra.life
{
    /// <summary>
    /// A library entry that is shown in grids and trees and handed to drag and drop as an
    /// IFileDescriptor. Rename, delete, move and copy are all passed on to Bibliothek.
    /// </summary>
    public abstract class DirectoryEntry : INotifyPropertyChanged, IFileDescriptor
    {
        private bool _IsReadOnly;

        /// <summary>
        /// Dokumentenbibliothek, zu der dieser Eintrag gehört.
        /// </summary>
        public abstract DokumentenBibliothek Bibliothek { get; }

        /// <summary>
        /// Parent-TreeNode.
        /// </summary>
        public abstract TreeNode ParentTreeNode { get; }

        /// <summary>
        /// Legt fest, ob der Eintrag mit einer Datei verknüpft ist.
        /// </summary>
        public abstract bool IsFile { get; set; }

        /// <summary>
        /// Legt fest, ob der Eintrag mit einem TreeNode verknüpft ist.
        /// </summary>
        public abstract bool IsDirectory { get; set; }

        /// <summary>
        /// Mehrfachnutzung dieses Dokuments für mehrere Eintragsobjekte zeigen?
        /// </summary>
        public abstract bool IsMultiReferenceDocVisible { get; }

        /// <summary>
        ///     DataTemplate zum Anzeigen von Icons in den DevExpress-Tabellen
        /// </summary>
        public abstract DataTemplate TypIcon { get; }

        /// <summary>
        ///     Allgemeine Typbezeichnung für  DevExpress-Tabellenanzeigen
        /// </summary>
        public abstract string TypBezeichnung { get; }

        /// <summary>
        /// Dateisize bzw. NULL bei Dateiordnern
        /// </summary>
        public abstract long? Size { get; }

        /// <summary>
        /// Beschreibtext für eine Datei bzw. einen TreeView-Knoten (NICHT gleichbedeutend mit Filename)
        /// </summary>
        public virtual string Beschreibung { get; set; }

        /// <summary>
        /// Implementierung zum Auslesen des Anzeigenamens.
        /// Wird vom öffentlichen Bezeichnung-Property genutzt.
        /// </summary>
        protected abstract string getBezeichnung { get; }

        /// <summary>
        /// Implementierung zum Auslesen des LinkIDs.
        /// Wird vom öffentlichen LinkId-Property genutzt.
        /// </summary>
        protected abstract long? GetLinkId { get; }

        /// <summary>
        /// Implementierung zum Verändern eines LinkIDs.
        /// Wird vom öffentlichen LinkId-Property genutzt.
        /// </summary>
        protected abstract void SetLinkId(long? id);

        /// <summary>
        /// Implementierung zum Auslesen des Verlinkungstyps der Datei.
        /// </summary>
        protected abstract DocumentLinkType GetLinkType { get; }

        /// <summary>
        /// Implementierung zum Verändern des Verlinkungstyps der Datei.
        /// </summary>
        protected abstract void SetLinkType(DocumentLinkType type);

        /// <summary>
        /// Interner Name des Eintrags.
        /// </summary>
        public abstract string internBezeichnung { get; }

        /// <summary>
        /// Legt fest, ob es sich um ein eigenes Verzeichnis-Element handelt, was Zugriff auf
        /// das aufrufende darstellt.
        /// </summary>
        public bool IsParentNavigationPath
        {
            get
            {
                // The parent-navigation entry is recognised only by its display name "[ .. ]" and
                // only on directory entries. A real folder named that way would be treated the
                // same.
                return IsDirectory ? Bezeichnung == "[ .. ]" : false;
            }
        }

        /// <summary>
        ///     Ist der DirectoryEntry schreibgeschützt?
        /// </summary>
        public virtual bool IsReadOnly
        {
            get
            {
                // The own flag wins. Otherwise the entry inherits read-only from its parent node,
                // and an entry without a parent counts as writable. Setting false cannot lift a
                // read-only state that comes from the parent.
                return _IsReadOnly == true
                    ? true
                    : ParentTreeNode == null
                        ? false
                        : ParentTreeNode.IsReadOnly;
            }

            set
            {
                _IsReadOnly = value;
                PropChanged("IsReadOnly");
            }
        }

        /// <summary>
        ///     Wird benutzt, um Datei-Platzhalter in den TreeViews darzustellen.
        /// </summary>
        public virtual bool IsBusy { get; set; }

        public virtual DateTime? Created { get; private set; }

        public virtual DateTime? Changed { get; private set; }

        public virtual DateTime? Checked { get; private set; }

        public virtual BibliothekFileStatus? Status { get; private set; }

        public virtual string CreatedUser { get; private set; }

        public virtual string ChangedUser { get; private set; }

        public virtual string CheckedUser { get; private set; }

        /// <summary>
        ///     Führt im virtuellen Bibliotheksdateisystem ein Löschen der aktuellen Datei oder des Dateiordners durch.
        /// </summary>
        public bool Delete()
        {
            // The result is whatever Bibliothek.Delete returns. This class does no check of its
            // own, not even IsReadOnly.
            return Bibliothek.Delete(this);
        }

        protected void CheckWorkspace()
        {
            DokumentenBibliothek.CheckWorkspace();
        }

        /// <summary>
        /// Wrapper-Propertybackend für datenbankunabhängige TreeNode-Generierung (für Anzeige in TreeViews).
        /// </summary>
        public string Bezeichnung
        {
            get
            {
                return getBezeichnung;
            }

            set
            {
                if (value is null)
                    value = string.Empty;
                // Setting the same name again only raises PropertyChanged and never calls
                // Bibliothek.Rename. Concat turns a null current name into an empty string so the
                // comparison cannot throw.
                if (string.Concat(Bezeichnung, string.Empty) != value)
                    if (!value.Contains(((char)31).ToString()))
                    {
                        // The extension is taken after AsFilenameName has run, so trimming is
                        // measured on the cleaned name and not on the raw input.
                        string tcstring = value.AsFilenameName(),
                               tcext = Path.GetExtension(tcstring)?.Trim();

                        // The base name is trimmed so that base plus extension is at most 255
                        // characters. Example: with extension ".docx" (5), at most 250 characters
                        // of the base are kept.
                        Bibliothek.Rename(this, Path.GetFileNameWithoutExtension(tcstring).TrimString(255 - tcext.Length, trimSide: 0, padding: ' ') + tcext);
                    }
                    else
                    {
                        // Namenssplit am FileTerminator-Zeichen
                        int tnoffset = value.IndexOf((char)31);
                        string cleanname = value.Substring(0, tnoffset).AsFilenameName(),
                               ext = Path.GetExtension(cleanname)?.Trim();

                        // Only the part before char 31 is cleaned and trimmed; the tail from char
                        // 31 on is appended unchanged. The trim length is shortened by the tail's
                        // length so the full name stays within 255 characters. Example: ext ".pdf"
                        // (4) and a tail of 10 characters leave 255 - 4 - 10 = 241 characters for
                        // the base name.
                        Bibliothek.Rename(this, Path.GetFileNameWithoutExtension(cleanname).TrimString(255 - ext.Length + tnoffset - value.Length, trimSide: 0, padding: ' ') + ext + value.Substring(tnoffset));
                    }

                PropChanged("Bezeichnung");
            }
        }

        /// <summary>
        /// Wrapper-Property für Datenbank-Link-Information.
        /// </summary>
        public long? LinkId
        {
            get
            {
                return GetLinkId;
            }

            set
            {
                SetLinkId(value);
            }
        }

        /// <summary>
        /// Wrapper-Property für Datenbank-Link-Typ.
        /// </summary>
        public DocumentLinkType LinkType
        {
            get
            {
                return GetLinkType;
            }

            set
            {
                SetLinkType(value);
            }
        }

        /// <summary>
        ///     Verschiebt das virtuelle Element in der Verzeichnisbibliothekstruktur.
        /// </summary>
        /// <param name="DestinyTreeNode">Zielknoten</param>
        /// <param name="NewFilename">Zieldateiname (sofern die Quelle eine gültige Datei ist)</param>
        public bool Move(TreeNode DestinyTreeNode, string NewFilename = null)
        {
            return Bibliothek.Move(this, DestinyTreeNode, NewFilename);
        }

        /// <summary>
        ///     Kopiert das virtuelle Element in der Verzeichnisbibliothekstruktur und gibt das neue DirectoryEntry-Objekt des kopierten Datensatzes zurück.
        /// </summary>
        /// <param name="DestinyTreeNode">Zielknoten</param>
        /// <param name="NewFilename">Zieldateiname (sofern die Quelle eine gültige Datei ist)</param>
        public DirectoryEntry Copy(TreeNode DestinyTreeNode, int? crc = default, string NewFilename = null, long? NewLinkId = null)
        {
            return Bibliothek.Copy(this, DestinyTreeNode, crc, NewFilename, NewLinkId);
        }

        /// <summary>
        ///     Wrapper-Implementation des IFileDescriptors für den Drag-Drop-Provider.
        /// </summary>
        string IFileDescriptor.Name => CreateRelativeDragDropPath();

        /// <summary>
        ///     Knotenpunkt, von dem aus der Relativpfad des DirectoryEntry (in Kontext
        ///     von DragDropStart-TreeNode) errechnet wird.
        /// </summary>
        public TreeNode DragDropStart;

        public string DragDropName
        {
            get
            {
                return ((IFileDescriptor)this).Name;
            }
        }

        public string DisplayPath
        {
            get
            {
                return CreateRelativeDragDropPath();
            }
        }

        public long? Length
        {
            get
            {
                return Size;
            }
        }

        public uint? Attributes
        {
            get
            {
                // 0x10 is the directory attribute for drag-drop file descriptors. Files report
                // null, meaning no attributes.
                if (IsDirectory == true)
                    return 0x10;
                else
                    return null;
            }
        }

        /// <summary>
        /// The base class gives no timestamps to the drag-drop descriptor. The Created and Changed
        /// properties are not used here.
        /// </summary>
        public virtual DateTime? CreateTimeUtc
        {
            get
            {
                return null;
            }
        }

        public virtual DateTime? ChangeTimeUtc
        {
            get
            {
                return null;
            }
        }

        public virtual DateTime? LastAccessTimeUtc
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Erzeugt den Relativpfad der aktuellen Dateibibliotheksinstanz (Kontext DragDropStart), für das Object-Naming
        /// bei Drag/Drop-Operationen.
        /// </summary>
        private string CreateRelativeDragDropPath()
        {
            StringBuilder sb = new StringBuilder();
            TreeNode tillParent = ParentTreeNode;

            // The loop stops at DragDropStart, so the path is relative to that node. If
            // DragDropStart is null or not an ancestor, it runs up to the root and gives a full
            // path. Example: parents A/B with DragDropStart at A gives "B/name".
            while (tillParent != null && tillParent != DragDropStart)
            {
                // Each name is inserted at the front because the walk goes from the entry upward
                // to the root.
                sb.Insert(0, tillParent.Title + "/");
                tillParent = tillParent.Parent;
            }

            sb.Append(Bezeichnung);
            return sb.ToString();
        }

        /// <summary>
        ///     Datei-Bytestream-Serialisierung.
        /// </summary>
        public virtual Action<Stream> StreamContents
        {
            get
            {
                // The base class writes nothing to the stream, so entries that do not override
                // this are dropped as empty content.
                return new Action<Stream>(a =>
                {
                });
            }
        }

        /// <summary>
        /// Propertychanged-Eventhandler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Standard-PropertyChanged-Event-Invoke
        /// </summary>
        /// <param name="Propertyname"></param>
        public void PropChanged(string Propertyname)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Propertyname));
        }
    }
}
