/*
 * Fills the shared registry with the member ribbon commands, then arranges them into a category of
 * three groups. The category is presented only when the current person type equals the member
 * filter mode. BuildRibbonItems has to run first, because CreateDefaultRibbonCategory only reads
 * the registry: a missing person pane turns into null, and missing commands silently drop out of
 * their groups. Within BuildRibbonItems the single commands are added before the split command,
 * because its drop-down is filled by looking them up.
 */
using DevExpress.Data.Filtering;
using Priletra.life.Ribbon.Customization;
using Priletra.life.Types.Enums;
using Raldero.Components.Ribbon.Customization;
using Raldero.Types.Enums;

namespace Priletra.life.Managers
{
    public class RibbonCategoryMglManager : RibbonCategoryManagerBase
    {
        public RibbonCategoryMglManager( RibbonConfigurationManager MainManager ) : base( MainManager )
        {
        }

        public override RibbonCategory CreateDefaultRibbonCategory()
        {
            // The person pane group gets whatever is registered under ActualPersonPane, or null if
            // nothing is registered under it yet.
            RibbonActualPersonGroup ActualMglGroup = new RibbonActualPersonGroup( true, GetCommand( RibbonCommandIdentifier.ActualPersonPane ) );

            // GetCommands keeps this order, so the group shows the data split command, then
            // further information, then the medical data split. The medical data split is not
            // added in this class and appears only if the shared registry already holds it.
            RibbonGroup GeneralGroup = new RibbonGroup( "Allgemein", true,
                GetCommands(
                    RibbonCommandIdentifier.AllgemeineStammdatenSplit,
                    RibbonCommandIdentifier.WeitereInformationen,
                    RibbonCommandIdentifier.MedizinischeDatenSplit
                )
            );

            RibbonGroup TrainingGroup = new RibbonGroup( "Schule & Beruf", true,
                GetCommands(
                    RibbonCommandIdentifier.SchuleBeruf,
                    RibbonCommandIdentifier.Zeugnisse
                )
            );

            // The groups appear in array order: current person, general, then school and work.
            RibbonCategory Category = new RibbonCategory( "MITGLIED", true, new RibbonGroup[] { ActualMglGroup, GeneralGroup, TrainingGroup } );

            // This DevExpress criterion is equivalent to [ActualPersonType] = the integer value of
            // the member filter mode. The enum is cast to int, so the operand is a plain number.
            Category.SetPresentationCondition(
                new BinaryOperator(
                    new OperandProperty( "ActualPersonType" ),
                    new OperandValue( ( int ) Raldero.Types.Enums.PersonenFilterMode.Mitglieder ),
                    BinaryOperatorType.Equal
                )
            );

            return Category;
        }

