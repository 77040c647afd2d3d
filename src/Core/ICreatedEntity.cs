namespace Core.Storage;

public interface ICreatedEntity
{
    DateTime CreatedAt { get; set; }
}
