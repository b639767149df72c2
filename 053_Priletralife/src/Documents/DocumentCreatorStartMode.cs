namespace Priletra.life.Documents;

/// <summary>
/// Definiert, in welchem Modus eine Vorlage gestartet werden soll.
/// </summary>
public enum DocumentCreatorStartMode
{
	/// <summary>
	/// Keinerlei Start, zeigt den SGA im normalem Modus.
	/// </summary>
	None,
	/// <summary>
	/// Es wird ein Standard-Word-Dokument erzeugt.
	/// </summary>
	DirectCreateWordDocument,
	/// <summary>
	/// Es wird ein Standard-Excel-Tabelle erzeugt.
	/// </summary>
	DirectCreateExcelDocument,
	/// <summary>
	/// Es wird eine Vorlage als Praktikumsnachweis erzeugt.
	/// </summary>
	PracticalActivityDocument
}
