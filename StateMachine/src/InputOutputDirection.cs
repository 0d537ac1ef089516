/*
 * Access direction for an input or output: read, write, or both.
 */
namespace StateMachine
{
    public enum InputOutputDirection
    {
        ReadOnly = 0,
        WriteOnly = 1,
        ReadWrite = 2
    }
}
