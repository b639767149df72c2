/*
 * Extends the DevExpress image editor with photo capture, rotate, flip, crop and
 * brightness/contrast editing, driven by routed commands that the static constructor binds once
 * for the class. Every command handler casts the sender to the control and works on EditValue,
 * which may hold a BitmapSource or a byte array. OriginalImage is the baseline: an edit that isn't
 * a brightness or contrast result becomes the new baseline through OnEditValueChanged, while
 * brightness and contrast changes always re-render from it, guarded by the KeepOriginalImage flag.
 * MenuMode tracks which toolbar is active, and Accept and Decline finish a crop or an adjustment
 * according to it. Live instances are tracked weakly so theme changes can reach each one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using Raldero.Components.Dialogs;
using DevExpress.Xpf.Editors;

namespace Raldero.Components.Imaging;

public class ImageControl : ImageEdit, ISupportServices
{
    /// <summary>
    /// Runs once for the type, so the command bindings registered here apply to every instance
    /// without any per-instance binding.
    /// </summary>
    static ImageControl()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageControl), new FrameworkPropertyMetadata(typeof(ImageControl)));

        RegisterCommandHandler();

        // The handler is static, so this subscription holds no control alive; it reaches controls
        // only through the weak Instances list.
        CommonThemeHelper.ApplicationThemeChangedWeakEvent += ThemeChanged;
    }

    /// <summary>
    /// Iterates over a copy so the lock isn't held while refreshing; collected controls are
    /// skipped, and a control owned by another dispatcher thread is refreshed asynchronously on
    /// that thread instead of from this one.
    /// </summary>
    private static void ThemeChanged(object sender, EventArgs e) => SnapshotInstances().ForEach(wr =>
    {
        if (!wr.TryGetTarget(out var ic))
            return;
        if (ic.Dispatcher.CheckAccess())
            ic.RefreshImage();
        else
            ic.Dispatcher.BeginInvoke((Action)ic.RefreshImage);
    });

    private void RefreshImage()
    {

    }

    /// <summary>
    /// Baseline that brightness and contrast are always computed from, so repeated slider changes
    /// don't compound; replaced on every EditValue change that isn't itself a brightness or
    /// contrast result.
    /// </summary>
    private ImageSource OriginalImage;
    /// <summary>
    /// One-shot flag: set just before a brightness or contrast result is written to EditValue so
    /// OnEditValueChanged keeps the baseline, and cleared again by that handler.
    /// </summary>
    private bool KeepOriginalImage;
    /// <summary>
    /// Adorner shown over Image while MenuMode is Crop; StopCropping reads its rectangle and
    /// removes it.
    /// </summary>
    private CroppingAdorner CroppingAdorner;

    protected readonly UICommand OkDialogCommand = new()
    {
        Id = DialogResult.Ok,
        Caption = "Ok",
        IsCancel = false,
        IsDefault = true
    };

    /// <summary>
    /// Its Id is what StartTakePicture compares the dialog result against to detect a cancelled
    /// capture.
    /// </summary>
    protected readonly UICommand CancelDialogCommand = new()
    {
        Id = DialogResult.Cancel,
        Caption = "Abbre_chen",
        IsCancel = true,
        IsDefault = false
    };

    /// <summary>
    /// Weak references: the list does not keep a control alive, so its finalizer can run and
    /// unregister it.
    /// </summary>
    private static readonly List<WeakReference<ImageControl>> Instances = [];

    /// <summary>
    /// Returns a copy taken under the lock, so callers can iterate while other threads register or
    /// unregister controls.
    /// </summary>
    private static List<WeakReference<ImageControl>> SnapshotInstances()
    {
        lock (Instances)
            return Instances.ToList();
    }

    public ImageControl()
    {
        RegisterInstance(this);
        EditValueChanged += OnEditValueChanged;
        Loaded += OnLoaded;
    }

    /// <summary>
    /// Runs only once the control is unreachable; by then its weak reference has no target, so
    /// UnRegisterInstance removes it together with any other entries whose controls were collected.
    /// </summary>
    ~ImageControl()
    {
        EditValueChanged -= OnEditValueChanged;
        UnRegisterInstance(this);
    }

    /// <summary>
    /// Finds the attached dialog service behavior named TakePhotoDialogService and registers it in
    /// this control's own service container, where TakePictureDialogService looks it up; Single
    /// throws when there is no such behavior or more than one, and each IDialogService behavior
    /// must be a DialogService for the cast to succeed.
    /// </summary>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        var TheDialogService = DevExpress.Mvvm.UI.Interactivity.Interaction.GetBehaviors(this).OfType<IDialogService>().ToArray();
        ServiceContainer.RegisterService("TakePhotoDialogService", TheDialogService.Single(x => ((DialogService)x).Name == "TakePhotoDialogService"), false);
    }

    private static void RegisterInstance(ImageControl imageControl)
    {
        lock (Instances)
            Instances.Add(new WeakReference<ImageControl>(imageControl));
    }

    /// <summary>
    /// Removes the given control and also prunes every entry whose target is gone, so dead
    /// references don't accumulate.
    /// </summary>
    private static void UnRegisterInstance(ImageControl imageControl)
    {
        lock (Instances)
            Instances.RemoveAll(wr => !wr.TryGetTarget(out var ic) || ic == imageControl);
    }

    /// <summary>
    /// A read-only control shows the read-only menu, an editable one the main menu.
    /// </summary>
    protected override void OnIsReadOnlyChanged()
    {
        MenuMode = IsReadOnly ? ImageControlMenuMode.ReadOnly : ImageControlMenuMode.Main;
        base.OnIsReadOnlyChanged();
    }

    /// <summary>
    /// Class-level bindings: each ImageControl handles these commands when they are routed to it,
    /// with the control as sender. Editing commands use CanSave for availability, while TakePhoto,
    /// which replaces the image, uses CanLoad.
    /// </summary>
    private static void RegisterCommandHandler()
    {
        CommandManager.RegisterClassCommandBinding(typeof(ImageControl), new CommandBinding(ImagingCommands.TakePhoto, TakePhotoExecuted, TakePhotoCanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(ImageControl), new CommandBinding(ImagingCommands.Brightness, BrightnessExecuted, BrightnessCanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(ImageControl), new CommandBinding(ImagingCommands.Crop, CropExecuted, CropCanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(ImageControl), new CommandBinding(ImagingCommands.FlipHorizontal, FlipHorizontalExecuted, FlipHorizontalCanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(ImageControl), new CommandBinding(ImagingCommands.FlipVertical, FlipVerticalExecuted, FlipVerticalCanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(ImageControl), new CommandBinding(ImagingCommands.Rotate, RotateExecuted, RotateCanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(ImageControl), new CommandBinding(ImagingCommands.Contrast, ContrastExecuted, ContrastCanExecute));
        
        CommandManager.RegisterClassCommandBinding(typeof(ImageControl), new CommandBinding(ImagingCommands.Accept, AcceptExecuted, AcceptCanExecute));
        CommandManager.RegisterClassCommandBinding(typeof(ImageControl), new CommandBinding(ImagingCommands.Decline, DeclineExecuted, DeclineCanExecute));
    }

    /// <summary>
    /// Normalises EditValue to a BitmapSource: a bitmap is returned as it is, a byte array is
    /// decoded as an encoded image stream, and any other type throws ArgumentException; EditValue
    /// must not be null, as GetType is called on it.
    /// </summary>
    private BitmapSource GetEditValueAsBitmapSource()
    {
        if (EditValue is BitmapSource bitmapSource)
            return bitmapSource;

        return EditValue.GetType() switch
        {
            _ when EditValue.GetType() == typeof(byte[]) => BitmapFrame.Create(new MemoryStream((byte[])EditValue)),
            _ => throw new ArgumentException("EditValue must be from type BitmapSource or Byte{]", nameof(EditValue)),
        };
    }

    private static void DeclineCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = true;
    /// <summary>
    /// In Crop mode the crop rectangle is discarded; in BrightContrast mode the baseline is
    /// restored, and the resulting EditValue change resets Brightness and Contrast to 0,
    /// re-rendering the baseline with factor 1 and offset 0 so the pixels stay as they were. Other
    /// modes do nothing.
    /// </summary>
    private static void DeclineExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        ImageControl imageCtrl = (ImageControl)sender;
        switch (imageCtrl.MenuMode)
        {
            case ImageControlMenuMode.Crop:
                imageCtrl.StopCropping(Accept: false);
                break;
            case ImageControlMenuMode.BrightContrast:
                imageCtrl.EditValue = imageCtrl.OriginalImage;
                imageCtrl.MenuMode = ImageControlMenuMode.Main;
                break;
            default:
                break;
        };
    }

    private static void AcceptCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = true;
    private static void AcceptExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        ImageControl imageCtrl = (ImageControl)sender;
        
        switch (imageCtrl.MenuMode)
        {
            case ImageControlMenuMode.Crop:
                imageCtrl.StopCropping(Accept: true);
                break;
            // The baseline must be replaced before the resets below: each reset that changes a
            // value re-renders EditValue from OriginalImage, so resetting first would discard the
            // adjustment. After both resets the image is the accepted one rendered with neutral
            // values.
            case ImageControlMenuMode.BrightContrast:
                // Save the recent changes in OriginalImage
                imageCtrl.OriginalImage = imageCtrl.GetEditValueAsBitmapSource();

                // Reset
                imageCtrl.Brightness = 0;
                imageCtrl.Contrast   = 0;

                imageCtrl.MenuMode = ImageControlMenuMode.Main;
                break;
            default:
                break;
        };
    }

    /// <summary>
    /// Runs for every EditValue change, including the control's own. Outside a brightness or
    /// contrast update the new value becomes the baseline: null clears it, a byte array is decoded
    /// into a BitmapImage, and any other value must be a BitmapSource and is cloned so the baseline
    /// is separate from what gets edited.
    /// </summary>
    public void OnEditValueChanged(object sender, EditValueChangedEventArgs e)
    {
        // A change coming from brightness or contrast only clears the flag and keeps the baseline.
        if (!KeepOriginalImage)
        {
            if (e.NewValue is null)
                OriginalImage = null;
            else if (e.NewValue.GetType() == typeof(byte[]))
            {
                BitmapImage bitmapImage = new();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = new MemoryStream((byte[])e.NewValue);
                bitmapImage.EndInit();
                OriginalImage = bitmapImage;
            } else
                OriginalImage = ((BitmapSource)e.NewValue).Clone();

            // If either value was non-zero, its change handler re-renders during this reset, so
            // EditValue ends up as a processed BitmapFrame of the new image rather than the value
            // that was set.
            Brightness = 0;
            Contrast = 0;
        }
        else
            KeepOriginalImage = false;
    }

    private static void ContrastCanExecute(object sender, CanExecuteRoutedEventArgs e) => ((ImageControl)sender).CanSave(sender, e);
    private static void ContrastExecuted(object sender, ExecutedRoutedEventArgs e) => throw new NotImplementedException();

    private static void RotateCanExecute(object sender, CanExecuteRoutedEventArgs e) => ((ImageControl)sender).CanSave(sender, e);
    /// <summary>
    /// Clearing the flag lets the rotated image become the new baseline and resets the adjustments;
    /// each call turns the image by 90 degrees.
    /// </summary>
    private static void RotateExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        ImageControl imageCtrl = (ImageControl)sender;
        imageCtrl.KeepOriginalImage = false;
        imageCtrl.EditValue = ImageHelper.Rotate(imageCtrl.GetEditValueAsBitmapSource(), 90);
    }

    private static void FlipVerticalCanExecute(object sender, CanExecuteRoutedEventArgs e) => ((ImageControl)sender).CanSave(sender, e);
    /// <summary>
    /// Same pattern as rotation: the flipped image becomes the new baseline through
    /// OnEditValueChanged.
    /// </summary>
    private static void FlipVerticalExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        ImageControl imageCtrl = (ImageControl)sender;
        imageCtrl.KeepOriginalImage = false;
        imageCtrl.EditValue = ImageHelper.Flip(imageCtrl.GetEditValueAsBitmapSource(), FlipAxis.Vertical);
    }

    private static void FlipHorizontalCanExecute(object sender, CanExecuteRoutedEventArgs e) => ((ImageControl)sender).CanSave(sender, e);
    private static void FlipHorizontalExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        ImageControl imageCtrl = (ImageControl)sender;
        imageCtrl.KeepOriginalImage = false;
        imageCtrl.EditValue = ImageHelper.Flip(imageCtrl.GetEditValueAsBitmapSource(), FlipAxis.Horizontal);
    }

    private static void CropCanExecute(object sender, CanExecuteRoutedEventArgs e) => ((ImageControl)sender).CanSave(sender, e);
    /// <summary>
    /// A parameter of "OPTIMAL" starts cropping with a fixed square at the top left; any other
    /// parameter, or none, starts with the full displayed area of Image.
    /// </summary>
    private static void CropExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        string Parameter = e.Parameter?.ToString();

        var CtrlImage = (ImageControl)sender;

        if (Parameter == "OPTIMAL")
            CtrlImage.SetOptimalCropRect();
        else
            CtrlImage.StartCropping();
    }

    /// <summary>
    /// Removes any adorner left from an earlier crop before adding a new one; the square is 300 by
    /// 300 in the layout units of Image, not in image pixels.
    /// </summary>
    private void SetOptimalCropRect()
    {
        var AdornerLayer = global::System.Windows.Documents.AdornerLayer.GetAdornerLayer(Image);
        AdornerLayer?.Remove(CroppingAdorner);

        int PadPic = 300;

        StartCropping(new Size(PadPic, PadPic));
    }

    /// <summary>
    /// Switches to the crop menu and overlays a CroppingAdorner on Image; the rectangle is in
    /// displayed coordinates, so without a size it covers the whole rendered image. If Image has no
    /// adorner layer the adorner is created but not shown.
    /// </summary>
    private void StartCropping(Size? NewSize = default)
    {
        MenuMode = ImageControlMenuMode.Crop;
        Rect CropRect = new(0, 0, NewSize?.Width   ?? Image.ActualWidth,
                                  NewSize?.Height  ?? Image.ActualHeight);
        CroppingAdorner = new CroppingAdorner(Image, CropRect);
        var AdornerLayer = global::System.Windows.Documents.AdornerLayer.GetAdornerLayer(Image);
        AdornerLayer?.Add(CroppingAdorner);
    }

    /// <summary>
    /// Accepting maps the adorner rectangle from displayed units to pixels and replaces EditValue
    /// with the cropped frame, which then becomes the new baseline; both outcomes remove the
    /// adorner and return to the main menu.
    /// </summary>
    private void StopCropping(bool Accept)
    {
        if (Accept)
        { // Apply Crop
            BitmapSource OriginalImage = GetEditValueAsBitmapSource();
            // Example: a 1200-pixel-wide image shown 400 units wide gives ScaleX 3, so a rectangle
            // at X 50 with width 100 becomes pixels 150 to 450; casting to int drops fractions.
            // The local OriginalImage shadows the field, which stays untouched here.
            double ScaleX = (double)OriginalImage.PixelWidth / Image.ActualWidth;
            double ScaleY = (double)OriginalImage.PixelHeight / Image.ActualHeight;
            Rect r = CroppingAdorner.ClippingRectangle;
            Int32Rect CropRect = new((int)(r.X * ScaleX), (int)(r.Y * ScaleY),
                                   (int)(r.Width * ScaleX), (int)(r.Height * ScaleY));
            EditValue = BitmapFrame.Create(new CroppedBitmap(OriginalImage, CropRect));
        }
        var AdornerLayer = global::System.Windows.Documents.AdornerLayer.GetAdornerLayer(Image);
        AdornerLayer?.Remove(CroppingAdorner);

        MenuMode = ImageControlMenuMode.Main;
    }

    private static void BrightnessCanExecute(object sender, CanExecuteRoutedEventArgs e) => ((ImageControl)sender).CanSave(sender, e);
    /// <summary>
    /// Only switches the menu; the adjustment itself happens through changes to Brightness and
    /// Contrast.
    /// </summary>
    private static void BrightnessExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        ImageControl imageCtrl = (ImageControl)sender;
        imageCtrl.MenuMode = ImageControlMenuMode.BrightContrast;
    }

    private static void TakePhotoCanExecute(object sender, CanExecuteRoutedEventArgs e) => ((ImageControl)sender).CanLoad(sender, e);
    private static void TakePhotoExecuted(object sender, ExecutedRoutedEventArgs e) => ((ImageControl)sender).StartTakePicture();

    /// <summary>
    /// Shows the capture dialog with the model as its view model; a cancel result leaves the image
    /// as it is, and otherwise EditValue changes only if the model holds a captured image, which
    /// then becomes the new baseline.
    /// </summary>
    private void StartTakePicture()
    {
        TakePictureModel tpm = new();
        var Dialog = TakePictureDialogService.ShowDialog([], "Bild holen", "Foto", tpm);
        if (Dialog == CancelDialogCommand.Id)
            return;

        if (tpm.CapturedImage is not null)
            EditValue = tpm.CapturedImage;
    }

    /// <summary>
    /// Loads the resource dictionary from the pack URI on each call and returns the entry under the
    /// key; a missing key yields null, and an entry that isn't a DataTemplate fails the cast.
    /// </summary>
    private DataTemplate GetTemplate(string ResourceKey)
    {
        var NoCameraRessource = new ResourceDictionary()
        {
            Source = new Uri("pack://application:,,,/Priletra.life.Components;component/Themes/Imaging/TakePictureControl.xaml", UriKind.Absolute)
        };

        return (DataTemplate)NoCameraRessource[ResourceKey];
    }

    public EmptyImageSign EmptyImage
    {
        get => (EmptyImageSign)GetValue(EmptyImageProperty);
        set => SetValue(EmptyImageProperty, value);
    }

    public static readonly DependencyProperty EmptyImageProperty = DependencyProperty.Register(nameof(EmptyImage), typeof(EmptyImageSign), typeof(ImageControl),
                                                                                        new PropertyMetadata(defaultValue: EmptyImageSign.Neutral));

    public bool UseRoundEmptyImages
    {
        get => (bool)GetValue(UseRoundEmptyImagesProperty);
        set => SetValue(UseRoundEmptyImagesProperty, value);
    }

    public static readonly DependencyProperty UseRoundEmptyImagesProperty = DependencyProperty.Register(nameof(UseRoundEmptyImages), typeof(bool), typeof(ImageControl),
                                                                                    new PropertyMetadata(defaultValue: false));

    public ImageControlMenuMode MenuMode
    {
        get => (ImageControlMenuMode)GetValue(MenuModeProperty);
        set => SetValue(MenuModeProperty, value);
    }

    /// <summary>
    /// Decides which menu is shown and what Accept and Decline do; defaults to Main.
    /// </summary>
    public static readonly DependencyProperty MenuModeProperty = DependencyProperty.Register(nameof(MenuMode), typeof(ImageControlMenuMode), typeof(ImageControl),
                                                                                    new PropertyMetadata(defaultValue: ImageControlMenuMode.Main));

    public double Brightness
    {
        get => (double)GetValue(BrightnessProperty);
        set => SetValue(BrightnessProperty, value);
    }

    /// <summary>
    /// The change callback fires only when the value actually changes, so setting 0 when it already
    /// is 0 does not re-render.
    /// </summary>
    public static readonly DependencyProperty BrightnessProperty = DependencyProperty.Register(nameof(Brightness), typeof(double), typeof(ImageControl),
                                                                                new PropertyMetadata(defaultValue: 0d, OnBrightnessChanged));

    /// <summary>
    /// Sets the flag before writing so OnEditValueChanged keeps the baseline; the result is
    /// computed from OriginalImage with the current Contrast, so a non-null baseline is required.
    /// Example: Brightness 10 adds 25.5 to every byte.
    /// </summary>
    private static void OnBrightnessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ImageControl Edit = (ImageControl)d;
        Edit.KeepOriginalImage = true;
        Edit.EditValue = ImageHelper.SetBrightnessContrast(BitmapFrame.Create((BitmapSource)Edit.OriginalImage), (double)e.NewValue, Edit.Contrast);
    }

    public double Contrast
    {
        get => (double)GetValue(ContrastProperty);
        set => SetValue(ContrastProperty, value);
    }

    public static readonly DependencyProperty ContrastProperty = DependencyProperty.Register(nameof(Contrast), typeof(double), typeof(ImageControl),
                                                                                new PropertyMetadata(defaultValue: 0d, OnContrastChanged));

    /// <summary>
    /// Mirror of OnBrightnessChanged, combining the current Brightness with the new contrast.
    /// </summary>
    private static void OnContrastChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ImageControl Edit = (ImageControl)d;
        Edit.KeepOriginalImage = true;
        Edit.EditValue = ImageHelper.SetBrightnessContrast(BitmapFrame.Create((BitmapSource)Edit.OriginalImage), Edit.Brightness, (double)e.NewValue);
    }

    private IServiceContainer serviceContainer = null;
    /// <summary>
    /// Created on first use with this control as owner, so the registration in OnLoaded and later
    /// lookups share one container.
    /// </summary>
    protected IServiceContainer ServiceContainer
    {
        get
        {
            serviceContainer ??= new ServiceContainer(this);
            return serviceContainer;
        }
    }
    /// <summary>
    /// Exposes the same lazily created container through ISupportServices.
    /// </summary>
    IServiceContainer ISupportServices.ServiceContainer => ServiceContainer;

    /// <summary>
    /// Resolved by key on each access, so it only finds the service once OnLoaded has registered
    /// it.
    /// </summary>
    private IDialogService TakePictureDialogService => ServiceContainer.GetService<IDialogService>("TakePhotoDialogService");
}
