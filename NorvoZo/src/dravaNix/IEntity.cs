/*
 * Declares a contract for types that carry a settable integer identifier.
 */
namespace dravaNix
{
    interface IEntity
    {
        int Id { get; set; }
    }
}
