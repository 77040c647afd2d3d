namespace Core.Storage;

public interface IDeletedEntity
{
    DateTime? DeletedAt { get; set; }
}
