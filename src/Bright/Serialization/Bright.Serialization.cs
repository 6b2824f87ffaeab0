/*
 * Defines deserialization result codes and an interface for objects reporting an integer type id.
 */
namespace Bright.Serialization
{
    public enum EDeserializeError
    {
        OK = 0,
        NOT_ENOUGH,
        EXCEED_SIZE,
    }

    public interface ITypeId
    {
        int GetTypeId();
    }
}
