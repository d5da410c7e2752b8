/*
 * Requires implementing types to expose a nullable integer Id, readable and settable.
 */
namespace obnetra.Persistent.Entities
{
    public interface IEntity
    {
        int? Id { get; set; }
    }
}
