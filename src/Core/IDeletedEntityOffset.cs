namespace Core.Storage;

public interface IDeletedEntityOffset
{
    DateTimeOffset? DeletedAt { get; set; }
}
