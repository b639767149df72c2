/*
 * Loads a participant's photo from the database into a WPF bitmap, tracks whether the image has
 * been replaced or cleared, and writes the change back. LoadData reads the person id from the
 * navigation parameter, starts the asynchronous load and unlocks editing when the write permission
 * is granted. SaveData deletes the stored row when the image was cleared. Otherwise it encodes the
 * bitmap as PNG, and SaveAsJpeg re-encodes it as JPEG, scaled down to at most 640 pixels per side,
 * and inserts or updates the row. After saving, the page view model and participant data are
 * refreshed with the result.
 */
using Aspose.Imaging;
using Aspose.Imaging.FileFormats.Jpeg;
using Aspose.Imaging.ImageOptions;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Imaging;
using Raldero.Infrastructure.Messages;
using Ql.Shell;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.extension;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Global;
using Priletra.life.Managers.Permissions;
using Priletra.life.resources;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Priletra.life.Content.Stammdaten
{
    /// <summary>
    /// ViewModel für das Foto des Teilnehmers
    /// </summary>
    public class FotoViewModel : Raldero.Infrastructure.BaseClasses.NavigationAwareDataViewModelBase
    {
        /// <summary>
        /// Permission id passed to PermissionManager.ProtectView to decide whether this view may be
        /// edited.
        /// </summary>
        public const string ViewPermissionId = "48E1251F-F3A8-40CB-B6F5-74376EDAF35A";

        /// <summary>
        /// Upper limit in pixels for both height and width of the stored JPEG.
        /// </summary>
        private const int MaxPhotoSize = 640;
        private const int PhotoQuality = 100;
        private const int PhotoResolutionDpi = 96;

        /// <summary>
        /// Set from the navigation parameters in LoadData and used as the key for every query and
        /// save.
        /// </summary>
        private int PersonId;
        /// <summary>
        /// Row last loaded or saved. SaveData passes its PictureData to the page view model, or
        /// null once the row was removed.
        /// </summary>
        private TeilnehmerFotos Photo;
        /// <summary>
        /// Hash of the image as loaded or last saved; null when no photo was shown.
        /// </summary>
        private int? OriginalPhotoImageHash;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public FotoViewModel() : base()
        {
            // Editing stays locked until the permission callback in LoadData grants write access.
            IsReadOnly = true;
        }

        /// <summary>
        /// Das Foto des Teilnehmers als BitmapImage
        /// </summary>
        public BitmapSource PhotoImage { get => GetValue<BitmapSource>(); set => SetValue(value); }

        /// <summary>
        /// Placeholder shown instead of a photo, chosen from the participant's sex when loading.
        /// </summary>
        public EmptyImageSign EmptyPhotoSign { get => GetValue<EmptyImageSign>(); private set => SetValue(value); }

        public bool IsReadOnly { get => GetValue<bool>(); set => SetValue(value); }

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            // Data is reloaded on every load request.
            return true;
        }

        public override void LoadData(LoadEventMessage data)
        {
            SetBusy("Foto wird abgerufen...");

            // The cast throws if the navigation parameter is not a StammdatenViewParamsBase.
            StammdatenViewParamsBase pageParameters = (StammdatenViewParamsBase)NavigationParameter;
            this.PersonId = pageParameters.PersonId;
            // Not awaited, so LoadData continues, and ClearBusy runs, once LoadDataAsync reaches
            // its first await.
            LoadDataAsync();

            PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, (SdPersonPageViewModel)NavigationViewModel,
                () => { IsReadOnly = false; });

            ClearBusy();
        }

        private async void LoadDataAsync()
        {
            try
            {
                using (var dataContext = ConnectionManager.NewDataContext("LoadDataAsync"))
                {
                    // Soft-deleted rows are ignored; more than one live row per participant makes
                    // SingleOrDefaultAsync throw.
                    this.Photo = await dataContext.TeilnehmerFotos.AsNoTracking().SingleOrDefaultAsync(x => !x.TechDaten.Geloescht && x.TeilnehmerID == PersonId);
                    // A missing row or an empty byte array both show no photo.
                    if (Photo?.PictureData == null || Photo.PictureData.Length < 1)
                    {
                        PhotoImage = null;
                    }
                    else
                    {
                        BitmapImage image = new BitmapImage();
                        image.BeginInit();
                        image.StreamSource = new MemoryStream(Photo.PictureData);
                        image.EndInit();
                        PhotoImage = image;
                        // Recorded so SaveDataRequested can tell whether PhotoImage was changed
                        // afterwards.
                        OriginalPhotoImageHash = PhotoImage.GetHashCode();
                    }

                    // Yields the default value when no live participant matches, which falls
                    // through to the neutral sign.
                    var sex = await dataContext.Teilnehmer.AsNoTracking().Where(x => !x.TechDaten.Geloescht && x.ID == PersonId).Select(x => x.Geschlecht).SingleOrDefaultAsync();
                    EmptyPhotoSign = (Geschlecht?)sex switch
                    {
                        Geschlecht.Frau => EmptyImageSign.Woman,
                        Geschlecht.Mann => EmptyImageSign.Man,
                        _ => EmptyImageSign.Neutral,
                    };
                }
            }
            catch (Exception ex)
            {
                // Load errors are not rethrown but reported through ExceptionService on the
                // current dispatcher.
                _ = Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, () => ExceptionService.ErrorOccured(ex));
            }
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            // A save is requested when the current hash differs from the recorded one, e.g. a
            // loaded photo (hash set) whose PhotoImage was set to null (no hash).
            return (OriginalPhotoImageHash != PhotoImage?.GetHashCode());
        }

        public override bool SaveData(SaveEventMessage data)
        {
            SetBusy("Foto wird gespeichert...");

            if (PhotoImage != null)
            {
                using (MemoryStream ImageStream = new MemoryStream())
                {
                    // The WPF bitmap is first encoded as PNG in memory so Aspose.Imaging can load
                    // it from a stream.
                    PngBitmapEncoder pngBitmapEncoder = new PngBitmapEncoder();
                    pngBitmapEncoder.Frames.Add(BitmapFrame.Create(PhotoImage));
                    pngBitmapEncoder.Save(ImageStream);

                    SaveAsJpeg(ImageStream);
                }
            }
            else
            {
                // Clearing the image deletes the participant's row, here found without the
                // soft-delete filter.
                using var dataContext = ConnectionManager.NewDataContext("SaveData");
                var personPhoto = dataContext.TeilnehmerFotos.SingleOrDefault(x => x.TeilnehmerID == PersonId);
                // With no row to delete, the page is told there is no photo and the method returns
                // early, skipping RefreshTn.
                if (personPhoto == null)
                {
                    ((SdPersonPageViewModel)NavigationViewModel).UpdatePhoto(PersonId, null);
                    OriginalPhotoImageHash = null;
                    ClearBusy();
                    return true;
                }
                dataContext.TeilnehmerFotos.Remove(personPhoto);
                try
                {
                    dataContext.SaveChanges();
                    Photo = null;
                }
                catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
                {
                    if (ex.InnerException != null)
                    {
                        // A retry failure is unwrapped so the caller sees the underlying database
                        // error when there is one.
                        throw ex.InnerException;
                    }
                    else
                    {
                        throw;
                    }
                }
                catch
                {
                    throw;
                }
            }

            ((SdPersonPageViewModel)NavigationViewModel).UpdatePhoto(PersonId, Photo?.PictureData);
            // Re-recorded so SaveDataRequested reports no change until the image is edited again.
            OriginalPhotoImageHash = PhotoImage?.GetHashCode();
            MainModule.TeilnehmerOperations.RefreshTn(PersonId);

            ClearBusy();
            return true;
        }

        private void SaveAsJpeg(Stream ImageStream)
        {
            // The PNG encoder left the position at the end, so the stream is rewound before
            // loading.
            ImageStream.Position = 0;

            using (Aspose.Imaging.Image inputImage = Aspose.Imaging.Image.Load(ImageStream))
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    JpegOptions imageOptions = new JpegOptions
                    {
                        CompressionType = JpegCompressionMode.Progressive,
                        Quality = PhotoQuality,
                        ResolutionSettings = new ResolutionSetting(PhotoResolutionDpi, PhotoResolutionDpi),
                        Comment = "Picture created with Priletra.life.",
                    };

                    // Resize
                    if (inputImage.Height > MaxPhotoSize)
                    {
                        // Height is reduced first, then width is checked on the result: 1280x960
                        // becomes about 853x640, then about 640x480.
                        inputImage.ResizeHeightProportionally(MaxPhotoSize, ResizeType.HighQualityResample);
                    }
                    if (inputImage.Width > MaxPhotoSize)
                    {
                        inputImage.ResizeWidthProportionally(MaxPhotoSize, ResizeType.HighQualityResample);
                    }

                    // Save
                    inputImage.Save(stream, imageOptions);

                    stream.Position = 0;
                    byte[] imageData = stream.ToArray();

                    using (var dataContext = ConnectionManager.NewDataContext("SaveAsJpeg"))
                    {
                        // Matches rows regardless of soft deletion, so a previously deleted row is
                        // reused rather than duplicated.
                        var personPhoto = dataContext.TeilnehmerFotos.SingleOrDefault(x => x.TeilnehmerID == PersonId);
                        if (personPhoto == null)
                        {
                            personPhoto = new TeilnehmerFotos { TeilnehmerID = PersonId, PictureData = imageData };
                            dataContext.TeilnehmerFotos.Add(personPhoto);
                        }
                        else
                        {
                            personPhoto.PictureData = imageData;
                            // An existing row gets the new bytes, a change timestamp and its
                            // deletion flag cleared, which makes it visible to LoadDataAsync
                            // again.
                            personPhoto.TechDaten.ChangedNow();
                            personPhoto.TechDaten.Geloescht = false;
                        }

                        try
                        {
                            dataContext.SaveChanges();
                            // Only set after a successful save, so SaveData passes the stored
                            // bytes to the page view model.
                            Photo = personPhoto;
                        }
                        catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException ex)
                        {
                            if (ex.InnerException != null)
                            {
                                throw ex.InnerException;
                            }
                            else
                            {
                                throw;
                            }
                        }
                        catch
                        {
                            throw;
                        }
                    }
                }
            }
        }
    }
}
