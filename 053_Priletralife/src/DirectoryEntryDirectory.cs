using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using System.Collections.Generic;
using System.Windows;

namespace Priletra.life
{
    /// <summary>
    /// Verzeichnis-Eintrag der Dokumentenbibliothek.
    /// </summary>
    public class DirectoryEntryDirectory : DirectoryEntry
    {
        #region public Collectors
        /// <summary>
        /// Legt fest, ob eine Datei gebunden ist.
        /// </summary>
        public override bool IsFile { get; set; } = false;

        /// <summary>
        /// Legt fest, ob ein Verzeichnis gebunden ist.
        /// </summary>
        public override bool IsDirectory { get; set; } = true;

        /// <summary>
        /// Datenbankverweis.
        /// </summary>
        [System.Obsolete("Nur wegen WPF-Binding-Errors")]
        public Dokumente File { get; set; }

        /// <summary>
        /// Tags für anfallende Dateiverarbeitung/Anzeige.
        /// </summary>
        [System.Obsolete("Nur wegen WPF-Binding-Errors")]
        public IEnumerable<string> Tags { get; private set; }

        /// <summary>
        /// Letzte Infos über untergeordnete Datensätze.
        /// </summary>
        [System.Obsolete("Nur wegen WPF-Binding-Errors")]
        public DokumenteMeta LastMeta { get; set; }

        /// <summary>
        /// TreeNode des gebundenen Verzeichnisses.
        /// </summary>
        public TreeNode TreeNode => _TreeNode;

        /// <summary>The folders directly below this one.</summary>
        public List<DirectoryEntryDirectory> ChildDirectorys => _TreeNode.GetChildDirectorys();
        #endregion

        #region Feldereinheit
        private readonly TreeNode _TreeNode;

        private string _Bezeichnung;

        private readonly DokumentenBibliothek _Bibliothek;

        private readonly TreeNode _ParentTreeNode;
        #endregion

        #region NoSet-Feldereinheit
        private static DataTemplate folderIconTemplate;
        #endregion

        #region Konstruktion
        /// <summary>
        /// Dateiordner-Konstruktor mit abweichendem Anzeigenamen.
        /// </summary>
        /// <param name="Bibliothek"></param>
        /// <param name="parentnode"></param>
        /// <param name="node"></param>
        /// <param name="name"></param>
        public DirectoryEntryDirectory(DokumentenBibliothek Bibliothek, TreeNode parentnode, TreeNode node, string name)
        {
            _ParentTreeNode = parentnode;
            _TreeNode = node;
            _Bezeichnung = name;
            _Bibliothek = Bibliothek;
        }

        /// <summary>
        /// Allgemeiner Dateiordner-Konstruktor.
        /// </summary>
        public DirectoryEntryDirectory(DokumentenBibliothek Bibliothek, TreeNode parentnode, TreeNode node)
        {
            _ParentTreeNode = parentnode;
            _TreeNode = node;
            _Bibliothek = Bibliothek;
            // Without a name given, the display name is copied once from node.Title. Later changes
            // to the title do not show up here.
            _Bezeichnung = node.Title;
        }
        #endregion

        #region public Overrides
        /// <summary>
        ///     Ist der DirectoryEntry schreibgeschützt?
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                // A bound TreeNode alone decides read-only, so the flag set through the setter
                // only counts when TreeNode is null.
                return TreeNode == null ? base.IsReadOnly : TreeNode.IsReadOnly;
            }

