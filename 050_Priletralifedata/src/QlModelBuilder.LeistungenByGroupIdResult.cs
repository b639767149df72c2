namespace Priletra.life.data {
	
	/// <summary>Responsible for mapping all declared entity types and foreign keys to the model, the typed view row types to the model</summary>
	public partial class QlModelBuilder {
		#region Class Member Methods

		/// <summary>Applies the default mapping for the typed view type Priletra.life.data.TypedViewClasses.GetLeistungenByGroupIdResultTypedViewRow</summary>
		/// <param name="config">The Entity Framework configuration instance for this type. Use it to map other members for which the default mapping can't work.</param> 
		protected virtual void MapGetLeistungenByGroupIdResult(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Priletra.life.data.TypedViewClasses.GetLeistungenByGroupIdResultTypedViewRow> config) { 
			// Each call registers a row member with the model so Entity Framework Core reads the
			// result column of the same name; a renamed column needs its mapping changed here
			// through config.
			config.Property(t => t.Id);
			config.Property(t => t.ParentId);
			config.Property(t => t.Bezeichnung);
			// Pfad is mapped by name only, with no conversion or length rule applied.
			config.Property(t => t.Pfad);
		}
	
		#endregion
	}
}
