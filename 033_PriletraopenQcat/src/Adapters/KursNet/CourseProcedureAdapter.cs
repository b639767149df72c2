using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.openQcat.Models.V1_1;

namespace Priletra.openQcat.Adapters.KursNet
{
    /// <summary>
    /// Splits one course into several modules when a schedule string is present.
    /// </summary>
    internal class CourseProcedureAdapter
    {
        /// <summary>
        /// Softwarespezifische Verlaufsdefinition in mehrere Module umstsetzen
        /// </summary>
        /// <param name="MainCourseData">Die Kursbeschriebung aus der DB ohne Verlauf</param>
        /// <param name="Procedure">die Rohdaten aus der DB, wie es für die Mehrverlaufsdarstellung genutzt werden soll</param>
        /// <returns></returns>
        internal static typeMODULE_COURSE[] Adapt(typeMODULE_COURSE MainCourseData, string Procedure)
        {
            // A null or empty schedule yields the unchanged main course as the single module.
            if (!string.IsNullOrEmpty(Procedure))
            {
                List<typeMODULE_COURSE> Modules = new();
                // Expected format: entries separated by ';', each "type,start,end", e.g.
                // "A,01.02.2025,15.02.2025;B,01.03.2025,20.03.2025" gives two modules numbered 1
                // and 2.
                string[] CourseProcedureElements = Procedure.Split(';');
                int ModuleOrder = 1;
                foreach (string CourseProcedureItem in CourseProcedureElements)
                {
                    string[] ProcedureItemProperties = CourseProcedureItem.Split(',');
                    // Each module gets its own copy so that setting dates on one module does not
                    // change the others.
                    typeMODULE_COURSE Module= CloneMainCourseModule(MainCourseData);
                    ApplyProcedureData(ProcedureItemProperties, Module, ModuleOrder);
                    Modules.Add(Module);
                    ModuleOrder++;
                }
                return Modules.ToArray();
            } 
            else
            {
                return [MainCourseData];
            }
        }

        /// <summary>
        /// Ergänzt die openQcat-typeMODULE_COURSE Instanz from0 mit der in einem zusammengesetzten einer Zeichenkette dargestellen Verlaufsinformation
        /// </summary>
        /// <param name="ProcedureItemProperties">Die einzelne Verlaufsinformation</param>
        /// <param name="ModuleItem">Die openQcat-typeMODULE_COURSE Instanz</param>
        /// <param name="ModuleOrder">Die Nummer der Verlaufsinteration</param>
        private static void ApplyProcedureData(string[] ProcedureItemProperties, typeMODULE_COURSE ModuleItem, int ModuleOrder)
        {
            ModuleItem.EXTENDED_INFO = new typeMODULE_COURSEEXTENDED_INFO()
            {
                SEGMENT_TYPE = new typeMODULE_COURSEEXTENDED_INFOSEGMENT_TYPE
                {
                    type = ProcedureItemProperties[0]
                }
            };

            // DateTime.Parse uses the current culture, so the date text must match it; a missing
            // field or unparsable date throws.
            ModuleItem.DURATION.START_DATE = DateTime.Parse(ProcedureItemProperties[1]);
            ModuleItem.DURATION.START_DATESpecified = true;
            ModuleItem.DURATION.END_DATE = DateTime.Parse(ProcedureItemProperties[2]);
            ModuleItem.DURATION.END_DATESpecified = true;
            ModuleItem.MODULE_ORDER = ModuleOrder.ToString();
        }


        /// <summary>
        /// Hiolt die für alle Mehrverlaufeinträge zutreffenden Informationen aus der openQcat-typeMODULE_COURSE Instanz
        /// </summary>
        /// <param name="MainCourseData">Die openQcat-typeMODULE_COURSE Instanz</param>
        /// <returns>Eine openQcat-typeMODULE_COURSE Instanz mit den extrahierten Informationen</returns>
        private static typeMODULE_COURSE CloneMainCourseModule(typeMODULE_COURSE MainCourseData)
        {
            // Only shared fields are copied; LOCATION is assigned by reference, so every module
            // points to the same location object as the main course.
            return new typeMODULE_COURSE()
            {
                DURATION = new typePERIOD_WITH_ATTRIBUTE
                {
                    DATE_REMARKS = MainCourseData.DURATION.DATE_REMARKS,
                    type = MainCourseData.DURATION.type
                },
                FLEXIBLE_START = MainCourseData.FLEXIBLE_START,
                FLEXIBLE_STARTSpecified = MainCourseData.FLEXIBLE_STARTSpecified,
                INSTRUCTION_REMARKS = MainCourseData.INSTRUCTION_REMARKS,
                MIN_PARTICIPANTS = MainCourseData.MIN_PARTICIPANTS,
                MAX_PARTICIPANTS = MainCourseData.MAX_PARTICIPANTS,
                LOCATION = MainCourseData.LOCATION
            };
        }
    }
}
