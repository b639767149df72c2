// Stand-in (ODataService): the EDM the OData stand-in serves, built from Priletra.life.data's entity classes.
using Microsoft.OData.Edm;
using Microsoft.OData.ModelBuilder;
using Priletra.life.data.EntityClasses;

namespace ODataService;

public static class EdmModel
{
    /// <summary>
    /// Only the entity sets the program calls (Teilnehmer, Mandanten, the text modules with their categories, the
    /// document library, the participant page's sets): their types, base types and the value types they hold, and the navigations between
    /// them. Type names are those of the classes, in the namespace the client's CSDL declares.
    /// </summary>
    public static IEdmModel Build()
    {
        Type[] served = [typeof(PersonenBase), typeof(Teilnehmer), typeof(FirmenBase), typeof(Mandanten),
            typeof(Textbausteine), typeof(FilterCategoriesBase), typeof(Textbausteinfilter), typeof(TextbausteinfilterReg),
            typeof(Dokumentkategorien), typeof(DokumentPfade), typeof(Dokumententypen), typeof(Dokumente), typeof(DokumenteMeta), typeof(DokumenteDaten),
            .. typeof(Participants.ParticipantSets).Assembly.GetTypes().Where(t => t.Namespace == typeof(Participants.ParticipantSets).Namespace && t.GetProperty("ID") is not null)];
        var odata = new ODataConventionModelBuilder { Namespace = "Raldero.connect.core.Clients" };
        odata.EntityType<PersonenBase>();
        odata.EntityType<FirmenBase>();
        odata.EntityType<FilterCategoriesBase>();
        odata.EntitySet<Teilnehmer>("Teilnehmer");
        odata.EntitySet<Mandanten>("Mandanten");
        odata.EntitySet<Textbausteine>("Textbausteine");
        odata.EntitySet<Textbausteinfilter>("Textbausteinfilter");
        odata.EntitySet<TextbausteinfilterReg>("TextbausteinfilterReg");
        odata.EntitySet<Dokumentkategorien>("Dokumentkategorien");
        odata.EntitySet<DokumentPfade>("DokumentPfade");
        odata.EntitySet<Dokumententypen>("Dokumententypen");
        odata.EntitySet<Dokumente>("Dokumente");
        odata.EntitySet<DokumenteMeta>("DokumenteMeta");
        odata.EntitySet<DokumenteDaten>("DokumenteDaten");
        odata.EntitySet<Participants.Einstellungen>("Einstellungens");
        odata.EntitySet<Participants.PersonenAbschnitte>("PersonenAbschnittsSet");
        odata.EntitySet<Participants.PersonenAbschnitteTeilnehmerverlauf>("PersonenAbschnitteTeilnehmerverlaufsets");
        odata.EntitySet<Participants.PersonenAbschnitteTeilnehmerverlauf>("PersonenAbschnittsTeilnehmerverlaufsets");
        odata.EntitySet<Participants.PersonenAbschnitteMitglied>("PersonenAbschnittsMitgliedsets");
        odata.EntitySet<Participants.PersonenStammsDebitorAnschriften>("PersonenStammsDebitorAnschriftens");
        odata.EntitySet<Participants.PersonenAbschnitteAnschriften>("PersonenAbschnitteAnschriftenSet");
        odata.EntitySet<Participants.AuftraegeDaten>("AuftraegesSet");
        odata.EntitySet<Participants.MitarbeiterDaten>("MitarbeitersSet");
        // the client's PersonenBase carries no TechDaten, its Dokumente no LinkType
        odata.EntityType<PersonenBase>().Ignore(p => p.TechDaten);
        odata.EntityType<Dokumente>().Ignore(d => d.LinkType);
        odata.EntityType<Participants.PersonenAbschnitte>().Property(p => p.TnId).Name = "TeilnehmerId";
        odata.OnModelCreating = b =>
        {
            // the conventions follow every navigation through the whole model (and make complex types of
            // entity classes whose key only EF's configuration names): keep what the served types hold,
            // drop their properties of other entity classes and every type left over
            var kept = new HashSet<Type>(served);
            var queue = new Queue<Type>(served);
            while (queue.TryDequeue(out var clrType))
            {
                var type = b.StructuralTypes.Single(t => t.ClrType == clrType);
                foreach (var property in type.Properties.ToArray())
                {
                    var target = property switch
                    {
                        NavigationPropertyConfiguration n => n.RelatedClrType,
                        ComplexPropertyConfiguration c => c.RelatedClrType,
                        CollectionPropertyConfiguration c => c.ElementType,
                        EnumPropertyConfiguration e => Nullable.GetUnderlyingType(e.PropertyInfo.PropertyType) ?? e.PropertyInfo.PropertyType,
                        _ => null
                    };
                    if (target is not null && typeof(CommonEntityBase).IsAssignableFrom(target) && !served.Contains(target))
                        type.RemoveProperty(property.PropertyInfo);
                    else if (target is not null && kept.Add(target) && !target.IsEnum)
                        queue.Enqueue(target);
                }
            }
            foreach (var set in b.NavigationSources)
                foreach (var binding in set.Bindings.Where(x => !served.Contains(x.NavigationProperty.DeclaringType.ClrType)).ToArray())
                    set.RemoveBinding(binding.NavigationProperty, binding.BindingPath);
            foreach (var type in b.StructuralTypes.Where(t => !kept.Contains(t.ClrType)).ToArray())
                b.RemoveStructuralType(type.ClrType);
            foreach (var type in b.EnumTypes.Where(t => !kept.Contains(t.ClrType)).ToArray())
                b.RemoveEnumType(type.ClrType);
            foreach (var type in b.StructuralTypes)
                type.Namespace = b.Namespace;
            foreach (var type in b.EnumTypes)
                type.Namespace = b.Namespace;
        };
        return odata.GetEdmModel();
    }
}
