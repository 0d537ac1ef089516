/*
 * Adds nothing to UnaryOperationInstruction; it inherits Execute unchanged.
 */
namespace ScriptEngine
{
    public class PostUnaryOperationInstruction : UnaryOperationInstruction
    {
    }
}
