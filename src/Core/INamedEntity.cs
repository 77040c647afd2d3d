namespace Core.Storage;

public interface INamedEntity
{
    string Name { get; set; }
}