        public override void BuildRibbonItems()
        {
            // Each block checks first, so an item already in the shared registry, for example one
            // placed there by another category manager, is kept and no duplicate object is built.
            // AddCommand would also ignore the duplicate key.
            if( GetCommand( RibbonCommandIdentifier.ActualPersonPane ) == null )
            {
                AddCommand( RibbonCommandIdentifier.ActualPersonPane, new ActualPersonPaneItem( "Aktuelle Person", "Zeigt die aktuell gewählte Person mit Profilbild, Namen und zugeordnetem Auftrag an." ) );
            }

            if( GetCommand( RibbonCommandIdentifier.AllgemeinePersonStammdaten ) == null )
            {
                AddCommand(
                    RibbonCommandIdentifier.AllgemeinePersonStammdaten,
                    new RibbonCommand(
                        "Allgemeine Stammdaten", "form-list-user", "Stammdaten zur Person", "Enthält allgemeine Angaben zur Person, wie z.B. Name, Anschriften und weitere Merkmale.",
                        MainCommands.StammdatenCommand
                    )
                );
            }

            // In this class the three document commands and the person data command are not put
            // into any group directly. They are used only as entries of the split command's
            // drop-down below.
            if( GetCommand( RibbonCommandIdentifier.TnOnlineDokumente ) == null )
            {
                AddCommand(
                    RibbonCommandIdentifier.TnOnlineDokumente,
                    new RibbonCommand(
                        "Dokumente", "library-db", "Online-Dokumente", "Enthält Dokumente, die zur Person in der Online-Dokumentenverwaltung abgelegt wurden.",
                        MainCommands.BibliothekCommand,
                        InterneBibliotheksarten.Assoziiert_Dokumente
                    )
                );
            }

            if( GetCommand( RibbonCommandIdentifier.TnLokaleDokumente ) == null )
            {
                AddCommand(
                    RibbonCommandIdentifier.TnLokaleDokumente,
                    new RibbonCommand(
                        "Lokale Dokumente", "library-local", "Lokale Dokumente", "Enthält Dokumente, die zur Person in der lokalen Dokumentenverwaltung abgelegt wurden.",
                        MainCommands.LocalBibliothekCommand,
                        true
                    )
                );
            }

            if( GetCommand( RibbonCommandIdentifier.TnFormulare ) == null )
            {
                AddCommand(
                    RibbonCommandIdentifier.TnFormulare,
                    new RibbonCommand(
                        "Formulare", "form-design-filled", "Formulare", "Enthält die zur Person erstellten Formulare.",
                        MainCommands.FormulareCommand
                    )
                );
            }

            // The drop-down entries are looked up when this block runs, so the four commands
            // registered above are found. Stammdatenübersicht is not added here and is null in the
            // array unless the registry already holds it. If the split command was registered
            // earlier, this block is skipped and the earlier drop-down list stays.
            if( GetCommand( RibbonCommandIdentifier.AllgemeineStammdatenSplit ) == null )
            {
                AddCommand(
                    RibbonCommandIdentifier.AllgemeineStammdatenSplit,
                    new RibbonSplitCommand(
                        "Allgemeine Stammdaten", "form-list-user", "Stammdaten zur Person", "Der obere Teil des Menüpunkts enthält allgemeine Stammdaten der Person. Der untere öffnet eine Auswahl an Optionen zu den Dokumenten des Teilnehmers.",
                        MainCommands.StammdatenCommand,
                        new RibbonItemBase[]
                        {
                            GetCommand( RibbonCommandIdentifier.AllgemeinePersonStammdaten ),
                            GetCommand( RibbonCommandIdentifier.Stammdatenübersicht ),
                            GetCommand( RibbonCommandIdentifier.TnOnlineDokumente ),
                            GetCommand( RibbonCommandIdentifier.TnLokaleDokumente ),
                            GetCommand( RibbonCommandIdentifier.TnFormulare )
                        }
                    )
                );
            }

            if( GetCommand( RibbonCommandIdentifier.WeitereInformationen ) == null )
            {
                AddCommand(
                    RibbonCommandIdentifier.WeitereInformationen,
                    new RibbonCommand(
                        "Weitere Informationen", "form-items-user1", "Weitere Infos zur Person", "Enthält erweiterte Angaben zur Person wie z.B. Hintergründe, Krankenkasse, Unterbringung und teilnahmeabhängige Zusatzangaben.",
                        MainCommands.WeitereInfosCommand
                    )
                );
            }

            if( GetCommand( RibbonCommandIdentifier.SchuleBeruf ) == null )
            {
                AddCommand(
                    RibbonCommandIdentifier.SchuleBeruf,
                    new RibbonCommand(
                        "Schule und Beruf", "education-tools", "Schule und Beruf", "Enthält Angaben zur schulischen Vorbildung und dem schulischen / beruflichen Werdegang (auch den aktuellen Schulbesuch bzw. die aktuelle Ausbildung).", "Wird je nach Maßnahmeart vielfältig verwendet.",
                        MainCommands.AusbildungCommand
                    )
                );
            }

            // SchuleBeruf and Zeugnisse are the two entries of the school and work group. Both
            // must be registered before CreateDefaultRibbonCategory runs, or that group comes out
            // shorter.
            if( GetCommand( RibbonCommandIdentifier.Zeugnisse ) == null )
            {
                AddCommand(
                    RibbonCommandIdentifier.Zeugnisse,
                    new RibbonCommand(
                        "Zeugnisse", "diploma", "Zeugnisse", "Erfassen Sie hier die relevanten (Schul)Zeugnisse und vergleichen Sie die Entwicklung und den Fortschritt.",
                        MainCommands.ZeugnisseCommand
                    )
                );
            }
        }
    }
}
