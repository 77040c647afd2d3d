namespace Core.Storage;

public interface IUniqueIdentifiableEntity
{
    Guid Id { get; set; }
}
