/// <summary>
/// An element that tells whether another one matches it.
/// </summary>
public interface ICompare
{
    bool compare(object other);
}
