namespace Core.Storage;

public interface IUpdatedEntity
{
    DateTime UpdatedAt { get; set; }
}
