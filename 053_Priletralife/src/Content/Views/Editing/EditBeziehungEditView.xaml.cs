/*
 * Code-behind for a relationship editing control. EditArten prepares the relationship type to be
 * edited on the bound BeziehungViewModel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Raldero.Components.Editors;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Content.ViewModels.Items;

namespace Priletra.life.Content.Views.Editing
{
    public partial class EditBeziehungEditView : UserControl
    {
        public EditBeziehungEditView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// If BeziehungsartID is 0 or is not a key of Arten, EditArt becomes a new BezEdit titled
        /// "Neue Beziehung"; otherwise it is set to the matching entry from Arten. The DataContext
        /// must be a BeziehungViewModel, or the cast throws.
        /// </summary>
        public void EditArten(object sender, EventArgs e)
        {
            var _this = (BeziehungViewModel)base.DataContext;
            if (_this.BeziehungsartID == 0 || !_this.Arten.ContainsKey(_this.BeziehungsartID))
            {
                _this.EditArt = new BeziehungenTyp.BezEdit("Neue Beziehung");
            }
            else
            {
                BeziehungenTyp.BezEdit bezEdit = _this.Arten[_this.BeziehungsartID];
                _this.EditArt = bezEdit;
            }
        }
    }
}
