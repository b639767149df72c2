/*
 * Produces the name and relationship label of one relation for printing, leaving the choice of
 * side and the label text to BeziehungenHelper.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.ViewModels.Items;
using System.Collections.Generic;
using static Priletra.life.BeziehungenTyp;

namespace Priletra.life.Printing.PrintModels
{
    public class BeziehungPrintModel : PrintModelBase
    {
        public BeziehungPrintModel(CommonEntityBase BeziehungBase, BeziehungData beziehungData, Dictionary<int, BezEdit> arten)
        {
            Name = beziehungData.Name;
            var entity = beziehungData.Beziehung;
            // isNumber1 selects which side's company and person IDs go into the label: side 2's
            // when true, side 1's otherwise.
            var isNumber1 = BeziehungenHelper.EvaluateIsNumber1(ref BeziehungBase, entity);
            var firma = isNumber1 ? entity.Firma2ID : entity.Firma1ID;
            var person = isNumber1 ? entity.Person2ID : entity.Person1ID;
            Beziehung = BeziehungenHelper.GetBeziehungName(arten, entity.BeziehungsartID, firma, person, isNumber1, beziehungData.Geschlecht);
        }
        public string Beziehung { get; set; }
        public string Name { get; set; }
    }
}
