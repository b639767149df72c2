/*
 * Page parameters describe what a page should show and which view-model type displays it. The
 * generic interface supplies ViewModelType from its type argument, and Clone copies any
 * implementation field by field through reflection.
 */
namespace BelveNor.Services.PageNavigatorModule.Page
{
   public interface IPageParameter<T> : IPageParameter
   where T : PageViewModelBase
   {
      Type IPageParameter.ViewModelType => typeof(T);
   }

   public interface IPageParameter
   {
            string Titel { get; }

      /// <summary>
      /// The non-generic default throws, so a parameter must implement IPageParameter&lt;T&gt; to
      /// report its view-model type.
      /// </summary>
      Type ViewModelType => throw new Exception($"PageParameter sollten das Generische Interface IPageParameter<T> implementieren nicht nur IPageParameter!");

      /// <summary>
      /// Needs a parameterless constructor on the concrete type, because Activator.CreateInstance
      /// fails otherwise.
      /// </summary>
      IPageParameter Clone()
      {
         var Type = this.GetType();
         var obj = (IPageParameter)Activator.CreateInstance(Type);
         // Walks from the concrete type up through every base type, copying the fields each level
         // declares, including private ones. Reference-typed fields end up shared by original and
         // copy, so the clone is shallow.
         for (var t = Type; t != null; t = t.BaseType)
         {
            foreach (var field in t.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.FlattenHierarchy | System.Reflection.BindingFlags.DeclaredOnly))
            {
               field.SetValue(obj, field.GetValue(this));
            }
         }

         return obj;

      }
   }
}
