/*
 * Concrete image token that keeps its bytes in ImageTokenBase, which handles scaling and Base64
 * output. It names itself "Image" and reports that it cannot be loaded by key, and LoadData throws
 * NotSupportedException.
 */
using Raldero.Tokens.Attributes;

using System.Drawing;

using Raldero.Types.Attributes;
using System.Runtime.Versioning;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Bild", "Bilder", "Bild")]
    [Description("Hiermit können Sie die Bilddateien abrufen.")]
    public class ImageToken : ImageTokenBase
    {
        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        [DontShowInReport]
        public override string PrimaryTokenname => "Image";

        public ImageToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public ImageToken(Tokenizer Tokenizer, byte[] imageBytes)
            : base(Tokenizer, imageBytes)
        {
        }

        public override Task LoadData(object PrimaryKey)
        {
            throw new NotSupportedException();
        }
    }
}
