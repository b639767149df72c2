// The page-selection flags under the name that the rights wizards use (OnSelecting, OnSelected):
// the same flags as the wizard's own Raldero.Components.Wizard.WizardPageSelectionFlags.
global using WizardSelectedPageFlags = Raldero.Components.Wizard.WizardPageSelectionFlags;
