/*
 * Delegate type for passing a value and its type string to a log.
 */
namespace ELDEVO
{
    public delegate void ToLogDelegate(string Val, string ValType);
}
