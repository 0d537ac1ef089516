/*
 * Defines the engine's exception hierarchy: a base type plus derived types for runtime errors and
 * for files that fail to load or parse. The two file exceptions build their message from the path
 * and keep the cause as InnerException.
 */
using System;

namespace ScriptEngine
{
    public class ScriptEngineException : Exception
    {
        public ScriptEngineException(string message)
            : base(message)
        {
        }
        public ScriptEngineException(string message, Exception inner)
            : base(message, inner)
        { 
        }
    }
    public class ScriptRuntimeException : ScriptEngineException
    {
        /// <summary>
        /// The parameterless form supplies the generic message "Script Error".
        /// </summary>
        public ScriptRuntimeException()
            : base("Script Error", null)
        { 
        
        }
        public ScriptRuntimeException(string message)
            : base(message, null)
        {
        }
    }

    public class ScriptFileLoadException : ScriptEngineException
    {
        public ScriptFileLoadException(string path, Exception inner)
            : base(string.Format("File {0} could not be loaded", path), inner)
        { 
        }
    }
    public class ScriptFileParseException : ScriptEngineException
    {
        /// <summary>
        /// Appends the inner exception's message on a new line, so the parse detail appears under
        /// the file message.
        /// </summary>
        public override string Message
        {
            get
            {
                if (InnerException == null)
                    return base.Message;
                return base.Message + "\n" + this.InnerException.Message;
            }
        }
        public ScriptFileParseException(string path, Exception inner)
            : base(string.Format("File {0} could not be parsed", path), inner)
        {
        }
    }
}
