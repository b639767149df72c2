namespace Raldero.Update.Client.AppWindow.ViewModels
{
    /// <summary>
    /// One entry of the update news feed.
    /// </summary>
    public class NewsItemViewModel : ViewModelBase
    {
        public string? Titel { get => GetValue<string?>(); set => SetValue(value); }
        public string? TeaserText { get => GetValue<string?>(); set => SetValue(value); }
        public string? Url { get => GetValue<string?>(); set => SetValue(value); }
    }
}
