namespace Velvotec.Libraries
{
    /// <summary>
    /// Gives a copy of itself as a T.
    /// </summary>
    public interface ICloneable<T>
    {
        T Clone();
    }
}
