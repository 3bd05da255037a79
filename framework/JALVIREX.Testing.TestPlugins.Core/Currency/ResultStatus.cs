namespace JALVIREX.Testing.TestPlugins.Core.Currency
{
    public enum ResultStatus
    {
        Unknown,
        Success,
        Warning,
        Fail,
        Error,
    }
}
