/*
 * Edits an Ablaufplan and lets the user switch its purpose. Switching the purpose replaces Data
 * with a view model of a different entity type. The constructor seeds Purpose with the runtime
 * type of Data. Setting Purpose afterwards goes through OnPurposeChanging, which may ask for
 * confirmation. After the value is stored, ChangeDataType builds the new entity and view model by
 * copying properties that have the same name. Data is replaced only after both copy passes have
 * finished.
 */
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Reflection = System.Reflection;

namespace Priletra.life.Content.Ablaufpläne
{
	public class AblaufplanEditViewModel : ViewModelBase
	{
		/// <summary>
		/// These view-model properties are never copied into the new view model, so it keeps the
		/// entity it was built around.
		/// </summary>
		private static readonly string[] NotCopyableProps = ["OriginalItem", "Id"];

		public AblaufplanEditViewModel(AblaufplänePageViewModel parent, IAblaufplanViewModel data)
		{
			Parent = parent;
			Data = data;
			IsEditing = Data.Id != default;
			// The value is written straight to the backing store rather than through the Purpose
			// setter, so no dialog and no type conversion happen during construction.
			SetValue(Data.GetType(), nameof(Purpose));

			// Each Value is a view-model type whose base class must have exactly one generic
			// argument, because ChangeDataType reads the entity type from it.
			Purposes = new AblaufplanZweckModel[]
			{
				new("für allgemeine Unterrichtsplanung", typeof(AblaufplanViewModel)),
				new("für Ausbildungsbaustein(e)", typeof(AusbildungsbausteinViewModel)),
				new("für Qualifizierungsbaustein(e)", typeof(QualifizierungsbausteinViewModel))
			};
		}

		public bool IsEditing { get; }

		public AblaufplänePageViewModel Parent { get; }

		public IAblaufplanViewModel Data { get => GetValue<IAblaufplanViewModel>(); set => SetValue<IAblaufplanViewModel>(value); }

		public AblaufplanZweckModel[] Purposes { get; }

		public Type Purpose
		{
			get => GetValue<Type>();
			set
			{
				// If the user answers No, nothing is stored and OnPurposeChanged never runs, so
				// Data stays unchanged.
				if (OnPurposeChanging())
				{
					SetValue(value, () => OnPurposeChanged());
				}
			}
		}

		private bool OnPurposeChanging()
		{
			// Unsaved items (Id 0) switch without asking; stored items switch only when the user
			// answers Yes.
			return Data.Id == 0 || Msg.Show("Ablaufpläne", "Vorgehensweise wählen",
				"Wenn Sie den Zweck des Ablaufplans ändern, ändern Sie gleichzeitig auch die Struktur der Datenfelder.<br/><br/>" +
				"Das heißt bereits gefüllte Felder verschwinden und die Daten werden verworfen.<br/><br/>" +
				$"Folgende Felder sind bei den einzelnen Verwendungszwecken enthalten:<br/><br/>" +
				$"Allgemeine Unterrichtsplanung: Keine<br/>Ausbildungsbaustein: Berufsbezeichnung, Stellung in Gesamtausb., Ausbildungsjahr, Anwendungsbereich<br/>Qualifizierungsbaustein: Berufsbezeichnung<br/><br/>Wollen Sie Änderung durchführen?",
				MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes;
		}

		private void OnPurposeChanged()
		{
			ChangeDataType();
		}

		private void ChangeDataType()
		{
			var originalItem = Data.GetOriginalItem();

			// For example, AblaufplanViewModel derives from AblaufplanViewModelBase<Lehrpläne>, so
			// targetType is Lehrpläne; Single throws unless there is exactly one generic argument.
			var targetType = Purpose.BaseType.GetGenericArguments().Single();

			var newItem = Activator.CreateInstance(targetType);

			// Properties are matched by name only. Properties that the target lacks, or that are
			// read-only on the target, are skipped, so fields specific to the old type are lost.
			foreach (var p in originalItem.GetType().GetProperties())
			{
				var targetProp = targetType.GetProperty(p.Name);

				if (targetProp != null && targetProp.CanWrite)
				{
					targetProp.SetValue(newItem, p.GetValue(originalItem, null), null);
				}
			}

			IAblaufplanViewModel newData;

			// Each cast must match the entity type created above, which comes from the same
			// Purpose value.
			if (Purpose == typeof(QualifizierungsbausteinViewModel))
			{
				newData = new QualifizierungsbausteinViewModel((data.EntityClasses.LehrpläneQualifizierungsbausteine)newItem!);
			}
			else if (Purpose == typeof(AusbildungsbausteinViewModel))
			{
				newData = new AusbildungsbausteinViewModel((data.EntityClasses.LehrpläneAusbildungsbausteine)newItem!);
			}
			else
			{
				newData = new AblaufplanViewModel((data.EntityClasses.Lehrpläne)newItem!);
			}

			// A second pass carries over view-model state, leaving out the names in
			// NotCopyableProps.
			foreach (var p in Data.GetType().GetProperties())
			{
				var targetProp = newData.GetType().GetProperty(p.Name);

				if (targetProp != null && targetProp.CanWrite && !NotCopyableProps.Contains(p.Name))
				{
					targetProp.SetValue(newData, p.GetValue(Data, null), null);
				}
			}

			Data = newData;
		}

		protected override bool ChangeTrackingEnabled => false;
	}
}
