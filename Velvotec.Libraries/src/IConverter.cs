namespace Velvotec.Libraries
{
    /// <summary>
    /// Converts a TIn into a TOut.
    /// </summary>
    public interface IConverter<TIn, TOut>
    {
        TOut Convert(TIn aSource);
    }
}
