/// <summary>
/// A cell that a search marks once it has been visited.
/// </summary>
public interface ISearch
{
    bool searched { get; set; }
}
