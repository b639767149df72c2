namespace Raldero.Tokens.TokenModel
{
    // External tokens that the host program (053) implements and Tokenizer.ResolveExternalToken finds.
    public interface IExternalAnwToken : IExternalToken { }
    public interface IExternalImagesToken : IExternalToken { }
    public interface IExternalProfilingToken : IExternalToken { }
    public interface IExternalFörderzielbereicheToken : IExternalToken { }
    public interface IExternalZvToken : IExternalToken { }
}
