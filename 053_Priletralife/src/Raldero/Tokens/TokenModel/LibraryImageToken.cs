/*
 * Reads images from the document library. LibraryImageToken loads a file's bytes by its library
 * id. MandantImagesToken parses the client's reporting-images setting and exposes each image as a
 * dynamic property named after the image, backed by an unloaded LibraryImageToken for its document
 * id. That property list is built on first lookup and cached, and names are matched
 * case-insensitively.
 */
using Priletra.life.Content.Infrastructure;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Tokens;
using Raldero.Tokens.Interfaces;
using Raldero.Types.Attributes;
using Raldero.Tokens.Infrastructure;
using Raldero.Types.Enums;
using System.ComponentModel;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.Doku.Profiling.ViewModels;
using Raldero.Infrastructure.Extensions;


namespace Raldero.Tokens.TokenModel;

[DataType("Bilddatei", "Bilddateien", "Bilddatei")]
[Description("Hiermit können Sie ein in der Bibliothek gespeichertes Bild abrufen.")]
public class LibraryImageToken : ImageTokenBase
{
    [DontShowInReport]
    public override bool SupportsLoadData => true;

    [DontShowInReport]
    public override string PrimaryTokenname => "LibImage";

    
    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Dokument;

    public LibraryImageToken(Tokenizer? Tokenizer) : base(Tokenizer!)
    {
    }

    /// <summary>
    /// Stores the file id as PrimaryKey; LoadData overwrites PrimaryKey with its own argument, so
    /// the id must be passed there again.
    /// </summary>
    public LibraryImageToken(Tokenizer? Tokenizer, int fileId) : base(Tokenizer!)
    {
        PrimaryKey = fileId; //this is the fileId of the library image
    }

    public override async Task LoadData(object? PrimaryKey)
    {
        this.PrimaryKey = PrimaryKey;

        // The library must be initialised before GetFileByID can be called.
        Priletra.life.MandantOptionenPage.InitializeBibliothek();
        var f = Priletra.life.MandantOptionenPage.Bibliothek.GetFileByID(PrimaryKeyInt, false);
        // If no file is found, Data is left as it was.
        if (f != null)
        {
            // The stream is disposed once its bytes have been copied into Data.
            using var fStream = f.ToStream(false, true, true);
            Data                  = fStream.ToArray();
        }
        // Nothing else is awaited; this only satisfies the async signature.
        await Task.CompletedTask;
    }
}


[DataType("Bilder aus Mandanteneinstellungen", "Bild", "Bilder")]
[Description("Hiermit können Sie die 'Bilder im Auswertungssystem' aus den Mandanteneinstellungen abrufen.")]
public class MandantImagesToken : TokenBase, IExternalImagesToken, IDynamicTokenProperties
{
    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Mandant;

    public MandantImagesToken()
    {
    }

    public MandantImagesToken(Tokenizer? tokenizer) : base(tokenizer)
    {
    }


    [DontShowInReport]
    public override string PrimaryTokenname => "MdtImages";

    [DontShowInReport] public override bool SupportsLoadData => false;

    [DontShowInReport] public override bool IsRootToken => false;


    /// <summary>
    /// Not loadable directly; images are reached through the dynamic properties instead.
    /// </summary>
    public override Task LoadData(object? PrimaryKey)
    {
        throw new NotSupportedException();
    }


    #region IExternalToken members

    object? IExternalToken.PrimaryKey => PrimaryKey;

    #endregion

    public override string ToString()
    {
        return "Der Platzhalter muss mit einem Bildnamen erweitert werden.";
    }

    #region  IDynamicTokenProperties members

    /// <summary>
    /// Null until the first HasTokenProperty or GetTokenProperty call, then reused for the token's
    /// lifetime.
    /// </summary>
    private (string name, DynamicPropertyToken token)[]? cachedTokenProperties;

    public bool HasTokenProperty(string name)
    {
        if (cachedTokenProperties == null)
        {
            cachedTokenProperties = GetTokenProperties();
        }

        return cachedTokenProperties.Any(x => string.Compare(x.name, name, StringComparison.OrdinalIgnoreCase) == 0);
    }

    public DynamicPropertyToken GetTokenProperty(string name)
    {
        if (cachedTokenProperties == null)
        {
            cachedTokenProperties = GetTokenProperties();
        }

        // Single throws if the name is absent or if two images share the name ignoring case, so
        // call HasTokenProperty first.
        return cachedTokenProperties.Single(x => string.Compare(x.name, name, StringComparison.OrdinalIgnoreCase) == 0).token;
    }

    /// <summary>
    /// Parses the setting on every call without caching; each image's Name becomes the property
    /// name.
    /// </summary>
    public (string tokenName, DynamicPropertyToken value)[] GetTokenProperties()
    {
        return Priletra.life.ImageListClass.LoadString(Priletra.life.App.ClientDbSettings.ImagesForReporting)
            .Select(x => (x.Name, createToken(new LibraryImageToken(Tokenizer, x.DocumentID), x.Description))).ToArray();
    }

    private DynamicPropertyToken createToken(LibraryImageToken token, string? Description)
    {
        // Falls back to a generic description when the image has none.
        return new DynamicPropertyToken<LibraryImageToken>(token, Description ?? "Bild aus den Mandanteneinstellungen");
    }

    #endregion
}
