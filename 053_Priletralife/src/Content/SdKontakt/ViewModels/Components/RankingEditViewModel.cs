using System.Collections.ObjectModel;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.SdKontakt.ViewModels.Components
{
    public class RankingEditViewModel : ViewModelBase
    {
        /// <summary>
        /// The range is inclusive at both ends, giving eleven items from -5 to 5.
        /// </summary>
        private const int RankingRangeStart = -5;

        private const int RankingRangeEnd = 5;


        /// <summary>
        /// Builds one item per value from -5 to 5, each marked active against value.
        /// OnRankingChanged then recomputes all items for a new selection. Active items form a run
        /// from the selected value toward zero, and zero is always active: for a selected -3, the
        /// items -3, -2, -1 and 0 are active; for 2, the items 0, 1 and 2 are active; for 0, only 0
        /// is active.
        /// </summary>
        public RankingEditViewModel(int value)
        {
            // The theme is read once here and is not updated later.
            IsDarkTheme = App.IsInDarkTheme();
            var rankings = new ObservableCollection<RankingItemViewModel>();
            for (int i = RankingRangeStart; i <= RankingRangeEnd; i++)
            {
                rankings.Add(new RankingItemViewModel(i, value));
            }
            Rankings = rankings;
        }

        public bool IsDarkTheme
        {
            get => GetValue<bool>(nameof(IsDarkTheme));
            set => SetValue(value, nameof(IsDarkTheme));
        }

        public ObservableCollection<RankingItemViewModel> Rankings
        {
            get => GetValue<ObservableCollection<RankingItemViewModel>>(nameof(Rankings));
            set => SetValue(value, nameof(Rankings));
        }

        public void OnRankingChanged(int newValue)
        {
            EvaluateIsActiveForRankings(newValue);
        }

        private void EvaluateIsActiveForRankings(int value)
        {
            foreach (var itemVm in Rankings)
            {
                itemVm.EvaluateIsActive(value);
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }

    public class RankingItemViewModel : ViewModelBase
    {
        public RankingItemViewModel(int value, int selectedValue)
        {
            Value = value;
            // Zero counts as not positive.
            IsPositiveValue = value > 0;
            EvaluateIsActive(selectedValue);
        }

        public bool IsActive
        {
            get => GetValue<bool>(nameof(IsActive));
            set => SetValue(value, nameof(IsActive));
        }

        public int Value
        {
            get => GetValue<int>(nameof(Value));
            set => SetValue(value, nameof(Value));
        }

        public bool IsPositiveValue
        {
            get => GetValue<bool>(nameof(IsPositiveValue));
            set => SetValue(value, nameof(IsPositiveValue));
        }

        /// <summary>
        /// A negative item is active when it is at or above the selected value, and a zero or
        /// positive item is active when it is at or below it, with zero always active. Example: for
        /// a selected value of -2, item -1 is active (-1 &gt;= -2), item -3 is not, and item 0 is
        /// active.
        /// </summary>
        public void EvaluateIsActive(int selectedValue)
        {
            IsActive = Value < 0
                ? Value >= selectedValue
                : Value <= selectedValue || Value == 0;
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