            set
            {
                // The base setter already raises IsReadOnly, so subscribers are notified twice.
                base.IsReadOnly = value;
                PropChanged("IsReadOnly");
            }
        }

        /// <summary>
        /// ReadOnly-Namenswrapper.
        /// </summary>
        protected override string getBezeichnung
        {
            get
            {
                return _Bezeichnung;
            }
        }

        /// <summary>
        /// Setzt den Anzeigenamen ohne Bibliothekszugriff.
        /// </summary>
        /// <param name="NewName"></param>
        public void setBezeichnung(string NewName)
        {
            // This only changes the cached display name. No rename happens in the library and no
            // PropertyChanged is raised. The Bezeichnung setter, by contrast, goes through
            // Bibliothek.Rename.
            _Bezeichnung = NewName;
        }

        /// <summary>
        /// Wrapper-Implementierung zum Auslesen des internen Knotennamens.
        /// </summary>
        public override string internBezeichnung { get { return TreeNode.internTitle; } }

        /// <summary>
        /// Verzeichnisgröße (NULL).
        /// </summary>
        public override long? Size
        {
            get
            {
                return null;
            }
        }

        public override string TypBezeichnung
        {
            get
            {
                return "Dateiordner";
            }
        }

        /// <summary>
        /// Prüft, ob in einem Verzeichnis ein Dateiname bereits existiert.
        /// </summary>
        /// <param name="filename"></param>
        public bool HasFile(string filename)
        {
            return Bibliothek.HasFile(TreeNode, filename);
        }

        public bool HasFiles()
        {
            return Bibliothek.HasFiles(TreeNode);
        }

        /// <summary>
        /// Verzeichnis-TypeIcon-Wrapper.
        /// </summary>
        public override DataTemplate TypIcon
        {
            get
            {
                // The template is looked up once and then shared by all folder entries as a static
                // field. If the lookup returns null, the lookup is repeated on every access.
                return folderIconTemplate ?? (folderIconTemplate = (DataTemplate)App.FindDataTemplate("folder-filled-small"));
            }
        }

        public override DokumentenBibliothek Bibliothek
        {
            get
            {
                return _Bibliothek;
            }
        }

        public override TreeNode ParentTreeNode
        {
            get
            {
                return _ParentTreeNode;
            }
        }
        #endregion

        #region Wrapperzeugnisse

        /// <summary>
        /// Legt in diesem Verzeichnis eine Datei aus einem Stream an, sofern es nicht schreibgeschützt ist.
        /// </summary>
        /// <param name="Stream"></param>
        /// <param name="Filename"></param>
        /// <param name="ExtensionID"></param>
        public DirectoryEntryFile CreateFile(System.IO.Stream Stream, string Filename, int? ExtensionID = null)
        {
            // On a read-only folder this returns null instead of throwing, so callers have to
            // check for null. The same holds for the other Create methods.
            if (IsReadOnly == true)
                return null;

            return Bibliothek.CreateFile(Stream, TreeNode, Filename, null, ExtensionID);
        }

        /// <summary>
        /// Legt in diesem Verzeichnis eine Datei aus einem Byte-Array an, sofern es nicht schreibgeschützt ist.
        /// </summary>
        /// <param name="ByteArray"></param>
        /// <param name="Filename"></param>
        /// <param name="ExtensionID"></param>
        public DirectoryEntryFile CreateFile(byte[] ByteArray, string Filename, int? ExtensionID = null)
        {
            if (IsReadOnly == true)
                return null;

            return Bibliothek.CreateFile(ByteArray, TreeNode, Filename, null, ExtensionID);
        }

        /// <summary>
        /// Legt in diesem Verzeichnis ein Unterverzeichnis an, sofern es nicht schreibgeschützt ist.
        /// </summary>
        /// <param name="name"></param>
        public TreeNode CreateDirectory(string name, long? LinkID = null)
        {
            if (IsReadOnly == true)
                return null;

            return Bibliothek.CreateDirectory(TreeNode, name, LinkID);
        }

        /// <summary>
        /// Erfragt die Liste der Dateien in diesem Verzeichnis.
        /// </summary>
        public List<DirectoryEntry> GetFileList()
        {
            // When there is no Bibliothek, an empty list is returned instead of throwing. The
            // other wrappers here do not have this guard.
            return Bibliothek?.GetFileList(TreeNode) ?? new List<DirectoryEntry>();
        }

        /// <summary>
        /// Erfragt die Dateien in dieser Ordnerebene asynchron.
        /// </summary>
        public void GetFilesAsync(DokumentenBibliothek.delHandleFile FileCallback, DokumentenBibliothek.delHandleFileEnd EndCallback, bool ExcludeDirectoryNavigators = false, object Parameter = null)
        {
            Bibliothek.GetFilesAsync(TreeNode, FileCallback, EndCallback, ExcludeDirectoryNavigators, Parameter);
        }

        #endregion

        /// <summary>
        /// Liefert oder erzeugt einen Unterverzeichnisknoten.
        /// </summary>
        /// <param name="DirectoryName"></param>
        public TreeNode GetOrCreateChildDirectory(string DirectoryName)
        {
            // Unlike CreateDirectory, this does not check IsReadOnly.
            return TreeNode.GetOrCreateChildDirectory(DirectoryName);
        }

        /// <summary>
        /// Wrapper zum Auslesen der Datenbankverlinkungsinformation.
        /// </summary>
        protected override long? GetLinkId
        {
            get
            {
                // LinkId is read from and written to the bound TreeNode, so a folder created
                // without a node throws here.
                return TreeNode.LinkID;
            }
        }

        /// <summary>
        /// Wrapper zum Beschreiben der Datenbankverlinkungsinformation.
        /// </summary>
        protected override void SetLinkId(long? id)
        {
            TreeNode.LinkID = id;
        }

        /// <summary>
        /// Wrapper zum Auslesen des DocumentLinkType.
        /// </summary>
        protected override DocumentLinkType GetLinkType
        {
            get
            {
                // Folders always report None. Writing a link type throws, so callers must test
                // IsDirectory before setting LinkType.
                return DocumentLinkType.None;
            }
        }

        /// <summary>
        /// Wrapper zum Schreiben des DocumentLinkType (bei Verzeichnissen nicht unterstützt).
        /// </summary>
        protected override void SetLinkType(DocumentLinkType type)
        {
            // Setting LinkType on a folder entry always ends up here.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Wrapper-Property für IsMultiReferenceDocVisible.
        /// </summary>
        public override bool IsMultiReferenceDocVisible
        {
            get
            {
                return false;
            }
        }
    }
}
