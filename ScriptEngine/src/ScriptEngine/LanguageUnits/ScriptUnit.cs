/*
 * Holds the parsed form of a script: a ScriptUnit gathers imports, constants, record declarations,
 * function declarations and top-level statements, and the other classes describe those parts.
 * Every list is created with its owner and exposed through a getter only, so callers fill it in
 * place rather than replacing it. Names, types and positions are plain settable values, except
 * MemberDeclaration's type, which is fixed by its constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ScriptEngine.LanguageUnits
{
    public class ScriptUnit
    {
        public List<ScriptImport> Imports
        {
            get { return imports; }
        }

        public List<ConstantDeclaration> Constants
        {
            get { return constants; }
        }
        public List<RecordDeclaration> Records
        {
            get { return records; }
        }
        public List<FunctionDeclaration> Functions
        {
            get { return functions; }
        }
        public List<Statement> Statements
        {
            get { return statements; }
        }

        private List<ScriptImport> imports = new List<ScriptImport>();
        
        private List<ConstantDeclaration> constants = new List<ConstantDeclaration>();
        private List<RecordDeclaration> records = new List<RecordDeclaration>();
        private List<FunctionDeclaration> functions = new List<FunctionDeclaration>();
        private List<Statement> statements = new List<Statement>();
    }

    public class ScriptImport
    {
        /// <summary>
        /// The path is kept as a list of strings rather than one string.
        /// </summary>
        public List<string> Path
        {
            get { return path; }
        }
        
        private List<string> path = new List<string>();
    }

    public class RecordDeclaration
    {
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public List<MemberDeclaration> Members
        {
            get { return members; }
        }
        
        private string name;
        private List<MemberDeclaration> members = new List<MemberDeclaration>();
    }

    public class MemberDeclaration
    {
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// Type has no setter and can only be given through the constructor, while Name may be set
        /// later.
        /// </summary>
        public string Type
        {
            get { return type; }
        }
        public MemberDeclaration(string type)
        {
            this.type = type;
        }
        
        private string name;
        private string type;
    }

    /// <summary>
    /// A function declaration carries both its parsed Statements and a list of Instruction objects,
    /// along with IsNative, Name and its Line and Column fields.
    /// </summary>
    public class FunctionDeclaration
    {
        public List<FunctionReturnValue> ReturnValues
        {
            get { return returnValues; }
        }
        public List<FunctionArgumentValue> ArgumentValues
        {
            get { return argumentValues; }
        }
        public List<Statement> Statements
        {
            get { return statements; }
        }
        public bool IsNative
        {
            get { return isNative; }
            set { isNative = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public List<Instruction> Instructions
        {
            get { return instructions; }
        }

        public int Line;
        public int Column;

        private bool isNative;
        private string name;
        private List<FunctionReturnValue> returnValues = new List<FunctionReturnValue>();
        private List<FunctionArgumentValue> argumentValues = new List<FunctionArgumentValue>();
        private List<Statement> statements = new List<Statement>();
        private List<Instruction> instructions = new List<Instruction>();
    }

    /// <summary>
    /// Name, Type and Rank describe one return value; FunctionArgumentValue reuses the same three
    /// properties for arguments without adding any.
    /// </summary>
    public class FunctionReturnValue
    {
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string Type
        {
            get { return type; }
            set { type = value; }
        }
        public int Rank
        {
            get { return rank; }
            set { rank = value; }
        }
        private string name;
        private string type;
        private int rank;
    }

    public class FunctionArgumentValue : FunctionReturnValue
    {
    }

    /// <summary>
    /// Statement only records Line and Column; it serves as the element type of the statement lists
    /// above.
    /// </summary>
    public class Statement
    {
        public int Line;
        public int Column;
    }
}
