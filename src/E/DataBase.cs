/*
 * Abstract base: each subclass must implement a parameterless Clear method.
 */
namespace E
{
    public abstract class DataBase
    {
        public abstract void Clear();
    }
}
