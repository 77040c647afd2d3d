namespace Core.Storage;

public interface IEntityWithDescription
{
    string Description { get; set; }
}
